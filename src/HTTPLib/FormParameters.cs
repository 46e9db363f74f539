/*
 * Holds form fields as an ordered list of name and value pairs that the request builder later adds
 * to a WWWForm; names keep their case and may repeat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HTTPLib
{
    public class FormParameters
    {
        public class FormParametersDescriptor
        {
            #region Properties
            public readonly string paramName;
            public readonly string paramContent;
            #endregion

            public FormParametersDescriptor(string name, string content)
            {
                paramName = name;
                paramContent = content;
            }
        }

        #region Variables
        private List<FormParametersDescriptor> parameters = new List<FormParametersDescriptor>();
        #endregion

        public FormParameters() { }

        #region Parameter Processing Methods
        public void AddParameter(string name, string content)
        {
            // There is no check for an existing name, so adding "id" twice sends both fields.
            parameters.Add(new FormParametersDescriptor(name, content));
        }

        public FormParametersDescriptor[] GetParameters()
        {
            return parameters.ToArray();
        }

        public FormParametersDescriptor GetParameter(string parameter)
        {
            for (int i = 0; i < parameters.Count; i++)
            {
                // An ordinal match that ignores case returns the first hit: a stored "UserId"
                // answers GetParameter("userid"), and a later entry with the same name is never
                // reached.
                if (string.Equals(parameters[i].paramName, parameter, StringComparison.OrdinalIgnoreCase))
                {
                    return parameters[i];
                }
            }

            // Not found
            return null;
        }

        public bool HasParameter(string parameter)
        {
            // True when GetParameter finds any name matching without regard to case.
            return GetParameter(parameter) != null;
        }
        #endregion

        #region Properties
        public int Count
        {
            get { return parameters.Count; }
        }
        #endregion
    }
}
