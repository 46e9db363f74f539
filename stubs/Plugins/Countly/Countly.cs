// Stand-in for the Countly analytics plug-in: events are accepted and sent nowhere.
using System.Collections.Generic;

public class CountlyEvent
{
	public string Key;
	public int Count;
	public double Sum;
	public Dictionary<string, string> Segmentation;
}

public class Countly
{
	static readonly Countly instance = new Countly();

	public static Countly Instance
	{
		get { return instance; }
	}

	public void PostEvent(CountlyEvent e)
	{
	}
}
