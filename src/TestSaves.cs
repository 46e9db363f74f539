using UnityEngine;
using FootballManagement;

/// <summary>
/// Tests Saves.
/// </summary>
public class TestSaves : MonoBehaviour 
{
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () 
	{					
		// Only creates the manager instance.
		ManagementDataManager.GetInstance();
	}	
}
