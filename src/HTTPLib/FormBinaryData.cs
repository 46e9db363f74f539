/*
 * Collects file parts for a multipart form as read-only descriptors, each with a field name, MIME
 * type, file name and bytes, kept in the order added; the request builder reads them back through
 * GetBinaryData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HTTPLib
{
    public class FormBinaryData
    {
        public class FormBinaryDataDescriptor
        {
            #region Properties
            public readonly string fieldName;
            public readonly string mimeType;
            public readonly string fileName;
            /// <summary>
            /// Holds the caller's own array rather than a copy, so later changes to it still reach
            /// the form.
            /// </summary>
            public readonly byte[] dataContent;
            #endregion

            public FormBinaryDataDescriptor(string name, string mime, string file, byte[] data)
            {
                fieldName = name;
                mimeType = mime;
                dataContent = data;
                fileName = file;
            }
        }

        #region Variables
        private List<FormBinaryDataDescriptor> binaryData = new List<FormBinaryDataDescriptor>();
        #endregion

        public FormBinaryData() { }

        #region Parameter Processing Methods
        public void AddBinaryData(string name, string mime, string file, byte[] data)
        {
            binaryData.Add(new FormBinaryDataDescriptor(name, mime, file, data));
        }

        public FormBinaryDataDescriptor[] GetBinaryData()
        {
            // Returns a new array on each call, so callers can't reorder or remove entries, though
            // the descriptors themselves are shared.
            return binaryData.ToArray();
        }
        #endregion

        #region Properties
        public int Count
        {
            get { return binaryData.Count; }
        }
        #endregion
    }
}
