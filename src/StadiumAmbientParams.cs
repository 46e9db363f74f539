/// <summary>
/// Stadium parameters for an ambient variant; the id adds AmbientId after StadiumId, so one stadium
/// yields separate ids per ambient, and Clone returns this subtype with every base field copied.
/// </summary>
public class StadiumAmbientParams : StadiumLoaderParams
{
	public StadiumAmbientParams(int resourceType) : base(resourceType)
	{
	    this.resourceType = resourceType;
	}

	public override string GetUniqueId ()
	{
		// StadiumId "S" with AmbientId "A" gives "StadiumAmbient_S_A".
		return "StadiumAmbient_" + StadiumId + "_" + AmbientId;
	}

    public string StadiumAmbientPrefabPath { get { return "Stadiums/StadiumAmbient"; } }

	public override BaseResourceParams Clone ()
	{
		return new StadiumAmbientParams (resourceType) {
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
}
