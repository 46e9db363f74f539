/*
 * Exposes device quality switches as static properties that call AndroidInfo each time they are
 * read. It also offers a setter for Unity's target frame rate and a dump of SystemInfo to the log.
 * AndroidInfo caches its readings in its static constructor, so these results stay the same for
 * the whole run. EditorInfo is not consulted here.
 */
using UnityEngine;

public static class PerformanceManager
{
	public static bool HighTextureSwitcherOnStart {
		get {
			return AndroidInfo.HighTextureSwitcherOnStart ();
		}
	}

	public static bool HighPerformance {
		get {
			return AndroidInfo.HighPerformance ();
		}
	}

	/// <summary>
	/// Always the opposite of HighPerformance, because both come from the same memory test.
	/// </summary>
	public static bool LowPerformance {
		get {
			return AndroidInfo.LowPerformance ();
		}
	}

	public static bool PostEffects {
		get {
			return AndroidInfo.PostEffects ();
		}
	}

	public static bool ParticleEffects {
		get {
			return AndroidInfo.ParticleEffects ();
		}
	}

	public static bool ShadowEffects {
		get {
			return AndroidInfo.ShadowEffects ();
		}
	}

	public static bool BiAmbientShaderEffects {
		get {
			return AndroidInfo.BiAmbientShaderEffects ();
		}
	}

	public static void PrintDeviceInfo ()
	{
		// Builds one multi-line string framed by rows of asterisks, so the report is a single log
		// entry. It includes deviceUniqueIdentifier and systemMemorySize alongside the graphics
		// and feature flags.
		string info = "******************************************\nDEVICE INFORMATIONS\n******************************************\ndeviceModel: "
			+ SystemInfo.deviceModel + "\ndeviceName: " + SystemInfo.deviceName
			+ "\ndeviceType: " + SystemInfo.deviceType
			+ "\ndeviceUniqueIdentifier: " + SystemInfo.deviceUniqueIdentifier
			+ "\ngraphicsDeviceID: " + SystemInfo.graphicsDeviceID
			+ "\ngraphicsDeviceName: " + SystemInfo.graphicsDeviceName
			+ "\ngraphicsDeviceVendor: " + SystemInfo.graphicsDeviceVendor
			+ "\ngraphicsDeviceVendorID: " + SystemInfo.graphicsDeviceVendorID
			+ "\ngraphicsDeviceVersion: " + SystemInfo.graphicsDeviceVersion
			+ "\ngraphicsMemorySize: " + SystemInfo.graphicsMemorySize
			+ "\ngraphicsPixelFillrate: " + SystemInfo.graphicsPixelFillrate
			+ "\ngraphicsShaderLevel: " + SystemInfo.graphicsShaderLevel
			+ "\noperatingSystem: " + SystemInfo.operatingSystem
			+ "\nprocessorCount: " + SystemInfo.processorCount
			+ "\nprocessorType: " + SystemInfo.processorType
			+ "\nsupportedRenderTargetCount: " + SystemInfo.supportedRenderTargetCount
			+ "\nsupports3DTextures: " + SystemInfo.supports3DTextures
			+ "\nsupportsAccelerometer: " + SystemInfo.supportsAccelerometer
			+ "\nsupportsComputeShaders: " + SystemInfo.supportsComputeShaders
			+ "\nsupportsGyroscope: " + SystemInfo.supportsGyroscope
			+ "\nsupportsImageEffects: " + SystemInfo.supportsImageEffects
			+ "\nsupportsInstancing: " + SystemInfo.supportsInstancing
			+ "\nsupportsLocationService: " + SystemInfo.supportsLocationService
			+ "\nsupportsRenderTextures: " + SystemInfo.supportsRenderTextures
			+ "\nsupportsRenderToCubemap: " + SystemInfo.supportsRenderToCubemap
			+ "\nsupportsShadows: " + SystemInfo.supportsShadows
			+ "\nsupportsStencil: " + SystemInfo.supportsStencil
			+ "\nsupportsVibration: " + SystemInfo.supportsVibration
			+ "\nsystemMemorySize: " + SystemInfo.systemMemorySize + "\n******************************************\n";

		Debug.Log (info);
	}

	/// <summary>
	/// Write-only: there is no getter, so read Application.targetFrameRate directly.
	/// </summary>
	public static int SetTargetFrameRate {
		set {
			Application.targetFrameRate = value;
		}
	}

	/// <summary>
	/// True when the graphics device name contains the words Adreno and 205, ignoring case.
	/// </summary>
	public static bool GraphicsIsAdreno205 {
		get {
			return AndroidInfo.GraphicsIsAdreno205 ();
		}
	}
}
