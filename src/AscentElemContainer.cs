using System;
using UnityEngine;
using System.Diagnostics;


/// <summary>
/// Container che contiene lo stato delle varie map
/// </summary>
public class AscentElemContainer : ScriptableObject
{
    /// <summary>
    /// const utile a chiave di salvataggio del valore di ultima map sbloccata
    /// </summary>
    private const string LastAscentLevel = "LastAscentLevel";
    /// <summary>
    /// Valore di defuaìult se non ho raggiunto nemmeno la prima map
    /// </summary>
    private const int defaultID = 0;

    [SerializeField]
    /// <summary>
    /// Lista di tutte le ascent che appaiono nella scena dell'achievement
    /// </summary>
    private AscentElem[] ascentList;

    [SerializeField]
    /// <summary>
    /// Ascent di inizio, quella che viene sempre raggiunta
    /// </summary>
    private AscentElem zero;

    [SerializeField]
    /// <summary>
    /// Ascent della fine quella che permette di arrivare all'hero state
    /// </summary>
    private AscentElem hero;

    bool initialized;
    public AscentElem Zero
    {
        get
        {
            return this.zero;
        }
    }
    public AscentElem Hero
    {
        get { return this.hero; }
    }
    public AscentElem[] AscentList
    {
        get { return this.ascentList; }
    }
    /// <summary>
    /// Sorts by unlock value once, so the last reached element in the loop is the highest one.
    /// </summary>
    public void Init()
    {
        if (!initialized)
        {
            Array.Sort(AscentList, (elem1, elem2) =>
            {
                return elem1.ValueForUnlock.CompareTo(elem2.ValueForUnlock);
            });
            initialized = true;
        }
    }


    [Conditional("TEST_ASCENT")]
    public void SetValue()
    {
    }
    /// <summary>
    /// Aggiornamento effettivo del valore di unlocked delle MAP
    /// </summary>
    public bool UpdateElemUnlocked()
    {
        bool isAscended = false;
        // creazione  del map value
        float mapValue = AchievementsUtils.GetTotalAchievementsPoints() / (float)AchievementsUtils.TotalPoint();
        
        // Defaults to Zero's ID even when Zero itself is not reached.
        int lastAscentLevel = Zero.ID;
        // intestitura dello Zero, che sarà sempre raggiunto
        Zero.Reached = Zero.ValueForUnlock <= mapValue;

        if (Zero.Reached)
        {
            lastAscentLevel = Zero.ID;
        }
        // iterazione di tutti gli ascent per l'implementazione delle mappe
        for (int i = 0; i < AscentList.Length; i++)
        {
            AscentList[i].Reached = AscentList[i].ValueForUnlock <= mapValue;
            if (AscentList[i].Reached)
            {
                lastAscentLevel = AscentList[i].ID;
            }
        }
        // intestitura dell'hero, di cui ci servirà il riferimento per il cambiamento della variante grafica
        Hero.Reached = Hero.ValueForUnlock <= mapValue;
        if (Hero.Reached)
        {
            lastAscentLevel = Hero.ID;
        }
        // Compares with the value saved in PlayerPrefs, so a drop in level also counts as a change
        // and is saved.
        isAscended = GetLastAscentLevel != lastAscentLevel;
        
        if (isAscended)
        {
            SaveLastAscentElem(lastAscentLevel);
        }
        return isAscended;
    }
    /// <summary>
    /// Metodo che permetta di salvare l'ultimo valore di ascent raggiunto
    /// </summary>
    /// <param name="iID"></param>
    public void SaveLastAscentElem(int iID)
    {
        // Save writes to disk at once instead of waiting for the application to quit.
        PlayerPrefs.SetInt(AscentElemContainer.LastAscentLevel, iID);
        PlayerPrefs.Save();
    }
    public int GetLastAscentLevel
    {
        get
        {
            // Returns 0 when nothing has been saved yet.
            return PlayerPrefs.GetInt(AscentElemContainer.LastAscentLevel, AscentElemContainer.defaultID);
        }
    }
}
