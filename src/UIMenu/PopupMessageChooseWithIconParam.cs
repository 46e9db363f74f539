/*
 * Choose-popup parameters plus sprite and atlas names for the Yes and No icons.
 */
using UnityEngine;

namespace UIMenu
{
	public class PopupMessageChooseWithIconParam: PopupMessageChooseParam
	{
		public string spriteNameYesIcon;
		public string spriteNameNoIcon;
		public string atlasNameYesIcon;
		public string atlasNameNoIcon;

		public bool disableLittleIcon;
	}
}
