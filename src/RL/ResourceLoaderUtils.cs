/*
 * Builds LoadRequest objects for named resources, optionally tied to an asset bundle, and forms
 * the uid string pairing a name with a bundle id. Each builder attaches the given callback to the
 * request's OnLoadComplete before returning it, and a null callback leaves that untouched.
 */
using ABM;
using System;
using UnityEngine;

namespace RL
{
    public static class ResourceLoaderUtils
    {
        /// <summary>
        /// The uid is the name with the bundle id appended after a '|' separator, so "a1"+2 gives
        /// "a1|2" and "a"+12 gives "a|12".
        /// </summary>
        public static string GetResourceUid(string resourceName, int assetBundleId = 0)
        {
            return resourceName + "|" + assetBundleId.ToString();
        }

        public static LoadRequest BuildResourceRequest(string resourceName, Action<UnityEngine.Object> onComplete = null)
        {
            // Name-only request, carrying no type, bundle id, path or version.
            LoadRequest request = new LoadRequest(resourceName);
            if (onComplete != null)
                request.OnLoadComplete += onComplete;
            return request;
        }

        public static LoadRequest BuildResourceRequest(string resourceName, Type resourceType, int assetBundleId, bool cachedBundle = false,
            Action<UnityEngine.Object> onComplete=null)
        {
            LoadRequest request;
            // When the bundle is not marked cached, its file path and version are looked up from
            // AssetBundlesInfo by id; otherwise the shorter constructor is used and no path or
            // version is passed.
            if (!cachedBundle)
            {
                string path = AssetBundlesInfo.GetAssetBundleFilePath(assetBundleId);
                int version = AssetBundlesInfo.GetVersion(assetBundleId);
                request = new LoadRequest(resourceName, resourceType, assetBundleId, path, version);
            }
            else
            {
                request = new LoadRequest(resourceName, resourceType, assetBundleId);
            }
            if (onComplete != null)
                request.OnLoadComplete += onComplete;
            return request;
        }

        public static LoadRequest BuildResourceRequest(string resourceName, Type resourceType, int assetBundleId, string assetBundlePath, int assetBundleVersion,
            Action<UnityEngine.Object> onComplete = null)
        {
            // Path and version come straight from the caller, so AssetBundlesInfo is not consulted
            // here.
            LoadRequest request = new LoadRequest(resourceName, resourceType, assetBundleId, assetBundlePath, assetBundleVersion);
            if (onComplete != null)
                request.OnLoadComplete += onComplete;
            return request;
        }
    }

}
