/*
 * What to do when a requested team is missing, numbered from 1.
 */
namespace FootballManagement
{
    public enum TeamNotFoundReaction
    {
        LoadTeamsAsset = 1,
        GenerateTemporary,
        DoNothing
    }
}
