using System;
using UnityEngine;

namespace HTTPLib
{
    /*  REQUESTS INFO
        - GET: Uri with no headers or parameters
        - POST: Uri with both headers and parameters
     *   - POST: The parameters are in the body section rather then in the url
        - HEAD: Uri with headers but no parameters
        - PUT: PUT method with headers, parameters and binary data. Sample:
        PUT http://<apiurl>/rest/1.0/documents/<document_id> HTTP/1.1
        Authorization: OAuth oauth_consumer_key="<consumer_key>", oauth_token="<oauth_token>", oauth_nonce="xxx", oauth_timestamp="xxx", oauth_signature_method="HMAC-SHA1", oauth_signature="xxx"
        Content-Type: multipart/form-data; boundary=mimepart_Aw4rzUb9qjI6KFdIV3tzLGceIP6VSeEvO0rFSp7F
        Content-Length: 3570
     */


    public class HttpsRequestData
    {
        // Constants
        public const int DEFAULT_RETRY = 1;
        public const float DEFAULT_RETRY_WAITTIME = 1;
        public const float DEFAULT_TIMEOUT = 5.0f;

        // Properties
        private int retry;
        private float retryWaitTime;
        private float timeout;
        private string url;
        private byte[] raw;
        private FormHeaders headers;
        private FormParameters parameters;
        private FormBinaryData binary;

        /// <summary>
        /// Headers, parameters and binary data are created here and never replaced, so callers fill
        /// them in place.
        /// </summary>
        public HttpsRequestData()
        {
            retry = DEFAULT_RETRY;
            retryWaitTime = DEFAULT_RETRY_WAITTIME;
            timeout = DEFAULT_TIMEOUT;
            headers = new FormHeaders();
            parameters = new FormParameters();
            binary = new FormBinaryData();
        }

        #region Properties
        /// <summary>
        /// Negative values clamp to 0. Retry counts attempts, and 0 still makes one attempt.
        /// </summary>
        public int Retry
        {
            get { return this.retry; }
            set { this.retry = Mathf.Max(0, value); }
        }

        public float RetryWaitTime
        {
            get { return this.retryWaitTime; }
            // Retry waits grow with each attempt: the n-th wait is n times this value.
            set { this.retryWaitTime = Mathf.Max(0.0f, value); }
        }

        /// <summary>
        /// A value of 0 turns the timeout off. Otherwise the seconds cover the whole request,
        /// including retries.
        /// </summary>
        public float Timeout
        {
            get { return this.timeout; }
            set { this.timeout = Mathf.Max(0.0f, value); }
        }

        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }

        /// <summary>
        /// When set and non-empty, these bytes replace the form body, but the form's headers are
        /// still sent.
        /// </summary>
        public byte[] Raw
        {
            get { return this.raw; }
            set { this.raw = value; }
        }

        public FormHeaders Headers
        {
            get { return this.headers; }
        }

        public FormParameters Parameters
        {
            get { return this.parameters; }
        }

        public FormBinaryData BinaryData
        {
            get { return this.binary; }
        }
        #endregion
    }
}
