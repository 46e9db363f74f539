/*
 * Grid of country flags. Setting OnPressCallback copies one callback into each flag held at that
 * moment, so it must be set again after SetCountryFlags replaces the array.
 */
using UnityEngine;

public class UICountryGridFiller : UIGridFiller
{

    [SerializeField] UIFlagElems[] elems;

    public System.Action<string> OnPressCallback
    {
        set
        {
            for( int i = 0; i < elems.Length; i++ )
            {
                elems[i].OnFlagPressed= value;
            }
        }
    }

    public void SetCountryFlags( UIFlagElems[] iElems )
    {
        elems = iElems;
        Reposition();
    }
}
