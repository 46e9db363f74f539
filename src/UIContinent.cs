using UnityEngine;
using FootballManagement;

/// <summary>
/// Questa classe serve per mostrare il rotellone 
/// e le continent blow
/// </summary>
public class UIContinent : MonoBehaviour {
	
	[SerializeField]
	private FootballConfederation confederation;
	
	/// <summary>
	/// Gets the confederation.
	/// </summary>
	/// <value>
	/// The confederation.
	/// </value>
	public FootballConfederation Confederation { 
		get { return confederation; } 
	}
}
