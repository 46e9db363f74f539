/*
 * Copies a LoadRequest's fields into read-only fields and takes over its completion handlers, so
 * the load result can later be delivered to them through OnComplete.
 */
using System;
using UnityEngine;

namespace RL
{
    public class ResourceRequest
    {
        public readonly ReqType RequestType;

        public readonly string ResourceUid;
        public readonly string ResourceName;
        public readonly int AssetBundleID;
        public readonly int AssetBundleVersion;
        public readonly string AssetBundlePath;
        public readonly Type ResourceType;
        public event Action<UnityEngine.Object> OnLoadComplete;

        public ResourceRequest(LoadRequest loadRequest)
        {
            RequestType = loadRequest.RequestType;
            ResourceUid = loadRequest.ResourceUid;
            ResourceName = loadRequest.ResourceName;
            AssetBundleID = loadRequest.AssetBundleID;
            AssetBundleVersion = loadRequest.AssetBundleVersion;
            AssetBundlePath = loadRequest.AssetBundlePath;
            ResourceType = loadRequest.ResourceType;
            // Delegates are immutable, so this adds the handlers present at construction time;
            // handlers attached to the LoadRequest afterward are not seen here.
            OnLoadComplete += loadRequest.OnLoadComplete;
        }

        public void OnComplete(UnityEngine.Object resource)
        {
            // When no handler was attached the event is null and the call is skipped.
            if (OnLoadComplete != null)
                OnLoadComplete(resource);
        }

        ~ResourceRequest()
        {
            OnLoadComplete = null;
        }
    }

}
