/*
 * Shows or hides the replay button's sprite. It is hidden at Start, shown by HandleOnHasReplay and
 * hidden again by HandleOnHasNoReplay; the other handlers and hooks have empty bodies.
 */
using UnityEngine;

public class ReplayButton : MonoBehaviour
{
	[SerializeField]
	private UISprite buttonSprite;

	private void Start()
	{
		this.buttonSprite.enabled = false;
    }

    private void HandleOnUploadStarted(int videoId)
	{
	}

    private void HandleOnUploadCompleted(int videoId)
    {
    }
    
	private void HandleOnHasReplay()
	{
		this.buttonSprite.enabled = true;
	}

	private void HandleOnHasNoReplay()
	{
		this.buttonSprite.enabled = false;
    }

	public void PressedReplay()
	{
    }

    public void OnDestroy()
    {
    }

    private void OnGUI()
    {
    }
}
