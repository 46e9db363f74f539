using System;
using UnityEngine;
using UnityEngine.StandIn;

// Does Unity's part for the game: starts the first scene, then runs a bounded number of frames
// (the first argument, default 600) and prints the scenes loaded and the FSM states entered.
public static class Program
{
	public static int Main(string[] args)
	{
		int frames = 600;
		if (args.Length > 0 && !int.TryParse(args[0], out frames))
		{
			Console.Error.WriteLine("usage: player [frames]");
			return 2;
		}
		Boot boot = new Boot(Console.WriteLine);
		boot.Start();
		boot.Run(frames);
		if (boot.Missing != null)
			return 1;
		Console.WriteLine("player: ran " + Time.frameCount + " frames, states: " + string.Join(" -> ", boot.States));
		return Host.LastException == null ? 0 : 1;
	}
}
