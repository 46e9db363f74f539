/*
 * Lazily created singleton with no state or behaviour of its own; Instance builds the single
 * object on first read.
 */
using UnityEngine;
using FootballManagement;

public class GamePreloader 
{
    private GamePreloader()
    { 
    }

    private static GamePreloader instance = null;

    public static GamePreloader Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GamePreloader();
            }
            return instance;
        }
    }
}
