/*
 * Slot machine localization keys for double strike and jackpot messages.
 */
namespace LanguageKeys
{
    public static class SlotMachine
    {
        public const string DoubleStrikeTitle   = "DoubleStrikeTitle";
        public const string DoubleStrike        = "DoubleStrike";
        public const string Jackpot             = "Jackpot";
    }
}
