using System;
using Multiplayer.Internal;

namespace Multiplayer
{
	/// <summary>
	/// A remote command is a Command that conforms with a ProtocolClient in order
	/// to determine the events that occurs when using a ProtocolClient as a communication
	/// tool and provide something that can be extended to provide encoding/decoding functions.
	/// 
	/// Normally SOAP/REST/HTTP/Socket/etc data operations are performed with procedural calls to encode
	/// and decode and its often boring to write lots of code everytime a communication is
	/// established, so we decided to encapsulate this functionality inside different commands.
	/// </summary>
	/// <typeparam name="TProtocolTransport">
	/// The protocol transport used by this command
	/// </typeparam>
	public class RemoteCommand<TProtocolTransport, TProtocolData> : Command where TProtocolTransport : ProtocolTransport<TProtocolData>, new() where TProtocolData : ProtocolData, new()
	{
		/// <summary>
		/// Created once per command and reused for its single send. protocolData is filled by the
		/// encoders before sending.
		/// </summary>
		protected TProtocolTransport transport;
		/// <summary>
		/// Guards against a second send while the response is pending. It is cleared only by the
		/// receive callbacks, so a format error leaves it true and the command cannot run again.
		/// </summary>
		private bool running;
		
		#region Public methods
		
		public RemoteCommand(string id) : base (id)
		{
			transport = new TProtocolTransport(); // Instance of the concrete transport.
		}
		
		#endregion Public methods
		
		#region Command implementation
		
		public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnSend;
		public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnReceive;
		public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnError;
		public event Action<RemoteCommand<TProtocolTransport, TProtocolData>> OnFormatError;
		
		public override void Dispose ()
		{
			OnSend = null;
			OnReceive = null;
		}
		
		public override void Execute ()
		{
			// There is only one transport allowed
			if (running == false)
			{
				running = true;
				Send();
			}
		}

		
		#endregion
		
		private void Send()
		{
			DataSending();
			
			if (IsDataFormatted())
			{
				RaiseAction(OnSend);
				// The transport calls exactly one of the two callbacks; each one resets running
				// and finishes the communication.
				transport.Send(ReceiveSuccess, ReceiveError);
			}
			else
			{
				// The send fails without touching the transport. DataCommunicationComplete is not
				// called, so complete events and auto-dispose do not happen on an encoding error.
				DataSendingError();
				RaiseAction(OnFormatError);
			}
		}
		
		private void ReceiveSuccess(ProtocolTransportError error)
		{
			DataReceiving();
			DataReceivedSuccesfull();
			RaiseAction(OnReceive);
			// Reset before DataCommunicationComplete so that completion handlers can Execute the
			// command again.
			running = false;
			DataCommunicationComplete();
		}
		
		private void ReceiveError(ProtocolTransportError error)
		{
			DataReceiving();
			DataReceivedError(error);
			RaiseAction(OnError);
			running = false;
			DataCommunicationComplete();
		}
		
		private void RaiseAction(Action<RemoteCommand<TProtocolTransport, TProtocolData>> action)
		{
			if (action != null)
			{
				action(this);
			}
		}
		
		#region Callbacks
		/// <summary>
		/// Invoked when data is about to being sent. 
		/// At this point, the request may be already encoded or not.
		/// </summary>
		protected virtual void DataSending() { }
		
		/// <summary>
		/// Invoked when hte request could not be encoded.
		/// </summary>
		protected virtual void DataSendingError() { }
		
		/// <summary>
		/// Invoked as soon as the request package has been sent.
		/// </summary>
		protected virtual void DataReceiving() { }
		
		/// <summary>
		/// Invoked when the response data has arrived succesfully.
		/// </summary>
		protected virtual void DataReceivedSuccesfull() { }
		
		/// <summary>
		/// Invoked when an error ocurred while waiting for the response.
		/// </summary>
		/// <param name='error'>
		/// Error identifier.
		/// </param>
		protected virtual void DataReceivedError(ProtocolTransportError error) { }
		
		/// <summary>
		/// Invoked when an error or success ocurred and all request/response operations and
		/// subsequent callback operations are done.
		/// </summary>
		protected virtual void DataCommunicationComplete() { }
		
		/// <summary>
		/// Invoked when the request data is ready to sent.
		/// If the request data was not formatted correcly, then identifies a false value.
		/// </summary>
		/// <returns>
		/// True, if request data is sent and formatted OK, false if it was not.
		/// </returns>
		protected virtual bool IsDataFormatted() { return true; }

		#endregion
	}
}
