/*
 * Configures a button through serialized references to its sprite, localized label, box collider
 * and activation component. Callers run one Init overload first, which sizes the collider to the
 * sprite, then adjust sprite, label or active state; OnDestroy drops all four references.
 */
using UnityEngine;

public class UIButtonConfigurator : MonoBehaviour 
{
	[SerializeField]
	private UIButtonActivation buttonActivation;

	[SerializeField]
	private UILabelLocalized buttonLabel;
	
	[SerializeField]
	private UISprite buttonImage;

	[SerializeField]
	private BoxCollider buttonCollider;

	void Awake() {}
	
	void OnDestroy() 
	{
		buttonLabel = null;
		buttonImage = null;
		buttonCollider = null;
		buttonActivation = null;
	}

	public void Init(string nSpriteName, string nLabelText = "", bool nEditSprite = true)
	{
		this.buttonImage.spriteName = nSpriteName;
		// The clickable area is sized from the sprite once, here; setSprite does not resize it.
		this.buttonCollider.size = this.buttonImage.localSize;
        setLabel(nLabelText);
		this.buttonActivation.editSpriteAndLabel = nEditSprite;
	}
    
    public void Init(UISprite nSprite, string nLabelText = "", bool nEditSprite = true)
	{
        // The given sprite replaces the serialized one, so later setSprite calls change it.
        this.buttonImage = nSprite;
		this.buttonCollider.size = this.buttonImage.localSize;
        setLabel(nLabelText);
		this.buttonActivation.editSpriteAndLabel = nEditSprite;
	}

	public void setSprite(string nSpriteName, string nAtlasName = "")
	{
		this.buttonImage.spriteName = nSpriteName;

		// An empty atlas name keeps the sprite's current atlas.
		if(!nAtlasName.Equals(string.Empty))
			this.buttonImage.atlas = UIAtlasComponent.Instance.GetAtlas(nAtlasName);
	}

	public void setLabel(string nLabelText)
	{
		// The label is optional; without one, text is ignored.
		if(buttonLabel != null)
			this.buttonLabel.text = nLabelText;
	}

	public void setActivationEditSprite(bool nEditSprite)
	{
		this.buttonActivation.editSpriteAndLabel = nEditSprite;
	}
	
	public void setActiveState(bool nActState)
	{
        if(nActState)
			this.buttonActivation.ActivateButton();
		else
			this.buttonActivation.DeactivateButton();
	}
}
