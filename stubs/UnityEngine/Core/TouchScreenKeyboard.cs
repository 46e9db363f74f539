// Stand-in for the Unity engine: the on-screen keyboard. Off the device none shows: it keeps the text it was opened
// with until the host sets text and done.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		TouchScreenKeyboard(string text)
		{
			this.text = text;
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			return new TouchScreenKeyboard(text ?? string.Empty);
		}

		public static bool visible
		{
			get { return false; }
		}

		public static Rect area
		{
			get { return new Rect(0f, 0f, 0f, 0f); }
		}

		public string text { get; set; }

		public bool done { get; set; }
	}
}
