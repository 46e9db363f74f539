/*
 * Static string checks that validate absolute URIs and sort request error text into an ErrorCodes
 * value.
 */
using System;
using System.Text.RegularExpressions;

namespace HTTPLib.Utils
{
    public static class Parsing
    {
        #region Parse Methods
        public static bool CheckValidURI(string uri)
        {
            return (!string.IsNullOrEmpty(uri) && Uri.IsWellFormedUriString(uri, UriKind.Absolute) && Uri.CheckSchemeName(uri.Split(new char[] { ':' })[0]));
        }

        public static ErrorCodes ParseError(string error)
        {
            if (string.IsNullOrEmpty(error))
            {
                return ErrorCodes.None;
            }

            if (Regex.Match(error, @"ssl|certificate", RegexOptions.IgnoreCase).Success)
            {
                return ErrorCodes.InvalidCertificate;
            }

            return ErrorCodes.Generic;
        }
        #endregion
    }
}
