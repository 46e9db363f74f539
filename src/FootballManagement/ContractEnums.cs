/*
 * Contract condition, phase and party enums, each numbered from one so zero is unnamed.
 */
namespace FootballManagement
{
    public enum ContractCondition
    {
        Win = 1,
        Loose = 2
    }

    public enum ContractPhase
    {
        Negotiation = 1,
        Negotiated = 2,
        Signed = 3,
        Failed = 4
    }

    public enum ContractorType
    {
        Player = 1,
        Team = 2,
        Sponsor = 3,
        Noone = 4
    }
}
