using UnityEngine;

/// <summary>
/// Dribbling QTE parameter.
/// </summary>
public class DribblingQTEParam : BaseCommandParam
{
    public string parenttransformCameraID;

		/// <summary>
		/// Creates the new instance for this params.
		/// </summary>
		public static DribblingQTEParam Create()
		{
			return DribblingQTEParam.CreateInstance<DribblingQTEParam>();
		}
}
