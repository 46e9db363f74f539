/*
 * Turns a button on or off by toggling its collider, which governs whether it receives input.
 * Optionally it also tints the sprite and label with disabledColor, or restores the colours
 * captured at Awake.
 */
using UnityEngine;

[UnityEngine.RequireComponent(typeof (Collider))]
public class UIButtonActivation : MonoBehaviour
{
	public Color enabledColSprite { get; private set; }

	public Color enabledColLabel { get; private set; }

	[SerializeField]
	private UISprite sprite;

	[SerializeField]
	private UILabel label;

	public Color disabledColor = new Color(0.6f, 0.6f, 0.6f, 0.5f);

	public bool editSpriteAndLabel = true;

	public bool isButtonActive = true;

	private void Awake()
	{
	    // Colours present at Awake are treated as the enabled colours for the rest of the object's
	    // life.
	    if (sprite != null)
		    this.enabledColSprite = this.sprite.color;

        if (label != null)
		    this.enabledColLabel = this.label.color;
		
		// The inspector value isButtonActive decides the starting state.
		if (this.isButtonActive)
			this.ActivateButton();
		else
			this.DeactivateButton();
		
		base.enabled = false;
	}
	
	private void OnDestroy()
	{
		this.sprite = null;
		this.label = null;
	}

	public void ActivateButton()
	{
		isButtonActive = true;
		
		if (editSpriteAndLabel)
		{
			if (sprite != null)
				sprite.color = enabledColSprite;
			
			if (label != null)
				label.color = enabledColLabel;
		}
		
		// Uses the collider that RequireComponent keeps on this object.
		collider.enabled = true;
	}
	
	public void DeactivateButton()
	{
		isButtonActive = false;
		
		if (editSpriteAndLabel)
		{
			if (sprite != null)
				sprite.color = disabledColor;
			
			if (label != null)
				label.color = disabledColor;
		}
		
		collider.enabled = false;
	}
    
    /// <summary>
    /// Example: passing false switches off the collider and leaves the colours unchanged.
    /// Afterwards editSpriteAndLabel is set to true whatever its earlier value was.
    /// </summary>
    public void DeactivateButton(bool nEditSprite)
    {
        editSpriteAndLabel = nEditSprite;
		DeactivateButton();
        editSpriteAndLabel = true;
    }

	/// <summary>
	/// Flips the current state based on isButtonActive.
	/// </summary>
	private void changeActivation()
	{
		if (isButtonActive)
			DeactivateButton();
		else
			ActivateButton();
	}

}
