/*
 * Wraps the result of an HTTP request: error text and its parsed code, the raw bytes, the response
 * headers, and, when the content type calls for it, decoded text, an audio clip or a texture. The
 * byte-array constructors build a response from data already in hand. The WWW constructor reads a
 * finished request and fills in content only when that request reported no error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HTTPLib
{
    public class HttpsResponseData
    {
        #region Constructors
        public HttpsResponseData(byte[] data)
            : this(data, null, null, null)
        { }

        public HttpsResponseData(byte[] data, Dictionary<string, string> headers)
            : this(data, null, null, headers)
        { }

        public HttpsResponseData(byte[] data, AudioClip audio, Texture2D image)
            : this(data, audio, image, null)
        { }

        public HttpsResponseData(byte[] data, AudioClip audio, Texture2D image, Dictionary<string, string> headers)
        {
            Error = string.Empty;
            // With no request to inspect, ErrorCode is left Unknown even though Error is empty, so
            // HasError is false.
            ErrorCode = ErrorCodes.Unknown;
            Data = data;
            // data must not be null, because its Length is read here.
            DownloadedBytes = data.Length;
            Clip = audio;
            Image = image;
            Headers = new FormHeaders(headers);
        }

        public HttpsResponseData(WWW www)
        {
            // Store the error
            Error = www.error;
            // An empty error parses to None, and text mentioning ssl or certificate becomes
            // InvalidCertificate.
            ErrorCode = Utils.Parsing.ParseError(Error);

            // Then the content (if any)
            if (string.IsNullOrEmpty(www.error))
            {
                Data = www.bytes;
                DownloadedBytes = www.bytesDownloaded;
                // Headers are built only on success, and the Content checks below depend on them.
                Headers = new FormHeaders(www.responseHeaders);

                // Depending on the content type we can process it as different assets
                if (ContentText)
                {
                    System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                    // Decodes as UTF-8 whatever charset the header names.
                    Text = encoder.GetString(Data);
                }

                if (ContentAudio)
                {
                    Clip = www.GetAudioClip(false);
                }

                if (ContentImage)
                {
                    Image = www.texture;
                }
            }
        }
        #endregion

        #region Properties
        public ErrorCodes ErrorCode { get; protected set; }
        public string Error { get; protected set; }
        public byte[] Data { get; private set; }
        public int DownloadedBytes { get; private set; }
        public FormHeaders Headers { get; private set; }
        public AudioClip Clip { get; private set; }
        public Texture2D Image { get; private set; }
        public string Text { get; private set; }

        public bool HasError
        {
            get { return !string.IsNullOrEmpty(Error); }
        }

        public bool HasContent
        {
            get { return Data != null || Clip != null || Image != null; }
        }

        public string ContentType
        {
            get { return Headers.GetHeaderContent("content-type"); }
        }

        public bool ContentText
        {
            // A case-sensitive substring test on the content-type value: "text/html;
            // charset=utf-8" counts as text, and a missing header gives an empty string, so every
            // Content check is false.
            get { return ContentType.Contains("text/"); }
        }

        public bool ContentAudio
        {
            get { return ContentType.Contains("audio/"); }
        }

        public bool ContentImage
        {
            get { return ContentType.Contains("image/"); }
        }

        public bool ContentVideo
        {
            get { return ContentType.Contains("video/"); }
        }

        public bool ContentApplication
        {
            get { return ContentType.Contains("application/"); }
        }
        #endregion

    }
}
