/*
 * Why a player cannot be called up: disqualification, low energy, injury or low coach relation.
 */
namespace FootballManagement
{
    public enum PlayerUnconvocabilityReason
    {
        UnconvocableForDiscqualification = 1,
        UnconvocableLowEnergy,
        UnconvocableInjuried,
        UnconvocableLowCoachRelation
    }
}
