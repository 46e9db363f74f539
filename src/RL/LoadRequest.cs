/*
 * Describes one resource to load, either from local Resources or from an asset bundle, along with
 * the callback to run when it arrives. The one-argument constructor makes a Local request and
 * leaves the bundle fields at their defaults: id 0, null path, null type. The other constructors
 * make Bundle requests, and the five-argument one adds a path and version that the bundle task
 * passes on when the path is not empty.
 */
namespace RL
{
  using System;

  public class LoadRequest
  {
    public readonly ReqType RequestType;
    public readonly string ResourceName;

    public readonly int AssetBundleID;
    public readonly int AssetBundleVersion;
    public readonly string AssetBundlePath;
    public readonly System.Type ResourceType;
    
    /// <summary>
    /// Not readonly: the loader chains this callback onto a running request when the same uid is
    /// requested again.
    /// </summary>
    public Action<UnityEngine.Object> OnLoadComplete;

    public LoadRequest(string resourceName)
    {
      this.RequestType = ReqType.Local;
      this.ResourceName = resourceName;
    }

    public LoadRequest(string resourceName, Type resourceType, int assetBundleId)
    {
      this.RequestType = ReqType.Bundle;
      this.ResourceName = resourceName;
      this.ResourceType = resourceType;
      this.AssetBundleID = assetBundleId;
    }

    public LoadRequest(string resourceName, Type resourceType, int assetBundleId, string assetBundlePath, int assetBundleVersion)
    {
      this.RequestType = ReqType.Bundle;
      this.ResourceName = resourceName;
      this.ResourceType = resourceType;
      this.AssetBundleID = assetBundleId;
      this.AssetBundlePath = assetBundlePath;
      this.AssetBundleVersion = assetBundleVersion;
    }

    /// <summary>
    /// The uid that ResourceLoaderUtils.GetResourceUid gives. Local requests have id 0, so "hero" gives "hero|0".
    /// </summary>
    public string ResourceUid
    {
      get { return ResourceLoaderUtils.GetResourceUid(ResourceName, AssetBundleID); }
    }
  }
}
