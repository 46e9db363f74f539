/*
 * Puts a shirt texture and a randomly chosen shield onto the team and opponent shield materials,
 * and clears both materials when the object is destroyed. The component disables itself in Awake;
 * its public methods and OnDestroy still run while it is disabled.
 */
using UnityEngine;

public class TeamShieldController : MonoBehaviour {

    [SerializeField]
    private Material teamShieldMaterial;
    [SerializeField]
    private Material opponentShieldMaterial;
    [SerializeField]
    private Texture2D[] shields;
		
	// Use this for initialization
	void Awake () {
        this.enabled = false;
    }

    #region Public Methods
    public void SetTeamShield(Texture shirtTexture)
    {
        // The length check avoids indexing an empty array; Random.Range with int arguments
        // excludes its upper bound, so the index stays within 0 to Length - 1.
        if (teamShieldMaterial != null && shirtTexture != null && shields.Length > 0)
        {
            teamShieldMaterial.SetTexture("_MainTex", shirtTexture);
            teamShieldMaterial.SetTexture("_Detail", shields[Random.Range(0, shields.Length)]);
        }
    }

    public void SetOpponentShield(Texture shirtTexture)
    {
        if (opponentShieldMaterial != null && shirtTexture != null && shields.Length > 0)
        {
            opponentShieldMaterial.SetTexture("_MainTex", shirtTexture);
            opponentShieldMaterial.SetTexture("_Detail", shields[Random.Range(0, shields.Length)]);
        }
    }
    #endregion



    void OnDestroy()
    {
        if (teamShieldMaterial != null)
        {
            teamShieldMaterial.SetTexture("_MainTex", null);
            teamShieldMaterial.SetTexture("_Detail", null);
        }

        if (opponentShieldMaterial != null)
        {
            opponentShieldMaterial.SetTexture("_MainTex", null);
            opponentShieldMaterial.SetTexture("_Detail", null);
        }
    }
}
