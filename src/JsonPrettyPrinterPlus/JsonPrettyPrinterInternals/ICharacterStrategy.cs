/*
 * Pretty-prints JSON for the single character it reports through ForWhichCharacter.
 */
namespace JsonPrettyPrinterPlus.JsonPrettyPrinterInternals
{
    public interface ICharacterStrategy
    {
        void ExecutePrintyPrint(JsonPPStrategyContext context);
        char ForWhichCharacter { get; }
    }   
}
