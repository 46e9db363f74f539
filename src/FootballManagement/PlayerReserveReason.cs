/*
 * Why a player is placed among reserves: low energy or low coach relation.
 */
namespace FootballManagement
{
    public enum PlayerReserveReason
    {
        LowEnergy = 1,
        LowCoachRelation = 2
    }
}
