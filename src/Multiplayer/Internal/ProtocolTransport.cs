using System;

namespace Multiplayer.Internal
{
	/// <summary>
	/// Sends one request built from protocolData and fills protocolData with the reply. Send calls
	/// exactly one of the two callbacks once the exchange is over.
	/// </summary>
	public abstract class ProtocolTransport<TProtocolData> where TProtocolData : ProtocolData, new()
	{
		/// <summary>
		/// A field, so converters can take it by ref.
		/// </summary>
		public TProtocolData protocolData;

		public ProtocolTransport()
		{
			protocolData = new TProtocolData();
		}

		public abstract void Send(Action<ProtocolTransportError> onSuccess, Action<ProtocolTransportError> onError);
	}
}
