using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HTTPLib.Utils
{
    public static class Requests
    {
        #region Private Headers Handling Methods
        private static void AddHeaders(ref Dictionary<string, string> headersTable, FormHeaders formHeaders)
        {
            if (formHeaders != null && formHeaders.Count > 0)
            {
                FormHeaders.FormHeaderDescriptor[] descriptors = formHeaders.GetHeaders();
                for (int i = 0; i < descriptors.Length; i++)
                {
                    // Dictionary.Add throws on a repeated name, so two headers with the same name,
                    // in any case, make the build throw ArgumentException.
                    headersTable.Add(descriptors[i].headerName, descriptors[i].headerContent);
                }
            }
        }

        private static void CopyTable(Hashtable srcTable, ref Dictionary<string, string> dstDictionary)
        {
            if (srcTable != null)
            {
                foreach (DictionaryEntry elem in srcTable)
                {
                    // A key or value that is not a string is copied as null, and a null key makes
                    // Add throw.
                    dstDictionary.Add(elem.Key as string, elem.Value as string);
                }
            }
        }

        private static void CopyTable(Dictionary<string, string> srcTable, ref Dictionary<string, string> dstDictionary)
        {
            if (srcTable != null)
            {
                foreach (KeyValuePair<string, string> elem in srcTable)
                {
                    dstDictionary.Add(elem.Key, elem.Value);
                }
            }
        }
        #endregion

        #region Private Parameters Handling Methods
        private static void AddParameters(ref WWWForm form, FormParameters formParameters)
        {
            if (formParameters != null && formParameters.Count > 0)
            {
                FormParameters.FormParametersDescriptor[] descriptors = formParameters.GetParameters();
                for (int i = 0; i < descriptors.Length; i++)
                {
                    form.AddField(descriptors[i].paramName, descriptors[i].paramContent);
                }
            }
        }

        private static void AddBinaryData(ref WWWForm form, FormBinaryData formBinaryData)
        {
            if (formBinaryData != null && formBinaryData.Count > 0)
            {
                FormBinaryData.FormBinaryDataDescriptor[] descriptors = formBinaryData.GetBinaryData();
                for (int i = 0; i < descriptors.Length; i++)
                {
                    form.AddBinaryData(descriptors[i].fieldName, descriptors[i].dataContent, descriptors[i].fileName, descriptors[i].mimeType);
                }
            }
        }
        #endregion

        #region Private HTTP Methods
        private static Dictionary<string, string> CombineHeadersTable(WWWForm form, FormHeaders headers = null)
        {
            // Header names match in any case, so a caller's "content-type" keeps the form's "Content-Type" out.
            Dictionary<string, string> totalHeaders = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
            // This table compares names with case; only the combined table ignores it.
            Dictionary<string, string> formHeaders = new Dictionary<string, string>();
            CopyTable(form.headers, ref formHeaders);

            AddHeaders(ref totalHeaders, headers);
            foreach (KeyValuePair<string, string> elem in formHeaders)
            {
                if (!totalHeaders.ContainsKey(elem.Key))
                {
                    totalHeaders.Add(elem.Key, elem.Value);
                }
            }

            return totalHeaders;
        }
        #endregion

        #region Public Request Methods
        public static WWW Build(HttpsRequestData requestData)
        {
            // Forwards every part of the request data; any of them may be empty.
            return Requests.Build(requestData.Url, requestData.Headers, requestData.Parameters, requestData.BinaryData, requestData.Raw);
        }

        public static WWW Build(string url, FormHeaders headers = null, FormParameters parameters = null, FormBinaryData binaryData = null, byte[] rawData = null)
        {
            // Any single non-empty input is enough to switch to a request with a body, even
            // headers alone.
            if ((headers != null && headers.Count > 0) ||
                (parameters != null && parameters.Count > 0) ||
                (binaryData != null && binaryData.Count > 0) ||
                (rawData != null && rawData.Length > 0))
            {
                WWWForm form = new WWWForm();

                // Fields are added before file parts, so they come first in the form body.
                AddParameters(ref form, parameters);
                AddBinaryData(ref form, binaryData);
                Dictionary<string, string> combinedHeaders = CombineHeadersTable(form, headers);
                // Non-empty raw bytes replace the form body entirely, yet the form's headers are
                // still merged in unless a caller header of the same name overrides them.
                byte[] requestByteData = (rawData != null && rawData.Length > 0) ? rawData : form.data;
                return new WWW(url, requestByteData, combinedHeaders);
            }
            else
            {
                // With no body and no headers, this is a plain GET.
                return new WWW(url);
            }
        }
        #endregion
    }
}
