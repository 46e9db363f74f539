/*
 * Keeps an ordered list of HTTP header name and value pairs, storing every name in lower case so
 * that GetHeader, HasHeader and GetHeaderContent ignore case. Repeated names are allowed, but
 * lookups only ever see the first one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HTTPLib
{
    public class FormHeaders
    {
        public class FormHeaderDescriptor
        {
            
            #region Properties
            public readonly string headerName;
            public readonly string headerContent;
            #endregion

            public FormHeaderDescriptor(string name, string content)
            {
                headerName = name;
                headerContent = content;
            }
        }

        #region Variables
        private List<FormHeaderDescriptor> headers = new List<FormHeaderDescriptor>();
        #endregion

        public FormHeaders() : this(null) { }

        /// <summary>
        /// A null dictionary leaves the list empty; otherwise each pair goes through AddHeader, so
        /// its name is lower-cased too.
        /// </summary>
        public FormHeaders(Dictionary<string, string> headers)
        {
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> header in headers)
                {
                    AddHeader(header.Key, header.Value);
                }
            }
        }

        #region Parameter Processing Methods
        public void AddHeader(string name, string content)
        {
            // A null name throws here. Adding "Content-Type" stores "content-type", which
            // GetHeader("CONTENT-TYPE") later finds.
            headers.Add(new FormHeaderDescriptor(name.ToLower(), content));
        }

        public FormHeaderDescriptor[] GetHeaders()
        {
            return headers.ToArray();
        }

        public FormHeaderDescriptor GetHeader(string header)
        {
            for (int i = 0; i < headers.Count; i++)
            {
                if (headers[i].headerName == header.ToLower())
                {
                    return headers[i];
                }
            }

            // Not found
            return null;
        }

        public bool HasHeader(string header)
        {
            return GetHeader(header) != null;
        }

        public string GetHeaderContent(string header)
        {
            FormHeaderDescriptor headerDesc = GetHeader(header);
            // Returns an empty string rather than null when the header is missing, so callers can
            // test its text without a null check.
            return (headerDesc != null) ? headerDesc.headerContent : string.Empty;
        }
        #endregion

        #region Properties
        public int Count
        {
            get { return headers.Count; }
        }
        #endregion
    }
}
