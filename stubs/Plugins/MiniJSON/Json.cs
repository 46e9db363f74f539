// Stand-in for the MiniJSON library: JSON text to and from Dictionary<string, object>, List<object>,
// string, long, double, bool and null; SerializeSave writes the text XOR-scrambled to a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers long, other numbers double. Null on bad text.</summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			Parser parser = new Parser(json);
			try
			{
				object value = parser.ParseValue();
				parser.SkipWhite();
				return parser.AtEnd ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			StringBuilder builder = new StringBuilder();
			WriteValue(builder, obj);
			return builder.ToString();
		}

		/// <summary>Writes Serialize(obj) to path (created or overwritten), each char XORed with xorValue.</summary>
		public static void SerializeSave(object obj, string path, char xorValue)
		{
			char[] text = Serialize(obj).ToCharArray();
			for (int i = 0; i < text.Length; i++)
				text[i] = (char)(text[i] ^ xorValue);
			using (StreamWriter writer = new StreamWriter(path, false))
				writer.Write(text);
		}

		static void WriteValue(StringBuilder sb, object value)
		{
			if (value == null)
				sb.Append("null");
			else if (value is string s)
				WriteString(sb, s);
			else if (value is bool b)
				sb.Append(b ? "true" : "false");
			else if (value is char c)
				WriteString(sb, c.ToString());
			else if (value is IDictionary dict)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in dict)
				{
					if (!first)
						sb.Append(',');
					first = false;
					WriteString(sb, entry.Key.ToString());
					sb.Append(':');
					WriteValue(sb, entry.Value);
				}
				sb.Append('}');
			}
			else if (value is IList list)
			{
				sb.Append('[');
				for (int i = 0; i < list.Count; i++)
				{
					if (i > 0)
						sb.Append(',');
					WriteValue(sb, list[i]);
				}
				sb.Append(']');
			}
			else if (value is float f)
				sb.Append(f.ToString("R", CultureInfo.InvariantCulture));
			else if (value is double d)
				sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
			else if (value is Enum)
				sb.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
			else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong || value is decimal)
				sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			else
				WriteString(sb, value.ToString());
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ')
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					else
						sb.Append(c);
					break;
				}
			}
			sb.Append('"');
		}

		sealed class Parser
		{
			readonly string text;
			int pos;

			public Parser(string text)
			{
				this.text = text;
			}

			public bool AtEnd { get { return pos >= text.Length; } }

			public void SkipWhite()
			{
				while (pos < text.Length && char.IsWhiteSpace(text[pos]))
					pos++;
			}

			char Next()
			{
				if (pos >= text.Length)
					throw new FormatException("unexpected end of JSON");
				return text[pos++];
			}

			public object ParseValue()
			{
				SkipWhite();
				if (AtEnd)
					throw new FormatException("unexpected end of JSON");
				char c = text[pos];
				switch (c)
				{
				case '{': return ParseObject();
				case '[': return ParseArray();
				case '"': return ParseString();
				}
				if (c == '-' || char.IsDigit(c))
					return ParseNumber();
				string word = ParseWord();
				switch (word)
				{
				case "true": return true;
				case "false": return false;
				case "null": return null;
				}
				throw new FormatException("bad JSON value at " + pos);
			}

			Dictionary<string, object> ParseObject()
			{
				Dictionary<string, object> table = new Dictionary<string, object>();
				pos++;
				SkipWhite();
				if (!AtEnd && text[pos] == '}')
				{
					pos++;
					return table;
				}
				while (true)
				{
					SkipWhite();
					if (AtEnd || text[pos] != '"')
						throw new FormatException("object key expected at " + pos);
					string key = ParseString();
					SkipWhite();
					if (Next() != ':')
						throw new FormatException("':' expected at " + pos);
					table[key] = ParseValue();
					SkipWhite();
					char c = Next();
					if (c == '}')
						return table;
					if (c != ',')
						throw new FormatException("',' or '}' expected at " + pos);
				}
			}

			List<object> ParseArray()
			{
				List<object> array = new List<object>();
				pos++;
				SkipWhite();
				if (!AtEnd && text[pos] == ']')
				{
					pos++;
					return array;
				}
				while (true)
				{
					array.Add(ParseValue());
					SkipWhite();
					char c = Next();
					if (c == ']')
						return array;
					if (c != ',')
						throw new FormatException("',' or ']' expected at " + pos);
				}
			}

			string ParseString()
			{
				StringBuilder sb = new StringBuilder();
				pos++;
				while (true)
				{
					char c = Next();
					if (c == '"')
						return sb.ToString();
					if (c != '\\')
					{
						sb.Append(c);
						continue;
					}
					c = Next();
					switch (c)
					{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						if (pos + 4 > text.Length)
							throw new FormatException("bad \\u escape");
						sb.Append((char)Convert.ToInt32(text.Substring(pos, 4), 16));
						pos += 4;
						break;
					default: sb.Append(c); break;
					}
				}
			}

			object ParseNumber()
			{
				int start = pos;
				while (pos < text.Length && "+-0123456789.eE".IndexOf(text[pos]) >= 0)
					pos++;
				string number = text.Substring(start, pos - start);
				if (number.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
				{
					long l;
					if (long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
						return l;
				}
				double d;
				if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return d;
				throw new FormatException("bad number " + number);
			}

			string ParseWord()
			{
				int start = pos;
				while (pos < text.Length && char.IsLetter(text[pos]))
					pos++;
				return text.Substring(start, pos - start);
			}
		}
	}
}
