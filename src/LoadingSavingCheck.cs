using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// Status of the loading, saving and backup process and their operations
/// </summary>
public class LoadingSavingCheck
{
    public enum Status
    {
        eUNKNOWN = 0,
        eSTARTED = 1,
        eFINISHED = 2
    }
    /// <summary>
    /// Status of the purchases
    /// </summary>
    public enum PurchaseStatus
    {
        /// <summary>
        /// A purchase enters this state as soon as it is added, and falls back to it again when a
        /// restore starts.
        /// </summary>
        eWAITING_SAVE = 0,      // The purchase has a backup copy but if there are no save the backup is not composed by purchase data
        /// <summary>
        /// A successful save moves a pending purchase here; only a backup that copies at least one
        /// file moves it on to eFINISHED.
        /// </summary>
        eWAITING_BACKUP = 1,    // The purchase hasn't a backup copy, but a save file that has to be put in backup
        /// <summary>
        /// Default when no key is stored; also set after a successful backup or a reset.
        /// </summary>
        eFINISHED               // No problems at all
    }

    /// <summary>
    /// Possible result to a copy operation
    /// </summary>
    public enum OperationResult
    {
        eCOMPLETED_WITH_NO_ERROR = 0,
        eFAIL                                           // Fail
    }

    // Keys for the Player Preferences that store information about loading and saving
    // status
    private const string szMoneyQt = "moneyQt";
    /// <summary>
    /// These key names are read back on the next launch, so renaming one loses the stored status or
    /// quantity.
    /// </summary>
    private const string szGoldQt = "goldQt";
    private const string szMoneyStatus = "moneyStatus";
    private const string szGoldStatus = "goldStatus";
    private const string szloadStatus = "loadStatus";
    private const string szSaveStatus = "saveStatus";
    private const string szBackupStatus = "backupStatus";
    private const string szRestoreStatus = "restoreStatus";

    // Suffix of the folder that contains the data backup
    public const string backupFolderSuffix = "_Backup";

    // Money and gold quantity of the last purchased items
    private int moneyQt;
    private int goldQt;  

    // Status of the purchases and the different operations
    private PurchaseStatus moneyStatus = PurchaseStatus.eFINISHED;
    private PurchaseStatus goldStatus = PurchaseStatus.eFINISHED;
    /// <summary>
    /// With no stored key these keep the default eUNKNOWN (0), the same value that a reset or an
    /// empty backup writes.
    /// </summary>
    private Status loadStatus; 
    private Status saveStatus; 
    private Status backupStatus;
    private Status restoreStatus;

    // Delegate that is used to perform operations when the asynchron copy operation
    // of a save is ended
    private System.Action OnFinishedAsynchBackup = null;

    // FilesCopier object that performs the copy operations
    FilesCopier filesCopier = null;

    // if the asynch process of backup is in progress
    private bool backupping = false;

    // Singleton pointer
    static private LoadingSavingCheck instance = null;

    // Properties
    public int MONEY_QUANTITY
    {
        get
        {
            return moneyQt;
        }
    }
    public int GOLD_QUANTITY
    {
        get
        {
            return goldQt;
        }
    }
    public PurchaseStatus MONEY_STATUS
    {
        get
        {
            return moneyStatus;
        }
    }
    public PurchaseStatus GOLD_STATUS
    {
        get
        {
            return goldStatus;
        }
    }
    public Status LOAD_STATUS
    {
        get
        {
            return loadStatus;
        }
    }
    public Status SAVE_STATUS
    {
        get
        {
            return saveStatus;
        }
    }
    public Status BACKUP_STATUS
    {
        get
        {
            return backupStatus;
        }
    }
    public Status RESTORE_STATUS
    {
        get
        {
            return restoreStatus;
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public LoadingSavingCheck()
    {
        // Get the informations to initialize
        if (PlayerPrefs.HasKey(szloadStatus))
            loadStatus = (Status)PlayerPrefs.GetInt(szloadStatus);

        // The restore status is never read back here, so after a relaunch RESTORE_STATUS always
        // starts as eUNKNOWN.
        if (PlayerPrefs.HasKey(szSaveStatus))
            saveStatus = (Status)PlayerPrefs.GetInt(szSaveStatus);

        if (PlayerPrefs.HasKey(szBackupStatus))
            backupStatus = (Status)PlayerPrefs.GetInt(szBackupStatus);

        if (PlayerPrefs.HasKey(szMoneyStatus))
            moneyStatus = (PurchaseStatus)PlayerPrefs.GetInt(szMoneyStatus);
        if (PlayerPrefs.HasKey(szGoldStatus))
            goldStatus = (PurchaseStatus)PlayerPrefs.GetInt(szGoldStatus);

        // The quantities are kept across launches until a backup or reset clears them; a purchase
        // of 30 followed by a crash still reads 30 here.
        if (PlayerPrefs.HasKey(szMoneyQt))
            moneyQt = PlayerPrefs.GetInt(szMoneyQt);
        if (PlayerPrefs.HasKey(szGoldQt))
            goldQt = PlayerPrefs.GetInt(szGoldQt);
    }

    // return the singleton instance
    public static LoadingSavingCheck GetInstance()
    {
        // Lazy creation is not locked, so the first call is expected from a single thread.
        if ( instance == null )
        {
            instance = new LoadingSavingCheck();
        }
        return instance;
    }

    ~LoadingSavingCheck()
    {
    }

    /// <summary>
    /// Add money to the public wallet of the user
    /// </summary>
    /// <param name="money"></param>
    public void AddMoney( int money )
    {
        // Quantities add up across purchases until a successful backup sets them to zero; 100 and
        // then 50 gives 150.
        moneyQt += money;
        moneyStatus = PurchaseStatus.eWAITING_SAVE;

        // Save the key that informs about the money
        PlayerPrefs.SetInt( szMoneyStatus, (int)moneyStatus );
        PlayerPrefs.SetInt( szMoneyQt, moneyQt );

        // Flushed at once so that a purchase survives a crash that happens before the next game
        // save.
        PlayerPrefs.Save();

    }
    /// <summary>
    /// Add gold to the public wallet of the user
    /// </summary>
    /// <param name="gold"></param>
    public void AddGold( int gold )
    {
        goldQt += gold;
        goldStatus = PurchaseStatus.eWAITING_SAVE;

        // Save the key that informs about the gold
        PlayerPrefs.SetInt( szGoldStatus, (int)goldStatus );
        PlayerPrefs.SetInt( szGoldQt, goldQt );

        PlayerPrefs.Save();
}
    /// <summary>
    /// Set the status value when the loading starts 
    /// </summary>
    public void SetStartLoading()
    {
        // Operation status has started
        loadStatus = Status.eSTARTED;

        // Save status data to disk
        PlayerPrefs.SetInt( szloadStatus, (int)loadStatus );

        PlayerPrefs.Save();

    }
    /// <summary>
    /// Set the status value when the loading ends 
    /// </summary>
    /// <param name="opResult"></param>
    public void SetEndLoading( OperationResult opResult )
    {
        // Operation status is OK
        loadStatus = Status.eFINISHED;

        // Save status data to disk
        PlayerPrefs.SetInt( szloadStatus, (int)loadStatus );
        // The result is ignored: loading always ends as eFINISHED, whether it succeeded or failed.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Set the status value when the save process starts 
    /// </summary>
    public void SetStartSaving( )
    {
        // Operation status has started
        saveStatus = Status.eSTARTED;

        // Save status data to disk
        PlayerPrefs.SetInt( szSaveStatus, (int)saveStatus );
        // If the app dies mid-save, eSTARTED stays on disk and can be read on the next launch.
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Set the status value when the save process ends 
    /// </summary>
    /// <param name="opResult"></param>
    public void SetEndSaving( OperationResult opResult )
    {
        // Operation status is finished
        saveStatus = Status.eFINISHED;

        // if there were no problems
        if ( opResult == OperationResult.eCOMPLETED_WITH_NO_ERROR )
        {
            // The next step is the backup
            goldStatus = PurchaseStatus.eWAITING_BACKUP;
            // Only a clean save moves purchases forward; on failure they stay eWAITING_SAVE so the
            // coins and gold are not marked as finished.
            moneyStatus = PurchaseStatus.eWAITING_BACKUP;

            // Save the purchase status
            PlayerPrefs.SetInt( szGoldStatus, (int)goldStatus );
            PlayerPrefs.SetInt( szMoneyStatus, (int)moneyStatus );
        }

        // Save status data to disk
        PlayerPrefs.SetInt( szSaveStatus, (int)saveStatus );
        PlayerPrefs.Save();            
    }
    /// <summary>
    /// Set the status value when the restore process starts 
    /// </summary>
    public void SetStartRestore( )
    {
        // Status of restore to started
        restoreStatus = Status.eSTARTED;

        // If the money purchase is not finished yet
        if ( moneyStatus != PurchaseStatus.eFINISHED )
        {
            // A restore replaces the save folder with the backup, which may not hold the purchase
            // yet, so the purchase has to be saved again.
            moneyStatus = PurchaseStatus.eWAITING_SAVE;
            PlayerPrefs.SetInt( szMoneyStatus, (int)moneyStatus );
        }

        // If the gold purchase is not finished yet
        if ( goldStatus != PurchaseStatus.eFINISHED )
        {
            goldStatus = PurchaseStatus.eWAITING_SAVE;
            PlayerPrefs.SetInt( szGoldStatus, (int)goldStatus );
        }

        // Save status data to disk
        PlayerPrefs.SetInt( szRestoreStatus, (int)restoreStatus );
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Set the status value when the restore process ends 
    /// </summary>
    /// <param name="opResult"></param>
    public void SetEndRestore( OperationResult opResult )
    {
        // Operation status is finished
        restoreStatus = Status.eFINISHED;

        // Save status data to disk
        PlayerPrefs.SetInt( szRestoreStatus, (int)restoreStatus );
        PlayerPrefs.Save();
    }


    /// <summary>
    /// It copies the game save to a spare folder that would be the backup one
    /// </summary>
    /// <param name="copier"> object that is going to do the copy </param>
    /// <param name="onFinishedSaveCopy"> delegate executed when the copy finishes </param>
    public void AsynchBackupSavedData(String srcDataFolder, FilesCopier copier, Action onFinishedSaveCopy, bool asynch )
    {
        // Keep the copier and the delegate to be called at the end of the backup
        filesCopier = copier;
        // One callback slot per backup; starting a new backup replaces any callback still pending.
        OnFinishedAsynchBackup = onFinishedSaveCopy;

        // Status
        backupStatus = Status.eSTARTED; 
        PlayerPrefs.SetInt( szBackupStatus, (int)backupStatus );
        // eSTARTED is flushed before the copy, so an interrupted backup can still be detected
        // after a relaunch.
        PlayerPrefs.Save();
        
        // If the directory exists and there are files
        String[] fileList = FilesUtility.GetDirectoryFiles( srcDataFolder );
        // With an empty or missing save folder no copy is made and no callback is fired.
        if ( fileList.Length > 0)
        {
            String backupFolder = srcDataFolder + backupFolderSuffix;

            // Copy from the save data folder to the backup one
            copier.CollectGarbageAfterCopy = false;                     // Inside the filesCopier, don't call the garbage auto collection at the end of the copy
            // Must be set before the copy starts, because the synch path can fire the callbacks
            // before the call returns.
            backupping = true;
            if ( asynch )
            {
                copier.CopyFilesAsynch( srcDataFolder, backupFolder, InternalOnFinishedAsynchBackup ,InternalOnStoppedAsynchBackup );
            }
            else
            {
               
                // Both paths share the same completion handlers, so the status handling is the
                // same either way.
                filesCopier.CopyFilesSynch( srcDataFolder, backupFolder, InternalOnFinishedAsynchBackup, InternalOnStoppedAsynchBackup );
            }
        }
        else
        {
            // There is nothing to be done
            backupStatus = Status.eUNKNOWN;
            PlayerPrefs.SetInt( szBackupStatus, (int)backupStatus );
            PlayerPrefs.Save();
        }
        fileList = null;
    }
    /// <summary>
    /// Stop the copier object from making the copy of files if it is being interrupted 
    /// because the saving process has started
    /// </summary>
    /// <returns> if the copier was executing a copy operation </returns>
    public bool StopAsynchBackupIfRunning()
    {
        // Read before stopping, since StopCopy may call the stopped handler, which clears the
        // flag.
        bool retVal = backupping;

        if (backupping)
        {
            filesCopier.StopCopy( ); 
        }

        return retVal;
    }
    /// <summary>
    /// Code executed when the asynch backup uses to be finished
    /// </summary>
    void InternalOnFinishedAsynchBackup()
    {
        // Cleared first so that StopAsynchBackupIfRunning does not try to stop a copy that has
        // already ended.
        backupping = false;

        // nothing copied
        if ( filesCopier.Result.numFilesCopied == 0 )
        {
            // Zero copied files counts as no backup, so purchases stay eWAITING_BACKUP and their
            // quantities are kept.
            backupStatus = Status.eUNKNOWN;
        }
        else
        {
            // Backup operation is successfully finished
            backupStatus = Status.eFINISHED;

            // All purchases are encapsulated in the current save data
            goldStatus = PurchaseStatus.eFINISHED;
            // A purchase is only final after it exists both in the save and in the backup copy.
            moneyStatus = PurchaseStatus.eFINISHED;

            // Reset the temporary money and gold quantities
            goldQt = 0;
            moneyQt = 0;

            // Only need to save these status&quantitie data when the operation finished
            PlayerPrefs.SetInt( szGoldStatus, (int)goldStatus );
            PlayerPrefs.SetInt( szMoneyStatus, (int)moneyStatus );

            // These two keys indicate the quantity of money and golds bought
            PlayerPrefs.SetInt( szGoldQt, goldQt );
            PlayerPrefs.SetInt( szMoneyQt, moneyQt );                    
        }
        // Save backup data
        PlayerPrefs.SetInt( szBackupStatus, (int)backupStatus );
        PlayerPrefs.Save();

        // Restore to the default value: Auto garbage collection
        System.GC.Collect();
        // Collection happened once here, so the copier's per-copy collection is switched back on
        // for other users of the copier.
        filesCopier.CollectGarbageAfterCopy = true;

        // Notify the finalization
        if ( OnFinishedAsynchBackup != null )
            OnFinishedAsynchBackup( );
    }
    void InternalOnStoppedAsynchBackup()
    {
        backupping = false;
        // A stopped copy leaves purchase status untouched, so a purchase still waiting for backup
        // is kept for the next backup.
        backupStatus = Status.eUNKNOWN;

        // Save backup data
        PlayerPrefs.SetInt(szBackupStatus, (int)backupStatus);
        PlayerPrefs.Save();

        // Restore to the default value: Auto garbage collection
        System.GC.Collect();
        filesCopier.CollectGarbageAfterCopy = true;

        // Notify the finalization
        if (OnFinishedAsynchBackup != null)
            OnFinishedAsynchBackup();
    }

    /// <summary>
    /// Deletes the backup data
    /// </summary>
    void DeleteBackupData(String srcDataFolder)
    {
        // Delete the existing data backup folder
        String backupFolder = srcDataFolder + backupFolderSuffix;
        // The backup folder name is always the save folder name plus backupFolderSuffix.
        if ( FilesUtility.ExistDirectoryAtDataPath( backupFolder ))
        {
            FilesUtility.DeleteDirectoryAtDataPath( backupFolder, true );
        }

        backupStatus = Status.eUNKNOWN;
        PlayerPrefs.SetInt( szBackupStatus, (int)backupStatus );
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Restores the saved copy
    /// IMPORTANT:  This way of restoring the save data works when the backup and save are in the same folder since currently
    ///             Unity doesn't provide methods to write in the folder that contains the executable on Windows
    /// </summary>
    public void RestoreBackupData(String srcDataFolder)
    {
        // If there is a backup folder then the save data folder has to be deleted and recovered from it
        String[] fileList;
        int i; 
        // With no backup folder, or an empty one, the save folder is left unchanged.
        if ( FilesUtility.ExistDirectoryAtDataPath( srcDataFolder + backupFolderSuffix ) )
        {
            // List of files inside the backup folder
            fileList = FilesUtility.GetDirectoryFiles( srcDataFolder + backupFolderSuffix );

            // If the directory exists and there are files
            if ( fileList.Length > 0)
            {
                // Delete the existing save data folder
                if (FilesUtility.ExistDirectoryAtDataPath( srcDataFolder ))
                {
                    // The save folder is deleted only after the backup has been confirmed to hold
                    // files, so a restore never leaves both empty.
                    FilesUtility.DeleteDirectoryAtDataPath( srcDataFolder, true );                        
                }

                // Make the save data folder again
                FilesUtility.MakeDirectoryAtDataPath(srcDataFolder);

                // Copy from the backup folder to the save data one
                for ( i = 0; i < fileList.Length; i++ )
                {
                    FileInfo file = new FileInfo(fileList[i]);
                    String destFile = srcDataFolder + "/" + file.Name;
                    char [] saveDataBuffer = FilesUtility.ReadFromDataPathToChar(srcDataFolder+"_Backup/"+ file.Name );
                    // CreateNew is safe here because the folder was just recreated empty; a
                    // duplicate file name would fail.
                    FilesUtility.WriteToDataPathChar( destFile, saveDataBuffer, FileMode.CreateNew );         
                    file = null;
                }
            }
            fileList = null;
        }
        GC.Collect();
    }

    /// <summary>
    /// Resets the save and backup data
    /// </summary>
    public void ResetAndDeleteBackup(String srcDataFolder)
    {
        // Status
        loadStatus = Status.eUNKNOWN;
        saveStatus = Status.eUNKNOWN;
        // The restore status is not reset here.
        backupStatus = Status.eUNKNOWN;

        moneyQt = 0;
        moneyStatus = PurchaseStatus.eFINISHED;

        goldQt = 0;
        goldStatus = PurchaseStatus.eFINISHED;


        PlayerPrefs.SetInt( szBackupStatus, (int)backupStatus );
        PlayerPrefs.SetInt( szSaveStatus, (int)saveStatus );
        PlayerPrefs.SetInt( szloadStatus, (int)loadStatus);

        PlayerPrefs.SetInt( szMoneyStatus, (int)moneyStatus );
        PlayerPrefs.SetInt( szMoneyQt, moneyQt );

        PlayerPrefs.SetInt( szGoldStatus, (int)goldStatus );
        PlayerPrefs.SetInt( szGoldQt, goldQt );

        PlayerPrefs.Save();

        // Must run last: it deletes the backup folder and writes backupStatus again.
        DeleteBackupData( srcDataFolder );
    }
}
