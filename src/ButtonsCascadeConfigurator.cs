/*
 * Caches one UIButtonConfigurator per serialized button object during Awake, then pushes sprite
 * names, label texts and active states to all of them by array index. The component switches
 * itself off in Start because nothing here needs per-frame updates.
 */
using UnityEngine;

public class ButtonsCascadeConfigurator : MonoBehaviour 
{
	public UIButtonConfigurator[] configurators { get; protected set;}
    
	[SerializeField]
	protected GameObject[] buttons;

	
	protected void Awake() 
	{
		configurators = new UIButtonConfigurator[buttons.Length];

		for(int i = 0; i < buttons.Length; i++)
		{
			// Each button needs a UIButtonConfigurator on itself or on a child, because every
			// setter below calls each entry of configurators.
			configurators[i] = buttons[i].GetComponentInChildren<UIButtonConfigurator>();
		}
	}
	
	protected void Start () 
	{
		base.enabled = false;
	}	
	
	protected void OnDestroy()
	{
		for(int i = 0; i < buttons.Length; i++)
		{
			configurators[i] = null;
			buttons[i] = null;
		}
	}

	/// <summary>
	/// The arrays are matched by position: element i goes to button i, so the array needs at least
	/// as many entries as there are buttons.
	/// </summary>
	public void setSpritesName(string[] nSpritesName)
	{
		for(int i = 0; i < configurators.Length; i++)
		{
			configurators[i].setSprite(nSpritesName[i]);
		}
	}

	public void setLabelsText(string[] nText)
	{
		for(int i = 0; i < configurators.Length; i++)
		{
			configurators[i].setLabel(nText[i]);
		}
	}

	public GameObject[] getButtons()
	{
		return this.buttons;
	}

	public void SetActiveStateToAll(bool nState)
	{
		for(int i = 0; i < configurators.Length; i++)
		{
			configurators[i].setActiveState(nState);
		}
	}
}
