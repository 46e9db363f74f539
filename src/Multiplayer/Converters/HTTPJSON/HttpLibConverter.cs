/*
 * Moves HttpJSONProtocolData into an HTTPLib HttpsRequest and back. On the way out, the request
 * JSON is serialized into a UTF-8 body. On the way in, the UTF-8 response body is deserialized
 * into the response JSON.
 */
using System;
using System.Text;
using HTTPLib;
using Multiplayer;

namespace Multiplayer.Converters.HTTPJSON
{
    public static class HttpLibConverter
    {
        public static ConverterError ToHttpsRequest(HttpJSONProtocolData protocolData, ref HttpsRequest httpsRequest)
        {
            httpsRequest.RequestData.Url = protocolData.url;

            // With no deserialized content, the request goes out with only its URL: no body, no
            // content type, and the result is NoError.
            if (protocolData.requestJson.HasDeserializedContent)
            {
                // If serializing fails, the URL has already been set, but CannotConvert is
                // returned and no body is attached.
                if (protocolData.requestJson.Serialize())
                {
                    httpsRequest.RequestData.Headers.AddHeader("Content-Type", "application/json");

                    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                    httpsRequest.RequestData.Raw = encoding.GetBytes(protocolData.requestJson.serialized);

                    return ConverterError.NoError;
                }
                return ConverterError.CannotConvert;
            }
            else
            {
                return ConverterError.NoError;
            }
        }

        public static ConverterError FromHttpRequest(HTTPLib.HttpsRequest httpsRequest, ref HttpJSONProtocolData protocolData)
        {
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            // The code is set to the string "200" and the error is copied before anything is
            // checked, so both are written even when conversion fails.
            protocolData.code = "200";
            protocolData.error = httpsRequest.ResponseData.Error;
            protocolData.responseJson.serialized = encoding.GetString(httpsRequest.ResponseData.Data);

            // An empty body or a failed Deserialize returns CannotConvert, with serialized still
            // holding the raw text.
            if (protocolData.responseJson.HasSerializedContent)
            {
                if (protocolData.responseJson.Deserialize())
                {
                    return ConverterError.NoError;
                }
            }

            return ConverterError.CannotConvert;
        }
    }
}
