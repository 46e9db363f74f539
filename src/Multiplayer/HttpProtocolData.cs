using System.Collections.Generic;
using Multiplayer.Internal;

namespace Multiplayer
{
	/// <summary>
	/// Request and reply of one plain HTTP exchange: the url, request values (headers and JSON
	/// bodies) and the reply's code, error and text.
	/// </summary>
	public class HttpProtocolData : ProtocolData
	{
		private string _url;
		private HttpRequestData _requestData;

		private int _responseCode;
		private string _responseError;
		private string _responseContent;

		public HttpProtocolData()
			: base(ProtocolDataType.Http)
		{
			_url = string.Empty;
			_requestData = new HttpRequestData();
		}

		public string Url
		{
			get { return _url; }
			set { _url = value; }
		}

		public HttpRequestData RequestData
		{
			get { return _requestData; }
		}

		public int ResponseCode
		{
			get { return _responseCode; }
		}

		public string ResponseError
		{
			get { return _responseError; }
		}

		public string ResponseContent
		{
			get { return _responseContent; }
		}

		public void SetResponseData(int code, string error, string content)
		{
			_responseCode = code;
			_responseError = error;
			_responseContent = content;
		}

		/// <summary>
		/// The request values in the order they were added, each tagged with its kind.
		/// </summary>
		public class HttpRequestData
		{
			public enum ValueType
			{
				HEADER = 0,
				JSON
			}

			public class Value
			{
				public ValueType type;
				public string field;
				public string value;
			}

			private List<Value> _values = new List<Value>();

			public void AddValue(ValueType type, string field, string value)
			{
				_values.Add(new Value { type = type, field = field, value = value });
			}

			/// <summary>
			/// The caller walks the returned enumerator and disposes it.
			/// </summary>
			public List<Value>.Enumerator GetValues(ValueType type)
			{
				return _values.FindAll(v => v.type == type).GetEnumerator();
			}
		}
	}
}
