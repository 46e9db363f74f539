using UnityEngine;
namespace ABM {
	/// <summary>
	/// Unload order for a bundle, carrying only the id and how far to unload.
	/// </summary>
	public class UnloadRequest : BaseRequest {
		public AssetBundlesManager.UnloadOptions unloadOption;

		/// <summary>
		/// Check the option selected on attribute unloadOption.
		/// </summary>
		public bool CompressedDataOnly {
			get {
				return unloadOption == AssetBundlesManager.UnloadOptions.AutoUnloadCompressed ? true : false;
			}
		}
	}
}
