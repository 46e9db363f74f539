/*
 * Reformats a JSON string one character at a time. JsonPrettyPrinter registers a fixed set of
 * per-character strategies on a JsonPPStrategyContext, then hands every input character, in order,
 * to that context, which writes into the shared output builder. Brackets, quotes, commas and
 * colons have their own strategies, and newline, carriage return, tab and space each get a skip
 * strategy. PrettyPrintJson is a shortcut that builds a fresh context on every call.
 * DefaultCharacterStrategy just appends the current character and has no character of its own.
 */
using System.Text;
using JsonPrettyPrinterPlus.JsonPrettyPrinterInternals;
using JsonPrettyPrinterPlus.JsonPrettyPrinterInternals.JsonPPStrategies;

namespace JsonPrettyPrinterPlus
{
	public static class PrettyPrinterExtensions
	{
		public static string PrettyPrintJson(this string unprettyJson)
		{
			var printer = new JsonPrettyPrinter(new JsonPPStrategyContext());
			return printer.PrettyPrint(unprettyJson);
		}
	}

	public class JsonPrettyPrinter
	{
		private readonly JsonPPStrategyContext _context;

		public JsonPrettyPrinter(JsonPPStrategyContext context)
		{            
			_context = context;
            // Clearing first means a context reused across printers holds only this set of
            // strategies, with no duplicates.
            _context.ClearStrategies();
			_context.AddCharacterStrategy(new OpenBracketStrategy());
            _context.AddCharacterStrategy(new CloseBracketStrategy());
            _context.AddCharacterStrategy(new OpenSquareBracketStrategy());
            _context.AddCharacterStrategy(new CloseSquareBracketStrategy());
            _context.AddCharacterStrategy(new SingleQuoteStrategy());
            _context.AddCharacterStrategy(new DoubleQuoteStrategy());                        
            _context.AddCharacterStrategy(new CommaStrategy());
			_context.AddCharacterStrategy(new ColonCharacterStrategy());
			_context.AddCharacterStrategy(new SkipWhileNotInStringStrategy('\n'));
			_context.AddCharacterStrategy(new SkipWhileNotInStringStrategy('\r'));
			_context.AddCharacterStrategy(new SkipWhileNotInStringStrategy('\t'));
            _context.AddCharacterStrategy(new SkipWhileNotInStringStrategy(' '));            
		}

		public string PrettyPrint(string inputString)
		{
			// Whitespace-only input returns an empty string without touching the context, and null
			// input throws on Trim.
			if (inputString.Trim() == string.Empty) return string.Empty;

			var input = new StringBuilder(inputString);
			var output = new StringBuilder();

			PrettyPrintCharacter(input, output);

			return output.ToString();
		}

		private void PrettyPrintCharacter(StringBuilder input, StringBuilder output)
		{
            for (int index = 0; index < input.Length; index++)
			{
                var currentChar = input[index];
                // All output state lives in the context, so this loop only supplies characters in
                // order.
                _context.PrettyPrintCharacter(currentChar, output);
            }
		}		
	}
}

namespace JsonPrettyPrinterPlus.JsonPrettyPrinterInternals.JsonPPStrategies
{
    public class DefaultCharacterStrategy:ICharacterStrategy
    {
        public void ExecutePrintyPrint(JsonPPStrategyContext context)
        {
            context.AppendCurrentChar();
        }

        public char ForWhichCharacter
        {
            get
            {
                throw new System.InvalidOperationException("This strategy was not intended for any particular character, so it has no one character");
            }
        }
    }
}
