/*
 * Animates crowd sprites by stepping each crowd material's texture offset on a timer. Each
 * CrowdParam owns a material and several AnimationParam sets. currentParamIndex picks which set
 * Update advances, and SetAnimParam changes it for one crowd or for all crowds.
 */
using UnityEngine;

public class CrowdAnimatorController : MonoBehaviour {

	[System.Serializable]
	public class CrowdParam {
		public string id;
		public Material uvMaterial;
		public AnimationParam[] animParams;
		/// <summary>
		/// Not serialized, so it always starts at the value Start sets, which is 0 (the first
		/// animation set).
		/// </summary>
		[System.NonSerialized] public int currentParamIndex;
	}

	[System.Serializable]
	public class AnimationParam {
		public float verticalDeltaOffset;
		public float timeToSwitch;
		public Vector2 startingOffset;
		public Vector2 currentOffset;
		public float currentTime;
	}

	[SerializeField] private CrowdParam[] crowdParams;
	[System.NonSerialized] private AnimationParam animParam;
	[System.NonSerialized] private CrowdParam crowdParam;

	// Use this for initialization
	void Start () {
		
		for(int i = 0; i < crowdParams.Length; ++i)
		{
			crowdParams[i].currentParamIndex = 0;

			for(int j = 0; j < crowdParams[i].animParams.Length; ++j)
				crowdParams[i].animParams[j].currentOffset = Vector2.zero;
		}
	}

	public int GetCrowdIndexById(string crowdParamId)
	{
		for(int i = 0; i < crowdParams.Length; ++i)
		{
			if(crowdParams[i].id == crowdParamId)
				return i;
		}

		return -1;
	}

	public void SetAnimParam(int animParamIndex)
	{
		for(int i = 0; i < crowdParams.Length; ++i)
			SetAnimParam(i, animParamIndex);
	}

	public void SetAnimParam(int crowdIndex, int animParamIndex)
	{
		// An index at or past the set count is ignored and the current set is kept. A bad
		// crowdIndex, including -1, throws instead.
		if(animParamIndex < crowdParams[crowdIndex].animParams.Length)
		{
			crowdParams[crowdIndex].currentParamIndex = animParamIndex;
		}
	}

	void Update () 
	{

		for(int i = 0; i < crowdParams.Length; ++i)
		{
			crowdParam = crowdParams[i];

			animParam = crowdParams[i].animParams[crowdParams[i].currentParamIndex];
			animParam.currentTime += Time.smoothDeltaTime;

			if(animParam.currentTime >= animParam.timeToSwitch)
			{
				// x wraps to 0 once it has reached 1 and then steps by verticalDeltaOffset. With a
				// step of 0.25 it runs 0.25, 0.5, 0.75, 1.0, then 0.25 again.
				animParam.currentOffset.x = animParam.currentOffset.x >= 1f ? 0f : animParam.currentOffset.x;
				animParam.currentOffset.x += animParam.verticalDeltaOffset; 
				crowdParam.uvMaterial.mainTextureOffset = animParam.currentOffset + animParam.startingOffset;
				// The timer restarts at 0, so any time beyond timeToSwitch is dropped rather than
				// carried over.
				animParam.currentTime = 0;
			}
		}
	}

	void OnDestroy()
	{
		crowdParam = null;
		animParam = null;
	}
}
