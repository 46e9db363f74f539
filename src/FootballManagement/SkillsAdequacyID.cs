/*
 * Five skill identifiers with contiguous values 0 to 4; POWER is the default.
 */
namespace FootballManagement
{
    public enum SkillsAdequacyID
    {
        POWER = 0,
        CONTROL = 1,
        TECHNIQUE = 2,
        ENDURANCE = 3,
        VISION = 4
    };
}
