using System.Collections.Generic;
using System.Text.Json;
using Multiplayer.Internal;

namespace Multiplayer
{
	/// <summary>
	/// Request and reply of one HTTP exchange whose bodies are JSON: the url, the request body as
	/// a dictionary, and the reply's code, error and body.
	/// </summary>
	public class HttpJSONProtocolData : ProtocolData
	{
		public string url;
		public string code;
		public string error;
		public JSONContent requestJson;
		public JSONContent responseJson;

		public HttpJSONProtocolData()
			: base(ProtocolDataType.HttpJSON)
		{
			requestJson = new JSONContent();
			responseJson = new JSONContent();
			Clear();
		}

		/// <summary>
		/// Empties the url, the reply fields and both bodies, so a command can encode again from
		/// scratch.
		/// </summary>
		public void Clear()
		{
			url = string.Empty;
			code = string.Empty;
			error = string.Empty;
			requestJson.Clear();
			responseJson.Clear();
		}

		/// <summary>
		/// One JSON body in both forms: the text and the object tree of dictionaries
		/// (Dictionary&lt;string, object&gt;), lists (List&lt;object&gt;), strings, numbers
		/// (long or double), booleans and nulls.
		/// </summary>
		public class JSONContent
		{
			public string serialized;
			public Dictionary<string, object> deserialized;

			public JSONContent()
			{
				Clear();
			}

			public void Clear()
			{
				serialized = string.Empty;
				deserialized = new Dictionary<string, object>();
			}

			public bool HasSerializedContent
			{
				get { return !string.IsNullOrEmpty(serialized); }
			}

			public bool HasDeserializedContent
			{
				get { return deserialized != null && deserialized.Count > 0; }
			}

			/// <summary>
			/// Writes deserialized into serialized; false if the tree holds something JSON cannot
			/// hold.
			/// </summary>
			public bool Serialize()
			{
				try
				{
					serialized = JsonSerializer.Serialize(deserialized);
					return true;
				}
				catch (System.Exception)
				{
					return false;
				}
			}

			/// <summary>
			/// Reads serialized into deserialized; false unless the text is a JSON object.
			/// </summary>
			public bool Deserialize()
			{
				try
				{
					using (JsonDocument document = JsonDocument.Parse(serialized))
					{
						Dictionary<string, object> result = ToObject(document.RootElement) as Dictionary<string, object>;
						if (result == null)
							return false;

						deserialized = result;
						return true;
					}
				}
				catch (JsonException)
				{
					return false;
				}
			}

			private static object ToObject(JsonElement element)
			{
				switch (element.ValueKind)
				{
					case JsonValueKind.Object:
						Dictionary<string, object> dict = new Dictionary<string, object>();
						foreach (JsonProperty property in element.EnumerateObject())
							dict[property.Name] = ToObject(property.Value);
						return dict;
					case JsonValueKind.Array:
						List<object> list = new List<object>();
						foreach (JsonElement item in element.EnumerateArray())
							list.Add(ToObject(item));
						return list;
					case JsonValueKind.String:
						return element.GetString();
					case JsonValueKind.Number:
						long integer;
						if (element.TryGetInt64(out integer))
							return integer;
						return element.GetDouble();
					case JsonValueKind.True:
						return true;
					case JsonValueKind.False:
						return false;
					default:
						return null;
				}
			}
		}
	}
}
