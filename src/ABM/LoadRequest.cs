/*
 * Describes a request to load one or several named resources from an asset bundle, with callbacks
 * for completion, error and interruption. Static helpers derive narrower requests from it: a
 * download request, an unload request, or a single-resource copy for one entry of a multi-resource
 * request.
 */
using System;
using UnityEngine;
namespace ABM {
	public class LoadRequest : BaseRequest {
		public string downloadPath = null;
		public int assetBundleVersion;
		public string resourceName = null;
		public string[] resourcesName = null; //If Request selected multiple resources, we must include these resources after download in asset bundle. 
											  //They must be loaded only if are listed here, removing the computational complexity of include all resources in one time.
		public Type resourceType;
		public bool autoload;
		public bool autounload;
		public AssetBundlesManager.UnloadOptions unloadOption;
		public Action<int, string, UnityEngine.Object> onComplete = null;
		public Action<int, string, string> onError = null;
		public Action<int, string> onInterrupt = null;

        /// <summary>
        /// Defaults are bundle id -1, any Object type, no automatic load or unload, and
        /// AutoUnloadCompressed as the unload option.
        /// </summary>
        public LoadRequest() {
			this.assetBundleId = -1;
			this.resourceType = typeof( UnityEngine.Object );
			this.autoload = false;
			this.autounload = false;
			unloadOption = AssetBundlesManager.UnloadOptions.AutoUnloadCompressed;

		}
        /// <summary>
        /// A shallow copy: the resourcesName array and the callback delegates are shared with the
        /// source, not duplicated.
        /// </summary>
        public LoadRequest(LoadRequest copy) {
			this.assetBundleId = copy.assetBundleId;
			this.downloadPath = copy.downloadPath;
			this.assetBundleVersion = copy.assetBundleVersion;
			this.resourceName = copy.resourceName;
			this.resourcesName = copy.resourcesName;
			this.resourceType = copy.resourceType;
			this.autoload = copy.autoload;
			this.autounload = copy.autounload;
			this.unloadOption = copy.unloadOption;
			this.onComplete = copy.onComplete;
			this.onError = copy.onError;
			this.onInterrupt = copy.onInterrupt;
		}

		public static DownloadRequest ToDownloadRequest( LoadRequest request ) {
			return new DownloadRequest() {
				assetBundleId = request.assetBundleId,
				downloadPath = request.downloadPath,
				assetBundleVersion = request.assetBundleVersion
			};
		}
		public static UnloadRequest ToUnloadRequest( LoadRequest request ) {
			return new UnloadRequest() {
				assetBundleId = request.assetBundleId,
				unloadOption = request.unloadOption
			};
		}
		public static LoadRequest Copy( LoadRequest request ) {
			return new LoadRequest( request );
		}
		/// <summary>
		/// Example: resourcesName {"a","b"} with index 1 gives a copy whose resourceName is "b" and
		/// whose resourcesName is null, so it reports SingleResource. Throws if resourcesName is
		/// null or the index is out of range.
		/// </summary>
		public static LoadRequest ToSingleLoadRequest( LoadRequest request, int resourcesIndex ) {
			LoadRequest copy = new LoadRequest( request );
			copy.resourceName = request.resourcesName[resourcesIndex];
			copy.resourcesName = null;
			return copy;
		}
		/// <summary>
		/// An empty resourcesName array counts as a single-resource request, which then uses
		/// resourceName.
		/// </summary>
		public LoadRequestType loadRequestType {
			get {
				if( resourcesName != null && resourcesName.Length > 0 ) {
					return LoadRequestType.MultipleResources;
				} else {
					return LoadRequestType.SingleResource;
				}
			}
		}

		/// <summary>
		/// For multiple resources this returns the request's own array, not a copy; for a single
		/// one it wraps resourceName, which may be null.
		/// </summary>
		public string[] GetResourcesToLoad() {
			if( this.loadRequestType == LoadRequestType.MultipleResources ) {
				return this.resourcesName;
			} else {
				return new string[1] { resourceName };
			}
		}


	}
}
