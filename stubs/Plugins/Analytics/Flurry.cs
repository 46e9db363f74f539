// Stand-in for the Flurry analytics plug-in: it sends and records nothing.
using System.Collections.Generic;

namespace Analytics
{
	public interface IAnalytics
	{
		void LogEvent(string eventName);
		void LogEvent(string eventName, Dictionary<string, string> parameters);
	}

	/// <summary>One shared instance of T, made on first use.</summary>
	public class MonoSingleton<T> where T : class, new()
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = new T();
				return instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		public void LogEvent(string eventName)
		{
		}

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
		}
	}
}
