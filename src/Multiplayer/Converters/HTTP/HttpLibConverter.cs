/*
 * Maps a HttpProtocolData request onto an HTTPLib HttpsRequest, and maps a finished HttpsRequest
 * back into the protocol data. On the way out, the URL and every HEADER value are copied and a
 * JSON content type is always added. The first JSON value then becomes the UTF-8 body. On the way
 * back, only a response that is present and free of errors is converted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HTTPLib;

namespace Multiplayer.Converters.HTTP
{
    public static class HttpLibConverter
    {
        public static ConverterError ToHttpsRequest(HttpProtocolData protocolData, ref HttpsRequest httpsRequest)
        {
            httpsRequest.RequestData.Url = protocolData.Url;

            // HEADER values are added in list order, and a field that occurs twice is passed to
            // AddHeader once per occurrence.
            List<HttpProtocolData.HttpRequestData.Value>.Enumerator headerElem = protocolData.RequestData.GetValues(HttpProtocolData.HttpRequestData.ValueType.HEADER);
            while (headerElem.MoveNext())
                httpsRequest.RequestData.Headers.AddHeader( headerElem.Current.field, headerElem.Current.value );
            headerElem.Dispose();

            // Added after the copied headers, whether or not any JSON value exists.
            httpsRequest.RequestData.Headers.AddHeader("Content-Type", "application/json");

            List<HttpProtocolData.HttpRequestData.Value>.Enumerator jsonElem = protocolData.RequestData.GetValues(HttpProtocolData.HttpRequestData.ValueType.JSON);
            // The break keeps only the first JSON value as the body; when there is none, Raw is
            // left untouched.
            while (jsonElem.MoveNext())
            {
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                httpsRequest.RequestData.Raw = encoding.GetBytes(jsonElem.Current.value);
                break;
            }
            jsonElem.Dispose();

            return ConverterError.NoError;
        }

        public static ConverterError FromHttpRequest(HTTPLib.HttpsRequest httpsRequest, ref HttpProtocolData protocolData)
        {
            // Both conditions must hold; a missing response or one flagged with an error returns
            // CannotConvert and leaves protocolData unchanged.
            if (httpsRequest.HasResponse && !httpsRequest.ResponseData.HasError)
            {
                System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
                // The status is passed as the literal 200 rather than read from the response, and
                // the body bytes are decoded as UTF-8.
                protocolData.SetResponseData(200,
                                             httpsRequest.ResponseData.Error,
                                             utf8.GetString(httpsRequest.ResponseData.Data));
                return ConverterError.NoError;
            }
            else
            {
                return ConverterError.CannotConvert;
            }
        }
    }
}
