/*
 * Describes a stadium load: its id, bundle ids for the stadium, its audio and shared audio, plus
 * schema, level, crowd and team colors. The derived properties build paths from StadiumId and look
 * up each bundle's file name, path and version from AssetBundlesInfo on every read, so they follow
 * the current bundle id values.
 */
using ABM;
using UnityEngine;

public class StadiumLoaderParams : BaseResourceParams
{
    public string StadiumId;
    public int AssetBundleId;
    public int AudioSharedAssetBundleId;
    public int AudioAssetBundleId;
    public string AmbientId;
    public string SubSchema;
    public int StadiumLevel;
    public int CrowdDensity;
    public Color TeamColor;
    public Color OpponentColor;

    public StadiumLoaderParams(int resourceType)
    {
        this.resourceType = resourceType;
    }

    public override string GetUniqueId()
    {
        // Only StadiumId enters the id, so instances differing in crowd density, colors or bundle
        // ids share an id.
        return "Stadium_" + StadiumId;
    }

    public override BaseResourceParams Clone()
    {
        return new StadiumLoaderParams(resourceType)
        {
            StadiumId = StadiumId,
            AssetBundleId = AssetBundleId,
            AudioAssetBundleId = AudioAssetBundleId,
            AudioSharedAssetBundleId = AudioSharedAssetBundleId,
            SubSchema = SubSchema,
            StadiumLevel = StadiumLevel,
            CrowdDensity = CrowdDensity,
            TeamColor = TeamColor,
            OpponentColor = OpponentColor,
            AmbientId = AmbientId
        };
    }

	/// <summary>
	/// StadiumId "X" gives "StadiumInfo/X_StadiumInfo" here and "Stadiums/X" for the prefab path.
	/// </summary>
	public string StadiumInfoPath { get { return "StadiumInfo/" + StadiumId + "_StadiumInfo"; } }
	public string StadiumPrefabPath { get { return "Stadiums/" + StadiumId; } }
    /// <summary>
    /// Each read queries AssetBundlesInfo again; no value is stored in this object.
    /// </summary>
    public string StadiumAssetBundle { get { return AssetBundlesInfo.GetAssetBundleFileName(AssetBundleId); } }  
    public string StadiumAssetBundlePath { get { return AssetBundlesInfo.GetAssetBundleFilePath(AssetBundleId); } }  
    public int AssetBundleVersion { get { return AssetBundlesInfo.GetVersion(AssetBundleId); } }

    /// <summary>
    /// Fixed resource names paired with AudioAssetBundleId here and with AudioSharedAssetBundleId
    /// below.
    /// </summary>
    public string AudioResourceName { get { return "StadiumAudio"; } }
    public string AudioAssetBundle { get { return AssetBundlesInfo.GetAssetBundleFileName(AudioAssetBundleId); } }
    public string AudioAssetBundlePath { get { return AssetBundlesInfo.GetAssetBundleFilePath(AudioAssetBundleId); } }
    public int AudioAssetBundleVersion { get { return AssetBundlesInfo.GetVersion(AudioAssetBundleId); } }

    public string SharedAudioResourceName { get { return "StadiumSharedAudio"; } }
    public string AudioSharedAssetBundle { get { return AssetBundlesInfo.GetAssetBundleFileName(AudioSharedAssetBundleId); } }
    public string AudioSharedAssetBundlePath { get { return AssetBundlesInfo.GetAssetBundleFilePath(AudioSharedAssetBundleId); } }
    public int AudioSharedAssetBundleVersion { get { return AssetBundlesInfo.GetVersion(AudioSharedAssetBundleId); } }
}
