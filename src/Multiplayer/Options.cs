using System;

namespace Multiplayer
{
	public static class Options 
	{
        /// <summary>
        /// Each record has a fixed byte size plus a version for the server format and a buffer
        /// version for the client; change the version whenever the layout changes.
        /// </summary>
        public const Int32	ServerProfileDataByteSize					= 32;		// for Serialization/Deserilization in the server
        public const Int32	ServerProfileDataVersion					= 1;		// for Serialization/Deserilization in the server
        public const Int32	ServerProfileDataBufferVersion				= 1;		// for Serialization/Deserilization in the client

        public const Int32  ServerMatchDataByteSize                     = 32;       // for Serialization/Deserilization in the server
        public const Int32  ServerMatchDataVersion                      = 1;		// for Serialization/Deserilization in the server
        public const Int32  ServerMatchDataBufferVersion                = 1;        // for Serialization/Deserilization in the client

        /// <summary>
        /// Slot records are half the size of profile and match records.
        /// </summary>
        public const Int32	ServerSlotDataByteSize						= 16;       // for Serialization/Deserilization in the server
        public const Int32	ServerSlotDataVersion						= 1;		// for Serialization/Deserilization in the server
        public const Int32	ServerSlotDataBufferVersion					= 1;        // for Serialization/Deserilization in the client

        /// <summary>
        /// Format string used for server date and time values.
        /// </summary>
        public const String serverDateTimeFormat                        = "yyyy-MM-dd HH:mm:ss";
	}
}
