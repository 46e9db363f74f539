using System;
using HTTPJSON;

namespace Multiplayer
{
	/// <summary>
	/// This is the base for every Multiplayer server communication command.
	/// This class implements a <c>Command</c> by wrapping the <c>RemoteCommand</c> to
	/// get certain functionality when a multiplayer command is sent and received.
	/// 
	/// Success responses are only enabled in the case where the communication
	/// with the server was succesfull and the returned response has valid format
	/// and valid data to being decoded without problems.
	/// 
	/// If something goes wrong during the remote command operation, the error
	/// callback will be called instead.
	/// </summary>
	public class MultiplayerCommand : RemoteCommand<HttpJSONProtocolTransport, HttpJSONProtocolData>
	{
		#region Private members
		
		// Variables for handling and using encoding and decoding errors and messages.
		private ConverterError _encodingError;
		/// <summary>
		/// Both errors start as CannotConvert, so a command that never encoded or decoded is
		/// treated as failed rather than succeeded.
		/// </summary>
		private ConverterError _decodingError;
		private string _errorMessage;
		private MultiplayerCommandError _errorType;
		
		// Json object that holds the response got from the server
		private Multiplayer.Converters.HTTPJSON.Data.BaseJson _baseJson;
		
		#endregion Private members
		


		# region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiplayerCommand"/> class.
		/// </summary>
		/// <param name='id'>
		/// Identifier for the class.
		/// </param>
		public MultiplayerCommand(string id) : base(id)
		{
			// Until OnProtocolEncoding runs, IsDataFormatted reports false.
			_encodingError = ConverterError.CannotConvert;
			// Stays CannotConvert whenever the response is invalid or carries no data.
			// OnCommunicationComplete overrides rely on this to skip success events.
			_decodingError = ConverterError.CannotConvert;
		}
		
		#endregion Constructors
		
		
		#region Public properties

		/// <summary>
		/// Gets the encoding error.
		/// </summary>
		/// <value>
		/// The encoding error.
		/// </value>
		public ConverterError encodingError
		{
			get { return _encodingError; }
		}

		/// <summary>
		/// Gets the decoding error.
		/// </summary>
		/// <value>
		/// The decoding error.
		/// </value>
		public ConverterError decodingError
		{
			get { return _decodingError; }
		}
		
		/// <summary>
		/// Gets the error message.
		/// </summary>
		/// <value>
		/// The error message.
		/// </value>
		public string errorMessage
		{
			get { return _errorMessage; }
		}
		
		/// <summary>
		/// Type of the error.
		/// </summary>
		/// <value>
		/// The type of the error.
		/// </value>
		public MultiplayerCommandError errorType
		{
			get { return _errorType; }
		}
		
		
		/// <value>
		/// The base json.
		/// </value>
		protected Multiplayer.Converters.HTTPJSON.Data.BaseJson baseJson
		{
			get { return _baseJson; }
		}
		
		#endregion Public properties
		
		
		
		#region Public methods 
		
		/// <summary>
		/// This hides the base Execute instead of overriding it. Through a RemoteCommand or Command
		/// reference the auto-dispose hook is not attached, and each call through this type adds
		/// the handler again.
		/// </summary>
		new public void Execute()
		{
			if (HasOptions(CommandOpt.MultiplayerCmdAutoDispose))
			{
				// Dispose runs from OnMultiplayerCommandComplete. The global complete event is
				// raised after it, so global listeners receive an already disposed command.
				this.OnMultiplayerCommandComplete += DisposeMultiplayerCommandComplete;
			}
			
			base.Execute();
		}
		
		#endregion Public methods


		#region RemoteCommand implementation
		
		protected override void DataSending ()
		{
			_encodingError = OnProtocolEncoding();
		}

		protected override void DataReceivedSuccesfull ()
		{
			// Json decoding is performed with generic criteria of the remote multiplayer command.
			_baseJson = Utils.DecodeResponseBaseJson(transport.protocolData.responseJson.deserialized);
			
			// We have a valid json object that describes the response
			if (_baseJson.valid)
			{
				// Continue processing
				if (_baseJson.hasData)
				{
					// In this case the command performed correctly, so decode its data
					_decodingError = OnProtocolDecoding();
					
					if (_decodingError != ConverterError.NoError)
					{
						ErrorOccurred(MultiplayerCommandError.DecodingError,
							"cannot decode json data");
					}
				}
				else
				{
					// A valid envelope without data is a server-side error, and its message is
					// passed on to OnCommandError.
					ErrorOccurred(MultiplayerCommandError.ProtocolError, _baseJson.error_message);
				}
			}
			// Cannot decode the "main" or "base" object for the response. Then inform an error
			// if not accepted.
			else
			{
				ErrorOccurred(MultiplayerCommandError.MalformedResponse,
					"not recognized json format");
			}
		}

		protected override void DataReceivedError (ProtocolTransportError err)
		{
			// The transport error is mapped to MultiplayerCommandError. Any unmapped value is
			// reported as NoError.
			ErrorOccurred(err, transport.protocolData.error);
		}

		protected override void DataSendingError ()
		{
			// Dont have json to process
			ErrorOccurred(MultiplayerCommandError.EncodingError, "cannot encode request");
		}
		
		protected override void DataCommunicationComplete ()
		{
			// Subclass completion events fire before the generic complete events. This matters
			// because the complete event can trigger auto-dispose, which nulls the subclass
			// events.
			OnCommunicationComplete ();
			OnTransportCompleteCallbacks();
		}

		
		protected override bool IsDataFormatted ()
		{
			return _encodingError == ConverterError.NoError;
		}
		
		#endregion RemoteCommand implementation
		
		#region Callbacks

		protected virtual ConverterError OnProtocolEncoding()
		{
			return ConverterError.NoError;
		}

		protected virtual ConverterError OnProtocolDecoding()
		{
			return ConverterError.NoError;
		}
		
		protected virtual void OnCommunicationError(MultiplayerCommandError err, string error)
		{
			
		}
		
		protected virtual void OnCommunicationComplete()
		{
			
		}

		protected virtual void OnErrorCallbacks()
		{
			// OnCommandError is raised before OnMultiplayerCommandFailed. Both fire before
			// OnMultiplayerCommandComplete, which is raised later from DataCommunicationComplete.
			RaiseEvent<MultiplayerCommandError, string>(OnCommandError, _errorType, _errorMessage);
			RaiseEvent<MultiplayerCommand>(OnMultiplayerCommandFailed, this);
		}
		
		protected virtual void OnTransportCompleteCallbacks()
		{
			RaiseEvent<MultiplayerCommand>(OnMultiplayerCommandComplete, this);
			RaiseEvent<MultiplayerCommand>(OnGlobalMultiplayerCommandComplete, this);
		}
		#endregion Callbacks
		
		private void ErrorOccurred(ProtocolTransportError err_type, string err_desc)
		{
			// Stays NoError for a ProtocolTransportError not listed below, so such failures still
			// raise error events, but with type NoError.
			MultiplayerCommandError multiplayerError = MultiplayerCommandError.NoError;
			
			if (err_type == ProtocolTransportError.TransportError)
				multiplayerError = MultiplayerCommandError.TransportError;
			else if (err_type == ProtocolTransportError.ProtocolError)
				multiplayerError = MultiplayerCommandError.ProtocolError;
			else if (err_type == ProtocolTransportError.MalformedResponse)
				multiplayerError = MultiplayerCommandError.MalformedResponse;
			
			ErrorOccurred(multiplayerError, err_desc);
		}
		
		private void ErrorOccurred(MultiplayerCommandError err_type, string err_desc)
		{
			_errorMessage = err_desc;
			_errorType = err_type;
			
			// The subclass hook runs before the public error events, so subclasses can react
			// before listeners do.
			OnCommunicationError(err_type, err_desc);
			OnErrorCallbacks();
		}
		
		#region Delegated events
		
		/// <summary>
		/// Delegate for the communication-complete event.
		/// </summary>
		public static event System.Action<MultiplayerCommand> OnGlobalMultiplayerCommandComplete;
		
		/// <summary>
		/// Actions to execute when the transport is completed. This callback is called
		/// even if a protocol error occurred.
		/// </summary>
		public event System.Action<MultiplayerCommand> OnMultiplayerCommandComplete;
		
		/// <summary>
		/// Delegate for the error event.
		/// </summary>
		public event System.Action<MultiplayerCommand> OnMultiplayerCommandFailed;
		
		/// <summary>
		/// Delegate for the data-error event. Called when 
		/// the processing of the request resulted in the generation of an error response json,
		/// failed encoding, or the response json had not the correct format.
		/// </summary>
		public event System.Action<MultiplayerCommandError, string> OnCommandError;

		/// <summary>
		/// Releases all resources used by this <see cref="MultiplayerCommand"/> object.
		/// </summary>
		public override void Dispose ()
		{
			// The static global event is not cleared here, because it is shared by all commands.
			OnMultiplayerCommandComplete = null;
			OnMultiplayerCommandFailed = null;
			OnCommandError = null;
			
			// Base Dispose clears only OnSend and OnReceive; OnError and OnFormatError keep their
			// handlers.
			base.Dispose ();
		}
		
		private void DisposeMultiplayerCommandComplete(MultiplayerCommand cmd)
		{
			cmd.Dispose();
		}
		
		#endregion Delegated events
		
		#region Optional functionalities
		
		protected virtual void AutoDispose()
		{
		}
		#endregion Optional functionalities
	}
}
