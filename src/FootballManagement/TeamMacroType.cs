/*
 * Top-level team categories, numbered from 1 to 5.
 */
namespace FootballManagement
{
    public enum TeamMacroType
    {
        Club = 1,
        National,
        Online,
        Tutorial,
        Training
    }
}
