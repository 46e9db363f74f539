using UnityEngine;

namespace UIMenu
{
	/// <summary>
	/// Loading screen on the "UILoading" object: a full-screen texture from Resources/Textures and
	/// the menu contents shown over it.
	/// </summary>
	public class UILoading : MonoBehaviour
	{
		private const string TexturesPath = "Textures/";

		[SerializeField]
		private UITexture loadingTexture;

		private System.Action onLoadingVisible;

		/// <summary>
		/// Kept for the current load only; TipsBehaviour runs it once the screen is up.
		/// </summary>
		public void SetUILoadingVisibileAction(System.Action action)
		{
			onLoadingVisible = action;
		}

		/// <summary>
		/// A null or empty name hides the texture and ends the load's visible action.
		/// </summary>
		public void SetLoadingTexture(string textureName)
		{
			if (string.IsNullOrEmpty(textureName))
			{
				loadingTexture.mainTexture = null;
				loadingTexture.enabled = false;
				onLoadingVisible = null;
				return;
			}

			loadingTexture.mainTexture = Resources.Load<Texture>(TexturesPath + textureName);
			loadingTexture.enabled = true;
		}

		public void SetMenuContentsToShow(int[] menuContents)
		{
			if (menuContents != null && menuContents.Length > 0)
				UIController.Menu.ShowContents(menuContents);
		}
	}
}
