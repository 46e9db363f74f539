/*
 * Time units for timer display, integer component identifiers with -1 meaning unknown, and a save
 * choice of none, player preferences or JSON.
 */
using System;

namespace GameTimerComponentsInfo
{
	public enum TIME_FORMAT
	{
		HOURS,
		MINUTES,
		SECONDS
	}

	public static class ComponentsID{
		public const Int32 UNKNOWN				= -1;
		public const Int32 CREDITS				= 0;
		public const Int32 CHALLENGE			= 1;
		public const Int32 FREEDAILY			= 2;
		public const Int32 ITEM_SHOP			= 3;
	}

	public enum SAVE_TYPE
	{
		NONE,
		PLAYER_PREF,
		JSON,
	}
}
