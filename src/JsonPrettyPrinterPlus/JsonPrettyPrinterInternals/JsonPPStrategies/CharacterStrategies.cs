/*
 * Each class ties one character, given by ForWhichCharacter, to an ExecutePrintyPrint step that
 * writes into a shared JsonPPStrategyContext. Every step reads or changes that context's string
 * flags and scopes. The quote strategies set the flags, so what any other strategy does depends on
 * the quotes seen before it. Brackets open and close scopes, comma and colon add a line break or a
 * space, and the skip strategy drops its character.
 */
namespace JsonPrettyPrinterPlus.JsonPrettyPrinterInternals.JsonPPStrategies
{
    /// <summary>
    /// Inside a string every character is copied as it is; these strategies act only outside one.
    /// </summary>
    public class OpenBracketStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // The brace is appended before the string check, so it is written whether or not a
            // string is open.
            context.AppendCurrentChar();
            if (context.IsProcessingString)
                return;
            // The scope is entered before the newline, so the line that follows starts inside it.
            context.EnterScope();
            context.AppendNewLine();
        }

        public char ForWhichCharacter
        {
            get { return '{'; }
        }
    }

    public class CloseBracketStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // Outside a string the scope closes and the line breaks before the brace is written,
            // so '}' starts its own line. An empty '{}' thus comes out as '{', two line breaks,
            // then '}'.
            if (!context.IsProcessingString)
            {
                context.CloseCurrentScope();
                context.AppendNewLine();
            }
            context.AppendCurrentChar();
        }

        public char ForWhichCharacter
        {
            get { return '}'; }
        }
    }

    public class OpenSquareBracketStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // The same calls as for '{', so arrays are laid out like objects.
            context.AppendCurrentChar();
            if (context.IsProcessingString)
                return;
            context.EnterScope();
            context.AppendNewLine();
        }

        public char ForWhichCharacter
        {
            get { return '['; }
        }
    }

    public class CloseSquareBracketStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // Mirrors the '}' strategy for arrays.
            if (!context.IsProcessingString)
            {
                context.CloseCurrentScope();
                context.AppendNewLine();
            }
            context.AppendCurrentChar();
        }

        public char ForWhichCharacter
        {
            get { return ']'; }
        }
    }

    /// <summary>
    /// Opens or closes a single-quoted string, unless escaped or inside a double-quoted one.
    /// </summary>
    public class SingleQuoteStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // An escaped quote, or one inside a double-quoted string, leaves the flag as it is;
            // the character is appended in every case.
            if (!context.IsProcessingDoubleQuoteInitiatedString && !context.IsEscaped)
                context.IsProcessingSingleQuoteInitiatedString = !context.IsProcessingSingleQuoteInitiatedString;
            context.AppendCurrentChar();
        }

        public char ForWhichCharacter
        {
            get { return '\''; }
        }
    }

    public class DoubleQuoteStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // In 'a"b' the double quote sits inside a single-quoted string and so opens no string
            // of its own.
            if (!context.IsProcessingSingleQuoteInitiatedString && !context.IsEscaped)
                context.IsProcessingDoubleQuoteInitiatedString = !context.IsProcessingDoubleQuoteInitiatedString;
            context.AppendCurrentChar();
        }

        public char ForWhichCharacter
        {
            get { return '"'; }
        }
    }

    public class CommaStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // The comma is written first; outside a string the next element starts on a new line,
            // while a comma inside a string value gets no break.
            context.AppendCurrentChar();
            if (!context.IsProcessingString)
                context.AppendNewLine();
        }

        public char ForWhichCharacter
        {
            get { return ','; }
        }
    }

    public class ColonCharacterStrategy : ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // Outside a string one space follows the colon, giving 'key: value'.
            context.AppendCurrentChar();
            if (!context.IsProcessingString)
                context.AppendSpace();
        }

        public char ForWhichCharacter
        {
            get { return ':'; }
        }
    }

    /// <summary>
    /// Drops the character (layout whitespace) outside strings.
    /// </summary>
    public class SkipWhileNotInStringStrategy : ICharacterStrategy
    {
        /// <summary>
        /// Each instance handles one character, set at construction and returned by
        /// ForWhichCharacter.
        /// </summary>
        private readonly char character;

        public SkipWhileNotInStringStrategy(char character)
        {
            this.character = character;
        }

        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            // Outside a string nothing is appended, so this character disappears from the output.
            if (context.IsProcessingString)
                context.AppendCurrentChar();
        }

        public char ForWhichCharacter
        {
            get { return character; }
        }
    }
}
