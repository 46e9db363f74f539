/*
 * Spawns one selector button per configured MatchEventInfo except the multiplayer type, places it
 * under parentGO at the entry's position, and forwards group actions such as animations, info
 * refresh, reset and deactivation to every spawned button. Init must run before the other methods,
 * which iterate the list it creates. Pressing a button stores its command and hides every button.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMatchSelectorEventManager : MonoBehaviour
{
    [SerializeField] MatchEventInfo[] matchEventInfo;
    [SerializeField] Transform parentGO;
    List<UIMatchSelectorEvent> events;
    GameCommand eventCmd;

    void Awake()
    {
        enabled = false;
    }

    public void Init()
    {
		// Because multiplayer entries are skipped, indexes in events can differ from those in
		// matchEventInfo: with [Normal, Multiplayer, Training], events[1] is the Training button.
		events = new List<UIMatchSelectorEvent>(matchEventInfo.Length);
		for (int i = 0; i < matchEventInfo.Length; i++)
        {
            if (matchEventInfo[i].type == MatchEventInfo.MatchInfoType.Multiplayer)
            {
                continue;
            }
            GameObject instance = (GameObject) Object.Instantiate(matchEventInfo[i].matchSelectorEventPrefab);
            UIMatchSelectorEvent matchSelectorEvent = instance.GetComponent<UIMatchSelectorEvent>();
            matchSelectorEvent.SetInfo(matchEventInfo[i]);
            // Position and unit scale are applied after parenting, so they are relative to
            // parentGO.
            instance.transform.parent = parentGO;
            instance.transform.localPosition = matchEventInfo[i].position;
            instance.transform.localScale = Vector3.one;

            events.Add(matchSelectorEvent);

			matchSelectorEvent.onEventPressed = OnEventPressed;
        }
    }

	/// <summary>
	/// Affects only buttons already created, so call it after Init.
	/// </summary>
	public void SetEventsOnPressedCallback(UIMatchSelectorEvent.OnPressedCallback onpressedFn)
	{
		for (int i = 0; i < events.Count; i++) 
		{
			events[i].onPressed = onpressedFn;
		}
	}

    /// <summary>
    /// Every button is hidden, including the pressed one.
    /// </summary>
    public void OnEventPressed(UIMatchSelectorEvent matchEvent)
    {
        eventCmd = matchEvent.GetCommand();
        for (int i = 0; i < events.Count; i++)
        {
            events[i].Hide();
        }
    }

    /// <summary>
    /// Returns the command of the latest pressed button, or the field's default before any press.
    /// </summary>
    public GameCommand GetCommand()
    {
        return eventCmd;
    }

    /// <summary>
    /// Selects the requested button if visible, otherwise the first visible one; if none is visible
    /// nothing is selected. An index outside events throws.
    /// </summary>
    public void SelectEvent(int ievent)
    {
        if (events[ievent].GetIsVisible())
        {
            events[ievent].SelectEvent();
        }
        else
        {
            for (int i = 0; i < events.Count; i++)
            {
                if (events[i].GetIsVisible())
                {
                    events[i].SelectEvent();
                    break;
                }
            }
        }
    }

    public void PlayAllAnimationExit()
    {
        for (int i = 0; i < events.Count; i++)
        {
            events[i].PlayAnimExit();
        }                
    }

    public void PlayAllAnimationEnter()
    {
        for (int i = 0; i < events.Count; i++)
        {
            events[i].PlayAnimEnter();
        }
    }

    public void UpdateInfo()
    {
        for (int i = 0; i < events.Count; i++)
        {
            events[i].UpdateInfo();
        }   
    }

    public void OnDeactivate()
    {
        for (int i = 0; i < events.Count; i++)
        {
            events[i].OnDeactivate();
        } 
    }

    public void Reset()
    {
        for (int i = 0; i < events.Count; i++)
        {
            events[i].Reset();
        } 
    }

    void OnDestroy()
    {
        events.Clear();
        events = null;
    }
}
