/*
 * Adds a ButtonRankingIDs per button, kept in an array parallel to configurators, so one
 * competition's button can be set to the opposite active state of all the others.
 */
using UnityEngine;

public class ButtonsRankingCascadeConfigurator : ButtonsCascadeConfigurator
{
	[HideInInspector]
	public ButtonRankingIDs[] buttonRankID { get; private set;}
	
	/// <summary>
	/// Unity calls this Awake instead of the base one, so it rebuilds configurators itself and also
	/// switches the component off.
	/// </summary>
	void Awake()
	{
		configurators = new UIButtonConfigurator[buttons.Length];
		buttonRankID = new ButtonRankingIDs[buttons.Length];
		
		for(int i = 0; i < buttons.Length; i++)
		{
			configurators[i] = buttons[i].GetComponentInChildren<UIButtonConfigurator>();
			buttonRankID[i] = buttons[i].GetComponentInChildren<ButtonRankingIDs>();
		}

		base.enabled = false;
	}

	public void SetActiveStateToAllBut(bool nState, int nCompetitionHash)
	{
		for(int i = 0; i < configurators.Length; i++)
		{
			// Example: with nState true, the button whose competitionHash equals nCompetitionHash
			// gets false and every other button gets true.
			configurators[i].setActiveState(buttonRankID[i].competitionHash != nCompetitionHash ? nState : !nState);
		}
	}
	
	void OnDestroy()
	{		
		for(int i = 0; i < buttonRankID.Length; i++)
		{
			buttonRankID[i] = null;
		}

		this.buttonRankID = null;
        
        // The base cleanup then clears the button and configurator entries.
        base.OnDestroy();
	}
}
