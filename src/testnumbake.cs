/*
 * Test button that asks SoccerBaker to bake a "shirt_number" texture with the name PLAYER and a
 * random number, then hands the resulting texture to playerConf.SetNumber.
 */
using System;
using UnityEngine;


public class testnumbake : MonoBehaviour 
{
	public PlayerConfiguration playerConf;
	
    void OnGUI()
	{
		if (GUI.Button (new Rect(0,Screen.height*.4f,100,50),"NUMBER"))
		{
			NameBakeParams param = new NameBakeParams("shirt_number");
			param.name = "PLAYER"; 
			// The int overload of Random.Range excludes its maximum, so the number runs from 0 to
			// 98.
			param.number = UnityEngine.Random.Range(0,99).ToString();
			
			SoccerBaker.Instance.Bake(param,OnNumberBaked);
		}
	}
	
	private void OnNumberBaked(BakeParams bakeParams, Texture2D texture)
	{
		playerConf.SetNumber(texture);
	}
}
