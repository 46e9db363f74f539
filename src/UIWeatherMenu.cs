/*
 * Sets the weather sprite for a stadium ambience of DAY, NIGHT or RAINY; any other value leaves
 * the sprite unchanged.
 */
using UnityEngine;
using FootballManagement;
using GameLogic;

public class UIWeatherMenu : MonoBehaviour
{
	#region prefabs to change
	[SerializeField] private UISprite sprite;
	#endregion
	
	public void SetStadiumAmbience(string iAmbient)
	{
		switch(iAmbient)
		{
			case "DAY":
				sprite.spriteName="sunny-weather";
				break;
			case "NIGHT":
				sprite.spriteName="night_weather";
				break;
			case "RAINY":
				sprite.spriteName="cloudy_weather";
				break;
		}
	}
}
