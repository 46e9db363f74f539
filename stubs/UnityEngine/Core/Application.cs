// Stand-in for the Unity engine: Application, Screen, SystemInfo, Handheld and their enums, answering as a desktop host.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum DeviceType
	{
		Unknown = 0,
		Handheld = 1,
		Console = 2,
		Desktop = 3
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get { return StandIn.Host.DataPath; }
		}

		// The folder that holds the Resources folder, as the editor's Assets folder does.
		public static string dataPath
		{
			get { return Path.GetDirectoryName(StandIn.Host.ResourcesPath.TrimEnd(Path.DirectorySeparatorChar)); }
		}

		public static SystemLanguage systemLanguage
		{
			get { return StandIn.Host.SystemLanguage; }
		}

		public static RuntimePlatform platform
		{
			// This is fixed to LinuxPlayer whatever the host OS, while Unity reports the platform
			// it actually runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		// No integrity check is available off the device; Unity then reports the build as genuine.
		public static bool genuineCheckAvailable
		{
			get { return false; }
		}

		public static bool genuine
		{
			get { return true; }
		}

		public static NetworkReachability internetReachability
		{
			get { return StandIn.Host.Reachability; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static string loadedLevelName
		{
			get { return StandIn.Host.LoadedSceneName; }
		}

		public static void LoadLevel(string name)
		{
			StandIn.Host.RequestScene(name, false);
		}

		public static void LoadLevel(int index)
		{
			StandIn.Host.RequestScene(StandIn.Host.SceneName(index), false);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return StandIn.Host.RequestScene(levelName, false);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return StandIn.Host.RequestScene(StandIn.Host.SceneName(index), false);
		}

		public static void Quit()
		{
			StandIn.Host.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return StandIn.Host.ScreenWidth; }
		}

		public static int height
		{
			get { return StandIn.Host.ScreenHeight; }
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}

		public static void ClearShaderCache()
		{
		}
	}

	public static class SystemInfo
	{
		public static int systemMemorySize
		{
			get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}

		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}

		public static string processorType
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); }
		}

		public static int processorCount
		{
			get { return Environment.ProcessorCount; }
		}

		public static string deviceName
		{
			get { return Environment.MachineName; }
		}

		public static string deviceModel
		{
			get { return "Desktop"; }
		}

		public static DeviceType deviceType
		{
			get { return DeviceType.Desktop; }
		}

		public static string deviceUniqueIdentifier
		{
			// On .NET, string hash codes are randomized per process, so this id changes between
			// runs. Unity's stays the same on one device.
			get { return Environment.MachineName.GetHashCode().ToString("x8"); }
		}

		public static string graphicsDeviceName
		{
			get { return "Null Device"; }
		}

		public static string graphicsDeviceVendor
		{
			get { return "None"; }
		}

		public static string graphicsDeviceVersion
		{
			get { return "Null"; }
		}

		public static int graphicsDeviceID
		{
			get { return 0; }
		}

		public static int graphicsDeviceVendorID
		{
			get { return 0; }
		}

		public static int graphicsMemorySize
		{
			get { return 0; }
		}

		public static int graphicsPixelFillrate
		{
			get { return -1; }
		}

		public static int graphicsShaderLevel
		{
			get { return 30; }
		}

		public static bool supportsVibration
		{
			get { return false; }
		}

		public static bool supportsStencil
		{
			get { return true; }
		}

		public static bool supportsShadows
		{
			get { return false; }
		}

		public static bool supportsRenderToCubemap
		{
			get { return false; }
		}

		public static bool supportsRenderTextures
		{
			get { return true; }
		}

		public static bool supportsLocationService
		{
			get { return false; }
		}

		public static bool supportsInstancing
		{
			get { return false; }
		}

		public static bool supportsImageEffects
		{
			get { return true; }
		}

		public static bool supportsGyroscope
		{
			get { return false; }
		}

		public static bool supportsComputeShaders
		{
			get { return false; }
		}

		public static bool supportsAccelerometer
		{
			get { return false; }
		}

		public static bool supports3DTextures
		{
			get { return false; }
		}

		public static int supportedRenderTargetCount
		{
			get { return 1; }
		}
	}
}
