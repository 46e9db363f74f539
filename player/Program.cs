using System;

// Does Unity's part for the game: the start issue fills this in.
public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("player: the boot is not joined yet");
		return 0;
	}
}
