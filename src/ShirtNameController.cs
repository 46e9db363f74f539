/*
 * Bakes a name-and-number texture and applies it to every config of the local player, raising
 * OnShirtNameChanged once it is applied. Each SetShirtName call takes one Loading lock, which the
 * completion handler releases, whether the texture was cached or freshly created.
 */
using UnityEngine;

public class ShirtNameController 
{
	public event System.Action OnShirtNameChanged;
	
	private PlayerManager.PlayerCachedData player;

	/// <summary>
	/// Only the player group is kept; the other groups are accepted but unused.
	/// </summary>
	public ShirtNameController(PlayerManager.PlayerCachedData player, PlayerManager.PlayerCachedData teammates, PlayerManager.PlayerCachedData opponents, PlayerManager.PlayerCachedData teamGoalkeeper, PlayerManager.PlayerCachedData opponentGoalkeeper)
	{
		this.player = player;
	}
	
	public void SetShirtName(string name, int number)
	{
		SetShirtName(name, number.ToString());
	}

	public void SetShirtName(string name, string number)
	{
		// Default style: white font, black outline and a fully transparent background.
		SetShirtName(name, number, Color.white, Color.black, new Color(0, 0, 0, 0));
	}

	public void SetShirtName(string name, string number, Color fontColor, Color outlineColor, Color backgroundColor)
	{
		NumberTextureLoaderParam param = new NumberTextureLoaderParam();
		// The name is upper-cased before it becomes part of the params, so names that differ only
		// in case produce the same texture.
		param.name = name.ToUpper();
		param.number = number;
		param.fontColor = fontColor;
		param.outlineColor = outlineColor;
		param.backgroundColor = backgroundColor;
		
		// The lock is taken before either branch because OnShirtNameLoadComplete always unlocks,
		// including when it runs synchronously for a cached texture.
		Loading.Lock();
		
		if(!FootballResourceManager.Instance.Contains(param))
		{
			FootballResourceManager.Instance.Create(param, OnShirtNameLoadComplete);
		}
		else
		{
			OnShirtNameLoadComplete(param);
		}
	}
	
	private void OnShirtNameLoadComplete(BaseResourceParams baseParams)
	{
		NumberTextureLoader.NumberTextureSet nameTex = (NumberTextureLoader.NumberTextureSet)FootballResourceManager.Instance.GetLatest(baseParams);
		for (int i=0; i<player.configs.Length; i++)
		{
			player.configs[i].SetNumber(nameTex.mainTex);
		}
		
		if (OnShirtNameChanged != null)
		{
			OnShirtNameChanged();
		}
		
		Loading.Unlock();
	}
}
