/*
 * Keeps an ordered list of indicator dots and highlights at most one: Highlight first resets every
 * dot, then highlights the one at the index if it is in range. Init must run before AddSelectorDot
 * or Highlight, since it creates the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectorDotManager : MonoBehaviour 
{

    List<UISelectorDot> selectors; 

	void Awake () 
    {
        enabled = false;
	}

    public void Init()
    {
        selectors = new List<UISelectorDot>();
    }

    public void AddSelectorDot(UISelectorDot selector)
    {
        selectors.Add(selector);
    }

    /// <summary>
    /// An out-of-range index such as -1 leaves all dots reset; e.g. with 3 dots, Highlight(5)
    /// highlights none.
    /// </summary>
    public void Highlight(int index)
    {
        Hide();
        if (index >= 0 && index < selectors.Count)
        {
            selectors[index].HighLight();
        }
    }

    void Hide()
    {
        for (int i = 0; i < selectors.Count; i++)
        {
            selectors[i].Hide();
        }
    }

    void OnDestroy()
    {
        selectors.Clear();
        selectors = null;
    }

   
}
