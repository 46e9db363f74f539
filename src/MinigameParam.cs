using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Minigame parameter.
/// </summary>
public class MinigameParam : BaseCommandParam
{
    /// <summary>
    /// Each of these lists holds one entry per ball launch.
    /// </summary>
    public List<Vector3> positions;
    public List<Vector3> forces;
    public List<Vector2> spin;

		/// <summary> 
		/// Creates the new instance.
		/// </summary>
        public static MinigameParam Create()
        {
            return ScriptableObject.CreateInstance<MinigameParam>();
        }
}
