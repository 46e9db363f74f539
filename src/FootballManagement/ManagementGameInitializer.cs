/*
 * Sets up, loads and upgrades the management career held by the ManagementDataManager singleton.
 * NewGame removes the save files on disk and empties the in-memory savers. It then rebuilds the
 * data through LoadInit, replaces any game with ID "1" by a fresh GameData starting at year 1,
 * week 1, and generates the main player. LoadGame reads the games list, chooses a slot and runs
 * LoadInit, then reports whether a career with a non-tutorial club exists. UpdateLoadedSaveDb
 * raises the selected game's DbVersion one step at a time and saves once if any step ran, while
 * private helpers scale staff levels and move single-save files into a Save1 folder layout.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace FootballManagement
{
    public static class ManagementGameInitializer
    {
        public static bool justCreatedNewGameCauseNoSaveExisted = false;

        /// <summary>
        /// Empties the item lists of five savers. gamesSaver is not touched here, so the list of
        /// games survives and NewGame deals with it separately.
        /// </summary>
        public static void ClearAllSaversItems()
        {
            ManagementDataManager mgmtdm = ManagementDataManager.GetInstance();
            mgmtdm.playersSaver.ItemList.Clear();
            mgmtdm.competitionsInstancesSaver.ItemList.Clear();
            mgmtdm.teamsSaver.ItemList.Clear();
            mgmtdm.competitionsSaver.ItemList.Clear();
            mgmtdm.countriesSaver.ItemList.Clear();
        }
		
        /// <summary>
        /// The order matters: the backup and the files on disk go first, then the tracker and match
        /// player are reset and the saver lists emptied, and only then does LoadInit rebuild the
        /// data, so the rebuild starts from empty savers.
        /// </summary>
        public static void NewGame(int numSaveGame)
        {
			LoadingSavingCheck.GetInstance().ResetAndDeleteBackup("Conf/Management");
			ManagementDataManager mgmtdm = ManagementDataManager.GetInstance();
			
			DeleteAllSaves(numSaveGame);
			DataScopeTracker.Instance.Reset();
			MatchPlayer.GetInstance().Reset();
			ClearAllSaversItems();
			
			LoadInit(numSaveGame);
			
			// Takes out games whose ID is "1" before the new game, built with saveNum 1, is added
			// below.
			for(int i = 0; i < mgmtdm.gamesSaver.ItemList.Count; i++)
			{
				GameData g = (GameData)(mgmtdm.gamesSaver.ItemList[i]);
				if(g.ID == "1")
				{ mgmtdm.gamesSaver.ItemList.RemoveAt(i); }
			}
			
			// The new game starts at database version 3, the highest version UpdateLoadedSaveDb
			// upgrades to, so a fresh game never takes a migration step; its competitions version
			// list holds the single value 1.
			int saveNum = 1;
			GameData.GameDataInfo gameDataInfo = new GameData.GameDataInfo();
			gameDataInfo.saveNum = saveNum;
			gameDataInfo.dbVersion = 3; 
			gameDataInfo.currentCalendarTime = new WeekOfYear() { year = 1, week = 1 };
			int competitionsVersionInYears = 1;
			gameDataInfo.competitionsVersionsInYears = new List<int>() { competitionsVersionInYears };
			GameData newGame = new GameData(gameDataInfo);
			mgmtdm.gamesSaver.Add(newGame);
			// The new game becomes the selected game before the main player is generated.
			mgmtdm.selectedGame = newGame;

            MainPlayerGeneration.GenerateMainPlayer();
        }

        /// <summary>
        /// Deletes the plain files directly under Conf/Management and leaves subfolders in place,
        /// such as the Save1 folder that UpdateToMultiSave builds; nothing happens when the folder
        /// is absent, and numSaveGame has no effect on which files go.
        /// </summary>
        public static void DeleteAllSaves(int numSaveGame)
        {
            string managementDir = "Conf/Management";
            if(FilesUtility.ExistDirectoryAtDataPath(managementDir))
            {
                string[] filePaths = FilesUtility.GetDirectoryFiles(managementDir);
                foreach(string filePath in filePaths)
                {
                    // Entries that are directories are skipped; only files are deleted.
                    if(!Directory.Exists(filePath))
                    {
                        FileInfo fi = new FileInfo(filePath);
                        fi.Delete();
                    }
                }
            }
        }

        public static void LoadGamesList()
        {
            ManagementDataManager mgmtdm = ManagementDataManager.GetInstance();
            mgmtdm.gamesSaver.Load();
        }

        /// <summary>
        /// Each step works on what the step before it built: SaveManager.LoadAll fills the savers,
        /// then element lists and schedulers are set up, then teams for scheduled competitions are
        /// loaded, and references between elements are linked last.
        /// </summary>
        public static void LoadInit(int numSaveGame)
        {
            ManagementDataManager mgmtdm = ManagementDataManager.GetInstance();

            SaveManager.LoadAll();
		
            mgmtdm.InitAllElementsLists();
            mgmtdm.InitSchedulers();
            mgmtdm.LoadTeamsForScheduledCompetitions();
            mgmtdm.InitAllElementsReferences();
        }

        /// <summary>
        /// Returns true only when the chosen game is at DbVersion 3 or higher, or has a nonzero
        /// MainPlayerLeagueId, and the loaded main player belongs to a club that is not a tutorial
        /// club; an empty games list returns false before anything else is loaded.
        /// </summary>
        public static bool LoadGame()
        {
            bool careerLoaded = false;
            ManagementDataManager mgmtdm = ManagementDataManager.GetInstance();

            LoadGamesList();

            if(mgmtdm.gamesSaver.ItemList.Count == 0)
            {
                careerLoaded = false;
            }
            else
            {
                // Slot choice: the slot stored by SaveManager is tried first, and if it holds no
                // game, slots 1 to 4 are tried in order and the first game found wins. A stored
                // slot of 0 checks all four slots and keeps the last one found, so with games in
                // slots 1 and 3, slot 3 is selected.
                int slot = SaveManager.GetSaveSlot();
                if(slot != 0)
                {
                    GameData game = mgmtdm.GetGameNumber(slot);
                    if(game == null)
                    {
                        for(int i = 1; i <= 4 && game == null; i++)
                        {
                            game = mgmtdm.GetGameNumber(i);
                            if(game != null)
                            {
                                mgmtdm.selectedGame = game;
                                mgmtdm.selectedGameNum = i;
                            }
                        }
                    }
                    else
                    {
                        mgmtdm.selectedGame = game;
                        mgmtdm.selectedGameNum = slot;
                    }
                }
                else
                {
                    for(int i = 1; i <= 4; i++)
                    {
                        GameData game = mgmtdm.GetGameNumber(i);
                        if(game != null)
                        {
                            mgmtdm.selectedGame = game;
                            mgmtdm.selectedGameNum = i;
                        }
                    }
                }

                LoadInit(mgmtdm.selectedGameNum);
                // The game is fetched again after LoadInit, so selectedGame points at the object
                // that is present once loading has finished.
                GameData g = mgmtdm.GetGameNumber(mgmtdm.selectedGameNum);
                mgmtdm.selectedGame = g;
                // Version 3 or newer loads the main player through DataScopeTracker. An older game
                // with a league id switches to old-style player loading, sets players to be
                // deleted on save, and forces that league to be observed. For example, DbVersion 2
                // with MainPlayerLeagueId 5 takes the old path, while DbVersion 2 with id 0
                // returns false.
                if(mgmtdm.selectedGame.DbVersion >= 3 ||
                   mgmtdm.selectedGame.MainPlayerLeagueId != 0)
                {
                    if(mgmtdm.selectedGame.DbVersion >= 3)
                    {
                        DataScopeTracker.Instance.LoadMainPlayer();
                    }
                    else
                    {
                        mgmtdm.DeletePlayersOnSave = true;
                        mgmtdm.UseOldPlayersLoading = true;
						
                        DataScopeTracker.Instance.SetTempLeagueIdToForceWhenNoPlayerIsObserved(mgmtdm.selectedGame.MainPlayerLeagueId);
                    }

                    // A main player whose club is of type Tutorial does not count as a loaded
                    // career.
                    if(mgmtdm.MainPlayer != null && mgmtdm.MainPlayer.Club != null && mgmtdm.MainPlayer.Club.Data.Type != TeamType.Tutorial)
                    {
                        careerLoaded = true;
                    }
                    else
                    {
                        careerLoaded = false;
                    }
                }
                else
                {
                    careerLoaded = false;
                }

                return careerLoaded;
            }
			
            return careerLoaded;
        }

        public static void UpdateDatabase()
        {
        }

        /// <summary>
        /// Upgrades run in sequence. A version 1 game has its staff and training levels multiplied
        /// by 4 and moves to 2, then to 3; a version 2 game moves straight to 3 with no data
        /// change. The save is written at once only when a step ran, and nothing happens when no
        /// game is selected.
        /// </summary>
        public static void UpdateLoadedSaveDb()
        {
            if(ManagementDataManager.GetInstance().selectedGame != null)
            {
                bool needToSave = false;

                if(ManagementDataManager.GetInstance().selectedGame.DbVersion < 2)
                {
                    UpdateToStaff4X();
                    ManagementDataManager.GetInstance().selectedGame.DbVersion = 2;
                    needToSave = true;
                }
                if(ManagementDataManager.GetInstance().selectedGame.DbVersion < 3)
                {
                    ManagementDataManager.GetInstance().selectedGame.DbVersion = 3;
                    needToSave = true;
                }

                if(needToSave)
                {
                    SaveManager.SaveAllImmediate();
                }
            }
        }

        /// <summary>
        /// Stores the version under the PlayerPrefs key "DatabaseVersion".
        /// </summary>
        private static void SetDatabaseVersion(int newVersion)
        {
            int oldVersion = GetDatabaseVersion();
            PlayerPrefs.SetInt("DatabaseVersion", newVersion);
        }

        /// <summary>
        /// A missing key counts as version 1.
        /// </summary>
        private static int GetDatabaseVersion()
        {
            if(PlayerPrefs.HasKey("DatabaseVersion"))
            {
                return PlayerPrefs.GetInt("DatabaseVersion");
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Multiplies the three staff levels and the skill training levels at indices 0 to 4 by 4,
        /// so a coach level of 3 becomes 12. The changed values are written back to the main player
        /// through ApplyData and ApplySkillsTrainLevels.
        /// </summary>
        private static void UpdateToStaff4X()
        {
            PlayerStaffData staffData = ManagementDataManager.GetInstance().MainPlayer.Data.Staff;
            staffData.personalCoachLevel *= 4;
            staffData.personalTrainerLevel *= 4;
            staffData.physiotherapistLevel *= 4;
            ManagementDataManager.GetInstance().MainPlayer.Data.ApplyData(staffData);

            int[] skillsTrainLevel = ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel;
            skillsTrainLevel[1] *= 4;
            skillsTrainLevel[0] *= 4;
            skillsTrainLevel[3] *= 4;
            skillsTrainLevel[4] *= 4;
            skillsTrainLevel[2] *= 4;
            ManagementDataManager.GetInstance().MainPlayer.Data.ApplySkillsTrainLevels(skillsTrainLevel);
        }

        /// <summary>
        /// Moves a single-save layout into slots. It lists the files in Conf/Management, empties or
        /// creates Save1 and Save1/Save, and copies each listed file into Save1/Save. It then moves
        /// the contents of _Backup into Save1/Backup, and selects save slot 1 when games.txt was
        /// among the files. The original root files stay in place, and CleanAfterUpdateToMultiSave
        /// removes them.
        /// </summary>
        private static void UpdateToMultiSave()
        {
            string savesDirectory = "Conf/Management";

            string[] filePaths = FilesUtility.GetDirectoryFiles(savesDirectory);
            // The list of source files is taken before Save1 is created or emptied.
            List<FileInfo> filesToCopy = new List<FileInfo>();
            bool needCopy = false;
            for(int i = 0; i < filePaths.Length; i++)
            {
                string filePath = filePaths[i];
                FileInfo fi = new FileInfo(filePath);
                if(fi.Name == "games.txt")
                {
                    needCopy = true;
                }
                filesToCopy.Add(fi);
            }

            string saveDestinationDirectory = "Conf/Management/Save1";
            string ddPath = Path.Combine(Application.persistentDataPath, saveDestinationDirectory);
            if(FilesUtility.ExistDirectoryAtDataPath(saveDestinationDirectory))
            {
                string[] destinationFilePaths = FilesUtility.GetDirectoryFiles(ddPath);
                foreach(string destinationFilePath in destinationFilePaths)
                {
                    if(!Directory.Exists(destinationFilePath))
                    {
                        FileInfo fi = new FileInfo(destinationFilePath);
                        fi.Delete();
                    }
                }
            }
            else
            {
                FilesUtility.MakeDirectoryAtDataPath(saveDestinationDirectory);
            }

            string saveDestinationDirectory2 = Path.Combine(saveDestinationDirectory, "Save");
            string dd2Path = Path.Combine(Application.persistentDataPath, saveDestinationDirectory2);
            if(FilesUtility.ExistDirectoryAtDataPath(saveDestinationDirectory2))
            {
                string[] destinationFilePaths = FilesUtility.GetDirectoryFiles(dd2Path);
                foreach(string destinationFilePath in destinationFilePaths)
                {
                    FileInfo fi = new FileInfo(destinationFilePath);
                    fi.Delete();
                }
            }
            else
            {
                FilesUtility.MakeDirectoryAtDataPath(saveDestinationDirectory2);
            }

            // File.Copy without an overwrite flag throws when the target exists, so the target
            // folder is emptied beforehand.
            for(int i = 0; i < filesToCopy.Count; i++)
            {
                FileInfo fi = filesToCopy[i];
                string copyDestinationPath = Path.Combine(Application.persistentDataPath, Path.Combine(saveDestinationDirectory2, fi.Name));
                Debug.Log("copyDestinationPath = " + copyDestinationPath);
                File.Copy(fi.FullName, copyDestinationPath);
            }

            string backupDirectory = Path.Combine(savesDirectory, "_Backup");
            string bPath = Path.Combine(Application.persistentDataPath, backupDirectory);
            if(FilesUtility.ExistDirectoryAtDataPath(backupDirectory))
            {
                string backupDirectory2 = Path.Combine(saveDestinationDirectory, "Backup");
                string db2Path = Path.Combine(Application.persistentDataPath, backupDirectory2);
				
                if(FilesUtility.ExistDirectoryAtDataPath(backupDirectory2))
                {
                    string[] destinationFilePaths = FilesUtility.GetDirectoryFiles(db2Path);
                    foreach(string destinationFilePath in destinationFilePaths)
                    {
                        FileInfo fi = new FileInfo(destinationFilePath);
                        fi.Delete();
                    }
                }
                else
                {
                    FilesUtility.MakeDirectoryAtDataPath(backupDirectory2);
                }

                string[] backupFilesPaths = FilesUtility.GetDirectoryFiles(bPath);
                for(int i = 0; i < backupFilesPaths.Length; i++)
                {
                    string backupFilesPath = backupFilesPaths[i];
                    FileInfo fi = new FileInfo(backupFilesPath);
                    string copyDestinationPath = Path.Combine(Application.persistentDataPath, Path.Combine(backupDirectory2, fi.Name));
                    Debug.Log("copyDestinationPath = " + copyDestinationPath);
                    File.Copy(fi.FullName, copyDestinationPath);
                }

                // Backup files are deleted only after every copy has succeeded, so an exception
                // during copying leaves the originals in _Backup.
                foreach(string backupFilesPath in backupFilesPaths)
                {
                    FileInfo fi = new FileInfo(backupFilesPath);
                    fi.Delete();
                }
            }

            // Slot 1 is selected only when a games list was found among the moved files.
            if(needCopy)
            {
                SaveManager.SetSaveSlot(1);
            }
        }

        /// <summary>
        /// Deletes every entry under Conf/Management that is not a directory, using the Directory
        /// attribute flag to tell the two apart, so the Save1 folder and its contents remain; each
        /// entry is logged as deleting before that check.
        /// </summary>
        private static void CleanAfterUpdateToMultiSave()
        {
            string managementDir = "Conf/Management";
            string managementPath = Path.Combine(Application.persistentDataPath, managementDir);
            string[] filePaths = FilesUtility.GetDirectoryFiles(managementPath);
            foreach(string filePath in filePaths)
            {
                FileInfo fi = new FileInfo(filePath);
                FileAttributes attr = File.GetAttributes(fi.FullName);
                bool isDirectory = (attr & FileAttributes.Directory) == FileAttributes.Directory;
                Debug.Log("DELETING FILE " + fi.FullName);

                if(!isDirectory)
                {
                    fi.Delete();
                }
                else
                {
                    Debug.Log("skipping directory " + fi.FullName);
                }
            }
        }
    }
}
