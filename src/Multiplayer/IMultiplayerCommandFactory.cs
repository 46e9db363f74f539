/*
 * Factory contract exposing a description and creating a used-matches command.
 */
namespace Multiplayer
{
    public interface IMultiplayerCommandFactory
    {
        string Description { get; }

        MultiplayerCommand CreateUsedMatches();
    }
}
