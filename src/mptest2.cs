/*
 * Awake starts with user1 active and user2 inactive, and each press of the bottom-left button
 * flips both, so one test user is active at a time; the button shows the name of the inactive
 * user.
 */
using UnityEngine;

public class mptest2 : MonoBehaviour 
{
	public mptest user1;
	public mptest user2;
	
	void Awake()
	{
		user1.gameObject.SetActive(true);
		user2.gameObject.SetActive(false);
	}
	
    void OnGUI()
	{
		if (GUI.Button (new Rect(0,Screen.height-50 ,100, 50), "switch to\n"+(user1.gameObject.activeSelf ? user2.gameObject.name : user1.gameObject.name)))
		{
			user1.gameObject.SetActive(!user1.gameObject.activeSelf);
			user2.gameObject.SetActive(!user2.gameObject.activeSelf);
		}
	}
}
