/*
 * At Start, chooses a wind category for the player's level and records its index in the static
 * WindSpeed. It then gives shootParam a horizontal ball force drawn from that category's min and
 * max on x and z, with y always zero.
 */
using UnityEngine;
using Utils;
using GameLogic;

public class WindConfigurator : MonoBehaviour {
    private static int windSpeed = 0;
    public static Vector3 minWindSpeed = new Vector3(-2,0,-2);
    public static Vector3 maxWindSpeed = new Vector3(2,0,2);
	public static int WindSpeed {
		get {
			return windSpeed;
		}
	}
	
	private WindParam selectedWindInstance;
	public ShootParam shootParam;
	public WindParam[] windsAvaible;
	public float[] windsWeights;
	
	// Use this for initialization
	void Start () {
		SetupWindParam();
	}

	private void SetupWindParam(){
        windSpeed = 0;
        selectedWindInstance = SelectWind(windsAvaible, windsWeights, ref windSpeed);
		
		float x = Random.Range(selectedWindInstance.minForce.x, selectedWindInstance.maxForce.x);
		float y = 0;
		float z = Random.Range(selectedWindInstance.minForce.z, selectedWindInstance.maxForce.z);
		selectedWindInstance = null;
		
		shootParam.BallExternalForces = Vector3.right*x + Vector3.up*y + Vector3.forward*z;
	}

	private static WindParam SelectWind (WindParam[] windsAvaible, float[] windsPercent, ref int windSpeed) {
		int minCategory = 0;
		int playerLevel = GameInfo.PlayerLevel;
		// minCategory is one past the last entry the player's level unlocks, scanning all entries:
		// levelRequired values of (0,3,5) at level 4 give 2.
		for (int i = 0; i < windsAvaible.Length; i++) {
			if (playerLevel >= windsAvaible[i].levelRequired) {
				minCategory = i+1;
			}
		}

		int wind = Tools.PickRandom(minCategory, windsPercent);
        windSpeed = wind;
		return windsAvaible[wind];
	}
}
