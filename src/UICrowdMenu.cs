/*
 * Maps a crowd level from 1 to 3 to a crowd sprite; any other level leaves the current sprite
 * unchanged.
 */
using UnityEngine;

public class UICrowdMenu : MonoBehaviour
{
	#region prefabs to change
	[SerializeField] private UISprite sprite;
	#endregion
	
	public void SetCrowdLevel(int iCrowdLevel)
	{
		switch(iCrowdLevel)
		{
			case 3:
				sprite.spriteName="people3";
				break;
			case 2:
				sprite.spriteName="people2";
				break;
			case 1:
				sprite.spriteName="people";
				break;
		}
	}
}
