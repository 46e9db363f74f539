/*
 * Holds a paged server reply, made of rows plus paging counts, together with an error code and
 * message, and reports whether it carries data or an error.
 */
using System;
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTPJSON.Data
{
    public class BaseJson
    {
        public List<object> rows;
        public int page;
        public int rows_per_page;
        public int count;
        public int error_code;
        public string error_message;

        public BaseJson()
        {

        }

        public bool valid
        {
            get
            {
                // True when rows exist or when error_message is anything but the empty string; a
                // reply with neither counts as invalid.
                return ( this.hasData || this.hasError );
            }
        }

        public bool hasError
        {
            get { return ( this.error_message != String.Empty ); }
        }

        public bool hasData
        {
            get { return ( this.rows != null ); }
        }
    }
}
