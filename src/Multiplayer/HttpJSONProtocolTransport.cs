using System;
using UnityEngine;
using HTTPLib;
using SELDANIA;
using Multiplayer;
using Multiplayer.Internal;
using Multiplayer.Converters.HTTPJSON;

namespace HTTPJSON
{
	/// <summary>
	/// Sends an HttpJSONProtocolData as an HTTPLib request (POST with a JSON body when there is
	/// one, GET otherwise) and reads the JSON reply back into it. The requests run as coroutines on
	/// one shared runner object that survives level loads.
	/// </summary>
	public class HttpJSONProtocolTransport : ProtocolTransport<HttpJSONProtocolData>
	{
		private static CoroutineJobRunner jobRunner;

		private Action<ProtocolTransportError> _onSuccess;
		private Action<ProtocolTransportError> _onError;

		public override void Send(Action<ProtocolTransportError> onSuccess, Action<ProtocolTransportError> onError)
		{
			_onSuccess = onSuccess;
			_onError = onError;

			HttpsRequest request = new HttpsRequest();
			if (HttpLibConverter.ToHttpsRequest(protocolData, ref request) != ConverterError.NoError)
			{
				Finish(ProtocolTransportError.ProtocolError, "cannot build request");
				return;
			}

			request.OnCompleted += HandleOnRequestCompleted;
			request.OnCanceled += HandleOnRequestCanceled;
			request.Start(JobRunner);
		}

		private void HandleOnRequestCompleted(HttpsRequest request)
		{
			if (!request.HasResponse)
			{
				Finish(ProtocolTransportError.TransportError, "no response");
			}
			else if (request.ResponseData.HasError)
			{
				Finish(ProtocolTransportError.TransportError, request.ResponseData.Error);
			}
			else if (HttpLibConverter.FromHttpRequest(request, ref protocolData) != ConverterError.NoError)
			{
				Finish(ProtocolTransportError.MalformedResponse, "response is not a json object");
			}
			else
			{
				Finish(ProtocolTransportError.NoError, protocolData.error);
			}
		}

		private void HandleOnRequestCanceled(HttpsRequest request)
		{
			Finish(ProtocolTransportError.TransportError, "request canceled");
		}

		private void Finish(ProtocolTransportError result, string error)
		{
			protocolData.error = error;

			Action<ProtocolTransportError> callback = (result == ProtocolTransportError.NoError) ? _onSuccess : _onError;
			_onSuccess = null;
			_onError = null;

			if (callback != null)
				callback(result);
		}

		private static CoroutineJobRunner JobRunner
		{
			get
			{
				if (jobRunner == null)
				{
					GameObject runnerObject = new GameObject("HttpJSONProtocolTransport");
					UnityEngine.Object.DontDestroyOnLoad(runnerObject);
					jobRunner = runnerObject.AddComponent<CoroutineJobRunner>();
					jobRunner.Init("HttpJSONProtocolTransport");
				}
				return jobRunner;
			}
		}
	}
}
