/*
 * Sets the main texture on two shared bench shirt materials, one for each side, and clears both
 * textures when the component is destroyed.
 */
using UnityEngine;

public class BenchPlayersController : MonoBehaviour {

	//PRIVATE - MEMBERS
	[SerializeField] private Material teamShirtMaterial;
	[SerializeField] private Material opponentShirtMaterial;

	/// <summary>
	/// Disabled at once because it needs no per-frame work; the public setters still work while it
	/// is disabled.
	/// </summary>
	void Awake(){ enabled = false; }

	public void SetTeamBenchShirt(Texture shirtTexture)
	{
		if(teamShirtMaterial != null && shirtTexture != null)
			teamShirtMaterial.SetTexture("_MainTex", shirtTexture);
	}

	public void SetOpponentBenchShirt(Texture shirtTexture)
	{
		if(opponentShirtMaterial != null && shirtTexture != null)
			opponentShirtMaterial.SetTexture("_MainTex", shirtTexture);
	}

	void OnDestroy()
	{
		if(teamShirtMaterial != null)
			teamShirtMaterial.SetTexture("_MainTex", null);
		if(opponentShirtMaterial != null)
			opponentShirtMaterial.SetTexture("_MainTex", null);
	}
}
