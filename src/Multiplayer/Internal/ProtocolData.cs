namespace Multiplayer.Internal
{
	/// <summary>
	/// Base of the request and response data that a ProtocolTransport carries; the type names the
	/// protocol the data is meant for.
	/// </summary>
	public abstract class ProtocolData
	{
		private ProtocolDataType _type;

		public ProtocolData(ProtocolDataType type)
		{
			_type = type;
		}

		public ProtocolDataType type
		{
			get { return _type; }
		}
	}
}
