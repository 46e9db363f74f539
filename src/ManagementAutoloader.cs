using UnityEngine;
using FootballManagement;
using MiniJSON;
using System.Security.Cryptography;

/// <summary>
/// Restores backups after a crash, then loads the career or creates a new one once per instance,
/// and finally applies pending money and gold.
/// </summary>
public class ManagementAutoloader : MonoBehaviour
{
	bool initialized = false;

	public void Init()
	{
		if (initialized == false)
		{
			// A restore that was started but never finished means the previous restore crashed, so
			// the backup is applied again.
			if (LoadingSavingCheck.GetInstance ().RESTORE_STATUS == LoadingSavingCheck.Status.eSTARTED)
			{
				// CrashAfterSaveCorrupt CrashAfterLoadSaveCorrupt
				// This case happens where we crash and we now detect that the save/restore backup is corrupt

				// Since the backup is corrupt we restore the last backup
				LoadingSavingCheck.GetInstance().RestoreBackupData("Conf/Management");
				LoadingSavingCheck.GetInstance().SetEndRestore(LoadingSavingCheck.OperationResult.eCOMPLETED_WITH_NO_ERROR);
			}
			else if (LoadingSavingCheck.GetInstance().BACKUP_STATUS == LoadingSavingCheck.Status.eFINISHED)
			{
				// Both checks can fire; each restores the backup and marks the interrupted save or
				// load as failed before the normal load below.
				if (LoadingSavingCheck.GetInstance ().SAVE_STATUS == LoadingSavingCheck.Status.eSTARTED) 
				{
					// CrashAfterSave
					// This case happens where we crash after the backup has been done but while saving a new game

					// We need to restore before loading the previous save
					LoadingSavingCheck.GetInstance().SetStartRestore();
					LoadingSavingCheck.GetInstance().RestoreBackupData("Conf/Management");
					LoadingSavingCheck.GetInstance().SetEndRestore(LoadingSavingCheck.OperationResult.eCOMPLETED_WITH_NO_ERROR);
					// We set the end of the saving game as failed
					LoadingSavingCheck.GetInstance().SetEndSaving(LoadingSavingCheck.OperationResult.eFAIL);
				}
				if (LoadingSavingCheck.GetInstance ().LOAD_STATUS == LoadingSavingCheck.Status.eSTARTED) 
				{
					// This case happens where we crash after the backup has been done but while loading a new game
					// We need to restore before loading the previous save
					LoadingSavingCheck.GetInstance().SetStartRestore();
					LoadingSavingCheck.GetInstance().RestoreBackupData("Conf/Management");
					LoadingSavingCheck.GetInstance().SetEndRestore(LoadingSavingCheck.OperationResult.eCOMPLETED_WITH_NO_ERROR);
					// We set the end of the loading game as failed
					LoadingSavingCheck.GetInstance().SetEndLoading(LoadingSavingCheck.OperationResult.eFAIL);
				}

			}

			// The load is always marked complete without error, even when LoadData had to create a
			// new game.
			LoadingSavingCheck.GetInstance().SetStartLoading();
			LoadData();
			LoadingSavingCheck.GetInstance().SetEndLoading(LoadingSavingCheck.OperationResult.eCOMPLETED_WITH_NO_ERROR);

			// Credits pending money and gold after loading, so they are added to the game that was
			// just loaded or created.
			if (LoadingSavingCheck.GetInstance ().MONEY_STATUS == LoadingSavingCheck.PurchaseStatus.eWAITING_SAVE) 
			{
				GameLogic.GameInfo.AddMoney (LoadingSavingCheck.GetInstance ().MONEY_QUANTITY);
			}
			if (LoadingSavingCheck.GetInstance ().GOLD_STATUS == LoadingSavingCheck.PurchaseStatus.eWAITING_SAVE) 
			{
				GameLogic.GameInfo.AddGolds (LoadingSavingCheck.GetInstance ().GOLD_QUANTITY);
			}
			initialized = true;
		}
	}
	
	void LoadData()
	{
		// Does nothing when a game is already selected.
		if (ManagementDataManager.GetInstance().selectedGame == null)
		{
			ManagementGameInitializer.UpdateDatabase();
			
			bool load = ManagementGameInitializer.LoadGame ();

			// If we have a backup saved it means we had crashed/error wheb saving, so we restore the backup and we cancel the save process

			if (LoadingSavingCheck.GetInstance ().BACKUP_STATUS == LoadingSavingCheck.Status.eFINISHED && load == false) 
			{
				// We restore first the backup files
				LoadingSavingCheck.GetInstance().SetStartRestore();
				LoadingSavingCheck.GetInstance().RestoreBackupData("Conf/Management");
				LoadingSavingCheck.GetInstance().SetEndRestore(LoadingSavingCheck.OperationResult.eCOMPLETED_WITH_NO_ERROR);

				DataScopeTracker.Instance.Reset ();
				MatchPlayer.GetInstance ().Reset ();
				ManagementGameInitializer.ClearAllSaversItems();
				// We attempt to load again								
				load = ManagementGameInitializer.LoadGame ();
			}


			if (load == true)
				ManagementGameInitializer.UpdateLoadedSaveDb();

			if (load == true) {
				ManagementGameInitializer.justCreatedNewGameCauseNoSaveExisted = false;				
			}else{
				ManagementGameInitializer.justCreatedNewGameCauseNoSaveExisted = true;
				ManagementGameInitializer.NewGame (1);	
				LoadingSavingCheck.GetInstance().SetStartLoading();
			}
		}

	}
}
