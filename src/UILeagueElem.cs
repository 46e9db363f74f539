/*
 * One league button that stores an id, a competition type and a level; a press sends the id to the
 * stored callback.
 */
using UnityEngine;
using FootballManagement;

public class UILeagueElem : MonoBehaviour
{
    [SerializeField]
    private string id;

    [SerializeField]
    System.Action<string> onPressCallback;

    [SerializeField]
    private CompetitionType competitionType;

    [SerializeField]
    int leagueLevel;

    public int LeagueLevel{ get { return leagueLevel; } }

    public CompetitionType CompetitionType{ get { return competitionType; } }

    public System.Action<string> OnPressCallback
    {
        set
        {
            onPressCallback = value;
        }
    }

    public string ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public void SetInfo( System.Action<string> iOnPressCallback )
    {
        onPressCallback = iOnPressCallback;
    }
    
    /// <summary>
    /// Sets only the callback; the id kept is the one from the ID property or the inspector.
    /// </summary>
    public void SetInfo(string id, System.Action<string> iOnPressCallback )
    {
        onPressCallback = iOnPressCallback;
    }

    /// <summary>
    /// There is no null check, so a callback must be set through SetInfo or OnPressCallback before
    /// the button can be pressed.
    /// </summary>
    public void onElemPressed()
    {
        onPressCallback( id );
    }
}
