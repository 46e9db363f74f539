using UnityEngine;

namespace StaticConf{
	public static partial class Game{
		/// <summary>
		/// Components are 0 to 1 floats in Unity's Color. The gold value appears under three names,
		/// so changing one shade does not change the others.
		/// </summary>
		public static class UIColorPreset {
			public static readonly Color buttonLock = new Color(0.5f,0.5f,0.5f,1.0f);
			public static readonly Color buttonNavBarGold = new Color(0.87f,0.76f,0.0f,1.0f);
			public static readonly Color whiteColor = new Color(1.0f,1.0f,1.0f,1.0f);
			public static readonly Color buttonGreenColor = new Color(0.15f,1.0f,0.0f,1.0f);
			public static readonly Color buttonGoldColor = new Color(0.87f,0.76f,0.0f,1.0f);
			/// <summary>
			/// Alpha is 0, so using this as an offset to add or subtract changes only RGB. For
			/// example, gold minus this gives (0.67, 0.56, 0, 1).
			/// </summary>
			public static readonly Color buttonPressedDiff = new Color(0.2f,0.2f,0.2f,0.0f);
			public static readonly Color stampGoldColor = new Color(0.87f,0.76f,0.0f,1.0f);
			public static readonly Color stampSuccessColor = new Color(0.2f,0.53f,0.83f,1.0f);
			public static readonly Color stampFailureColor = new Color(0.74f,0.18f,0.18f,1.0f);
			public static readonly Color disabledButton = new Color(0.4f,0.4f,0.4f,1.0f);
		}
	}
}
