/*
 * Writes characters to a StreamWriter one at a time, optionally XOR-ing each with a fixed key; the
 * string and array overloads both go through the single-char Write.
 */
using System.IO;

namespace MiniJSON
{
	internal class StreamHelper
	{
		char xorValue;
		bool useXor = false;
		StreamWriter streamWR;

		public StreamHelper (StreamWriter sw, char XorValue)
		{
			xorValue = XorValue;
			useXor = true;
			streamWR = sw;
		}

		public StreamHelper (StreamWriter sw)
		{
			useXor = false;
			streamWR = sw;
		}

		public void Write (char charToWrite)
		{
			if (useXor)
				streamWR.Write ((char)((int)charToWrite ^ (int)xorValue));
			else
				streamWR.Write (charToWrite);
		}

		public void Write (char[] charToWrite)
		{
			for (int i = 0; i < charToWrite.Length; i++) {
				Write (charToWrite [i]);
			}
		}

		public void Write (string charToWrite)
		{
			for (int i = 0; i < charToWrite.Length; i++) {
				Write (charToWrite [i]);
			}
		}
	}
}
