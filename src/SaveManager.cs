using UnityEngine;
using System;
using System.Collections.Generic;
using FootballManagement;
using System.IO;

/// <summary>
/// This class handles the save method
/// </summary>
public static class SaveManager
{
    /// <summary>
    /// delegate for the save
    /// </summary>
    /// <param name="itemToSave"> item to be saved </param>
    /// <param name="index"> String value related to the ItemToSave </param>
    public delegate void delegateSave(ref Dictionary<string, System.Object> itemToSave, int index);

    /// <summary>
    /// delegate for the recovery
    /// </summary>
    public delegate void delegateLoad();

    private const string tempSavePath = "";
    private const string backupSavePath = "backupSave";
    /// <summary>
    /// Unused by the shown methods.
    /// </summary>
    private const char XORValue = '&';

    
	/// <summary>
	/// Each hash list runs in parallel with its object list: index i of saverHashInstanceList
	/// belongs to saverList[i].
	/// </summary>
	static List<int> saverHashInstanceList  = new List<int>();
	static List<int> loaderHashInstanceList = new List<int>();
	static List<SmLoader> loaderList = new List<SmLoader>();
	static List<SmSaver> saverList = new List<SmSaver>();
    static int activeSlot;

    // Delayed Saver
    static DelayedSaver delayedSaver;

    // Object capable of performing copy operations of files under Android and iOS
    static FilesCopier backupper = null;

	
	/// <summary>
	/// Initialization of the class
	/// </summary>
	static SaveManager()
	{		
        // Create an object that Unity won't destroy and that will interrupt the application close to save the data
        GameObject go = new GameObject("DelayedSaver");
        delayedSaver = go.AddComponent<DelayedSaver>();
        go.AddComponent<AppQuitSaver>();
        // DoSave is the single save routine; SaveAll and SaveAllImmediate only decide when it
        // runs.
        delayedSaver.Init(DoSave);


        backupper = go.AddComponent<FilesCopier>();

        // Keeps the saver and copier alive across scene loads for the lifetime of the static
        // class.
        GameObject.DontDestroyOnLoad(go);
		
		int saveSlot = GetSaveSlot();
				
		// Read once when the class is set up; a later SetSaveSlot does not change ActiveSlot.
		activeSlot = saveSlot;		
	}


    #region Properties
    public static int ActiveSlot
    {
        get
        {
            return activeSlot;
        }
    }

    public static FilesCopier Backupper
    {
        get
        {
            return backupper;
        }
    }
    #endregion //Properties



    /// <summary>
    /// It adds a object/instance capable of saving and loading the data
    /// </summary>
	public static void Add(int hashInstance, LoaderAndSaver loaderAndSaver)
	{
		int saverIndex = saverHashInstanceList.FindIndex( delegate(int instance) {return instance == hashInstance;} );
		int loaderIndex = loaderHashInstanceList.FindIndex( delegate(int instance) {return instance == hashInstance;} );
		
		// Registering the same hash again replaces the object but keeps its position, so the load
		// and save order is the order of first registration.
		if ( loaderIndex == -1 )
		{
			loaderHashInstanceList.Add ( hashInstance );	
			loaderList.Add ( loaderAndSaver );	
		}
		else
		{
			loaderList[loaderIndex] = loaderAndSaver;
		}
		
		if ( saverIndex == -1 )
		{
			saverHashInstanceList.Add ( hashInstance );	
			saverList.Add ( loaderAndSaver );	
		}
		else
		{
			saverList[saverIndex] = loaderAndSaver;
		}
	}

    /// <summary>
    /// It adds a object/instance loaded only from the Storage
    /// </summary>
	public static void Add(int hashInstance, SmLoader loader)
	{
		int index = loaderHashInstanceList.FindIndex( delegate(int instance) {return instance == hashInstance;} );
		
		if ( index == -1 )
		{
			loaderHashInstanceList.Add ( hashInstance );	
			loaderList.Add ( loader );	
		}
		else
		{
			loaderList[index] = loader;
		}		
	}

    /// <summary>
    /// It adds a object/instance saved only on the Storage
    /// </summary>
	public static void Add(int hashInstance, SmSaver saver)
	{
		int index = saverHashInstanceList.FindIndex( delegate(int instance) {return instance == hashInstance;} );
		
		if ( index == -1 )
		{
			saverHashInstanceList.Add ( hashInstance );	
			saverList.Add ( saver );	
		}
		else
		{
			saverList[index] = saver;
		}		
	}

    /// <summary>
    /// Only reports whether the hash is registered as a saver; no state is changed.
    /// </summary>
    public static bool SetChanged(int hashInstance)
    {
        int index = saverHashInstanceList.FindIndex(delegate(int instance) { return instance == hashInstance; });

        if (index == -1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// It Loads all the existing items
    /// </summary>
	public static void LoadAll()
	{
        for ( int i=0; i< loaderList.Count; i++)
		{
			loaderList[i].DoLoad();
		}		
	}

	/// <summary>
	/// Load the data specified.
	/// </summary>
	/// <param name="hashInstance">Hash instance.</param>
	public static bool Load(int hashInstance)
	{
		int index = loaderHashInstanceList.FindIndex( delegate(int instance) {return instance == hashInstance;} );
		
		if ( index == -1 )
		{
			return false;
		}
		
		if ( loaderList[index] != null)
		{
			loaderList[index].DoLoad();
		}
		
		return true;
	}
	
    /// <summary>
    /// It Saves all the existing items
    /// </summary>
	public static void SaveAll()
	{
        delayedSaver.Save();
	}

	public static void SaveAllImmediate()
	{
        DelayedSaver.SaveMode previousMode = delayedSaver.Mode;
        DelayedSaver.SetModeResult result = delayedSaver.SetMode(DelayedSaver.SaveMode.Immediate);
        
        // If switching to Immediate already saved, calling Save again would save twice.
        if( result != DelayedSaver.SetModeResult.TriggeredSave)
        {
            delayedSaver.Save();
        }

        // The earlier mode is restored even if the caller was already in Immediate mode.
        delayedSaver.SetMode(previousMode);
	}

	/// <summary>
	/// Gets the save slot.
	/// </summary>
	/// <returns>The save slot.</returns>
	public static int GetSaveSlot()
	{
		if  ( PlayerPrefs.HasKey ( "SaveSlot" ) )
		{
			return PlayerPrefs.GetInt( "SaveSlot" );
		}
		else
		{
			// Slot 1 is used when no slot was ever stored.
			return 1;
		}
	}
	
	/// <summary>
	/// Sets the save slot.
	/// </summary>
	/// <param name="saveGameNum">Save game number.</param>
	public static void SetSaveSlot(int saveGameNum)
	{
		// Not flushed here; the value reaches disk at the next PlayerPrefs.Save.
		PlayerPrefs.SetInt( "SaveSlot", saveGameNum );
	}
	
	public static string CurrentSaveSubSlotPath()
	{		
		return "Conf" + System.IO.Path.AltDirectorySeparatorChar + "Management";
	}

    #region BACKUP
    
    /// <summary>
    /// Makes the copy of the saved data
    /// </summary>
    public static void AsynchBackup()
    {
        // Asynch supported in each one of the platforms
        string srcDataFolder = CurrentSaveSubSlotPath();
        LoadingSavingCheck.GetInstance().AsynchBackupSavedData(srcDataFolder, backupper, OnFinishedBackup, true);
    }
    

    static void OnFinishedBackupSave()
    {
        // Unlock the screen in case the backup is overwritten
        SaveAllImmediate();
		Loading.Unlock();
    }

	static void OnFinishedBackup()
	{
		Loading.Unlock();
	}

    #endregion

    /// <summary>
    /// Saves all the registered items
    /// </summary>
    public static void DoSave()
    {
        // An older backup is stopped first, so the copy cannot read files that are being
        // rewritten.
        LoadingSavingCheck.GetInstance().StopAsynchBackupIfRunning();
        FootballManagement.Scheduling.CleanCompetitionsInstances();

        LoadingSavingCheck.GetInstance().SetStartSaving( );
        _DoSave(string.Empty);
        MoveFromTempSaveToSave();
        // Always reports success, so purchases always move on to eWAITING_BACKUP after this call.
        LoadingSavingCheck.GetInstance().SetEndSaving(LoadingSavingCheck.OperationResult.eCOMPLETED_WITH_NO_ERROR);
    }

    static void MoveFromTempSaveToSave()
    {
    }
	
    /// <summary>
    /// Save actual game
    /// </summary>
	static void _DoSave(string path)
	{
		for ( int i = 0; i < saverHashInstanceList.Count; i++)
		{
            // The index runs over the hash list, so both lists must stay the same length.
            saverList[i].DoSave(path);
		}
    }

    /// <summary>
    /// It saves the data specified.
    /// </summary>
    /// <param name="hashInstance">Hash instance.</param>
	public static bool Save(int hashInstance, string basePath)
	{
		int index = saverHashInstanceList.FindIndex( delegate(int instance) {return instance == hashInstance;} );
		
		if ( index == -1 )
		{
			return false;
		}
		
		if ( saverList[index] != null)
		{
			saverList[index].DoSave(basePath);
		}

		return true;
	}
}
