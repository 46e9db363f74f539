/*
 * Sets and resets heights on the PlayerConfiguration arrays of the cached player groups. The
 * player gets one explicit height, either normalized or converted from centimetres through
 * StaticConf. The team-side setters give each goalkeeper configuration its own random normalized
 * height. The reset calls ask every configuration in the named groups to restore its height.
 */
using UnityEngine;


public class HeightController
{
	public HeightController( PlayerManager.PlayerCachedData player, 
						   PlayerManager.PlayerCachedData teammates, 
						   PlayerManager.PlayerCachedData opponents,
						   PlayerManager.PlayerCachedData teamGoalkeeper,
						   PlayerManager.PlayerCachedData opponentGoalkeeper )
	{
		this.player = player;
		this.teammates = teammates;
		this.opponents = opponents;
		this.teamGoalkeeper = teamGoalkeeper;
		this.opponentGoalkeeper = opponentGoalkeeper;
	}

	public void SetPlayerHeight(int centimeters)
	{
		// Converts centimetres to a normalized scale through StaticConf, then uses the float
		// overload.
		this.SetPlayerHeight(StaticConf.Player.HeightCentimetersToNormalizedScale(centimeters));
	}

	public void SetPlayerHeight( float normalizedHeight )
	{
		SetHeightTo(player.configs, normalizedHeight );
	}
	
	public void SetTeammatesHeight()
	{
		// Only the goalkeeper configurations receive a height here; the other teammates'
		// configurations are not touched.
		SetHeightTo(teamGoalkeeper.configs );
	}
	
	public void SetOpponentsHeight()
	{
		SetHeightTo(opponentGoalkeeper.configs );
	}
	
	void SetHeightTo( PlayerConfiguration[] playerConfigs )
	{
		for( int i = 0; i < playerConfigs.Length; ++i )
		{
			// With float arguments Random.Range includes both ends, so each configuration gets its
			// own value from 0 to 1.
			playerConfigs[i].SetPlayerHeight( Random.Range(0.0f, 1.0f) );
		}
	}
	
	void SetHeightTo( PlayerConfiguration[] playerConfigs, float normalizedHeight )
	{
		for( int i = 0; i < playerConfigs.Length; ++i )
		{
			playerConfigs[i].SetPlayerHeight( normalizedHeight );
		}
	}

	public void ResetPlayerHeight()
	{
		ResetHeightTo( player.configs );
	}
	
	public void ResetTeammatesHeight()
	{
		ResetHeightTo( teammates.configs );
		// The reset covers both field teammates and the goalkeeper, unlike SetTeammatesHeight,
		// which covers only the goalkeeper.
		ResetHeightTo( teamGoalkeeper.configs );
	}
	
	public void ResetOpponentsHeight()
	{
		ResetHeightTo( opponents.configs );
		ResetHeightTo( opponentGoalkeeper.configs );
	}
	
	void ResetHeightTo( PlayerConfiguration[] playerConfigs )
	{
		for( int i = 0; i < playerConfigs.Length; ++i )
		{
			playerConfigs[i].ResetPlayerHeight();
		}
	}
	
	// VARIABLES ------------------------
	
	PlayerManager.PlayerCachedData player;
	PlayerManager.PlayerCachedData teammates;
	PlayerManager.PlayerCachedData opponents;
	PlayerManager.PlayerCachedData teamGoalkeeper;
	PlayerManager.PlayerCachedData opponentGoalkeeper;
}
