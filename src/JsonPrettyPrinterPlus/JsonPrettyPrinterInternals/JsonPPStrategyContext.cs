using System.Collections.Generic;
using System.Text;
using JsonPrettyPrinterPlus.JsonPrettyPrinterInternals.JsonPPStrategies;

namespace JsonPrettyPrinterPlus.JsonPrettyPrinterInternals
{
    /// <summary>
    /// State of one pretty print: the output, the indent level, and whether the current character
    /// is inside a quoted string. Each character goes to the strategy registered for it, or is
    /// copied as it is.
    /// </summary>
    public class JsonPPStrategyContext
    {
        private const string IndentUnit = "    ";

        private readonly Dictionary<char, ICharacterStrategy> strategies = new Dictionary<char, ICharacterStrategy>();
        private readonly ICharacterStrategy defaultStrategy = new DefaultCharacterStrategy();

        private StringBuilder output;
        private char currentCharacter;
        private int indentLevel;
        private bool escaped;

        public bool IsProcessingDoubleQuoteInitiatedString { get; set; }
        public bool IsProcessingSingleQuoteInitiatedString { get; set; }

        public bool IsProcessingString
        {
            get { return IsProcessingDoubleQuoteInitiatedString || IsProcessingSingleQuoteInitiatedString; }
        }

        /// <summary>
        /// True when the current character follows an unescaped backslash.
        /// </summary>
        public bool IsEscaped
        {
            get { return escaped; }
        }

        public void ClearStrategies()
        {
            strategies.Clear();
        }

        /// <summary>
        /// A later strategy for the same character replaces the earlier one.
        /// </summary>
        public void AddCharacterStrategy(ICharacterStrategy strategy)
        {
            strategies[strategy.ForWhichCharacter] = strategy;
        }

        public void PrettyPrintCharacter(char character, StringBuilder outputBuilder)
        {
            currentCharacter = character;
            output = outputBuilder;

            ICharacterStrategy strategy;
            if (!strategies.TryGetValue(character, out strategy))
                strategy = defaultStrategy;
            strategy.ExecutePrintyPrint(this);

            escaped = character == '\\' && !escaped;
        }

        public void AppendCurrentChar()
        {
            output.Append(currentCharacter);
        }

        public void AppendSpace()
        {
            output.Append(' ');
        }

        /// <summary>
        /// A new line, indented to the current level.
        /// </summary>
        public void AppendNewLine()
        {
            output.Append('\n');
            for (int i = 0; i < indentLevel; i++)
                output.Append(IndentUnit);
        }

        public void EnterScope()
        {
            indentLevel++;
        }

        public void CloseCurrentScope()
        {
            if (indentLevel > 0)
                indentLevel--;
        }
    }
}
