using UnityEngine;

namespace Multiplayer
{
	/// <summary>
	/// One entry of the online modes list, set up in the editor: the prefab of the mode's button,
	/// whose UIMultiplayerMode names the mode.
	/// </summary>
	[System.Serializable]
	public class MultiplayerModeConfigurator
	{
		[SerializeField]
		private GameObject modePrefab;

		/// <summary>
		/// A new button for this mode, not yet parented.
		/// </summary>
		public GameObject Create()
		{
			return (GameObject)Object.Instantiate(modePrefab);
		}
	}
}
