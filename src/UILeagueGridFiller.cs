/*
 * Maps league ids onto five fixed league buttons and shares one press callback among them. Awake
 * sorts the buttons by GameObject name, so slot indices follow name order. SetLeagues looks up
 * each id's competition and puts a street league in slot 4 and levels 1, 2 and 3 in slots 0, 1 and
 * 2.
 */
using System;
using UnityEngine;

public class UILeagueGridFiller : UIGridFiller
{
    [SerializeField]
    UILeagueElem[] gridElem;

    System.Action<string> onPressCallback;

    public System.Action<string> OnPressCallback
    {
        set 
        {
            onPressCallback = value;
            for( int i = 0; i < gridElem.Length; i++ )
            {
                gridElem[i].SetInfo( onPressCallback );
            }
        }
    }

    void Awake()
    {
        enabled = false;
        // Sorting in Awake fixes which button is which slot before SetLeagues runs; renaming the
        // objects changes which button gets which league.
        Array.Sort(gridElem, delegate(UILeagueElem x, UILeagueElem y) { return x.name.CompareTo(y.name); });
    }

    public void SetLeagues(string[] iLeagues)
    {
        for( int i = 0; i < iLeagues.Length; i++ )
        {
           FootballManagement.ManagementDataManager mgr = FootballManagement.ManagementDataManager.GetInstance();
           // The competition is looked up by the id string's GetHashCode. Levels other than 1 to 3
           // fill no slot, and a later id for the same slot overwrites an earlier one.
           FootballManagement.CompetitionData leagueData = mgr.GetCompetitionByIdLatestVersion(iLeagues[i].GetHashCode());
           if (leagueData.Type == FootballManagement.CompetitionType.StreetLeague)
           {
               gridElem[4].ID = iLeagues[i];
           }
           else
           {
               switch (leagueData.Level)
               {
                   case 1:
                       gridElem[0].ID = iLeagues[i];
                       break;
                   case 2:
                       gridElem[1].ID = iLeagues[i];
                       break;
                   case 3:
                       gridElem[2].ID = iLeagues[i];
                       break;
                   default:
                       break;
               }
           }
        }
    }
}
