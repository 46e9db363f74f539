/*
 * Holds static configuration for the game's UI and matches: colour presets, timing constants,
 * scene names, and lookup tables keyed by the string.GetHashCode() of content names.
 * MenuConfiguratorId maps each screen configuration to an array of content hashes. MenuSubsistem
 * maps a content hash to a subsystem path string, and MenuContentResources maps a content or popup
 * hash to a resource path string; each picks a Menu table or a Game table from the loaded scene's
 * name. Both UpdateCurrentConfigurator methods must run in the Menu or Game scene before their Get
 * methods are called, because the current tables start out null. MenuContentsId and
 * PopupContentsId hold the names whose hashes form all of these keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace StaticConf{
	public static partial class Game{
		/// <summary>
		/// Colour presets as Unity Color values, with red, green, blue and alpha each in the 0 to 1
		/// range. The fields are static readonly, so they can't be reassigned. Color is a struct,
		/// so reading a preset gives the caller a copy, and changing that copy's channels never
		/// alters the preset.
		/// </summary>
		public static class UIColorPreset {
			/// <summary>
			/// Grey at 0.5 on each colour channel with full alpha. disabledButton further down uses
			/// 0.4, so a disabled button comes out a little darker than a locked one.
			/// </summary>
			public static readonly Color buttonLock = new Color(0.5f,0.5f,0.5f,1.0f);
			/// <summary>
			/// Has the same four components as buttonGoldColor and stampGoldColor. The three are
			/// separate fields, so editing one leaves the other two as written.
			/// </summary>
			public static readonly Color buttonNavBarGold = new Color(0.87f,0.76f,0.0f,1.0f);
			/// <summary>
			/// Multiplying any colour by this component-wise, with Color's operator, returns that
			/// colour unchanged.
			/// </summary>
			public static readonly Color whiteColor = new Color(1.0f,1.0f,1.0f,1.0f);
			public static readonly Color buttonGreenColor = new Color(0.15f,1.0f,0.0f,1.0f);
			public static readonly Color buttonGoldColor = new Color(0.87f,0.76f,0.0f,1.0f);
			/// <summary>
			/// Alpha here is 0, so adding this to a colour or subtracting it with Color's
			/// component-wise arithmetic shifts each RGB channel by 0.2 and leaves alpha as it was.
			/// For example, whiteColor minus this value gives (0.8, 0.8, 0.8, 1).
			/// </summary>
			public static readonly Color buttonPressedDiff = new Color(0.2f,0.2f,0.2f,0.0f);
			public static readonly Color stampGoldColor = new Color(0.87f,0.76f,0.0f,1.0f);
			public static readonly Color stampSuccessColor = new Color(0.2f,0.53f,0.83f,1.0f);
			public static readonly Color stampFailureColor = new Color(0.74f,0.18f,0.18f,1.0f);
			public static readonly Color disabledButton = new Color(0.4f,0.4f,0.4f,1.0f);
		}

		/// <summary>
		/// Integer identifiers for match actions, each the hash of its own name string.
		/// string.GetHashCode runs when the class is first used, so these are static readonly
		/// fields rather than compile-time constants. That means they can't be used as switch case
		/// labels or attribute arguments; compare them with == or use them as dictionary keys. The
		/// values hold within one running process, so they are not a stable format for saving or
		/// for sending between devices.
		/// </summary>
		public static class ActionType{
			/// <summary>
			/// Any code that hashes the same string in the same process, such as
			/// "Shoot".GetHashCode(), gets this same value, so the name string is the real key.
			/// </summary>
			public static readonly int Shoot = "Shoot".GetHashCode();
			public static readonly int Pass = "Pass".GetHashCode();
			public static readonly int Penalty = "Penalty".GetHashCode();
			public static readonly int Dribbling = "Dribbling".GetHashCode();
			public static readonly int Tackle = "Tackle".GetHashCode();
			public static readonly int Receive = "Receive".GetHashCode();
			public static readonly int Corner = "Corner".GetHashCode();
			public static readonly int FreeKick = "FreeKick".GetHashCode();

		}

		/// <summary>
		/// Screen configurations. Each private id is the hash of a name string, and
		/// PageConfigurator maps that id to the array of content hashes that make up the screen.
		/// The public properties expose one configuration each, and GetConfigurator takes a raw id.
		/// The content hashes come from the same names as the values in MenuContentsId, so
		/// MenuContentsId.StatBarContent.GetHashCode() equals the "StatBarContent" entries here.
		/// The same ints are also the keys in MenuSubsistem and MenuContentResources.
		/// </summary>
		public static class MenuConfiguratorId {
			/// <summary>
			/// Static field initializers run in textual order, so every id field must stay above
			/// PageConfigurator. An id declared below it would still be 0 when the dictionary is
			/// built. Two such ids would both become key 0, the initializer would throw, and the
			/// whole class would fail to load.
			/// </summary>
			private static readonly int ConfDayRecapId = "ConfDayRecap".GetHashCode();
			private static readonly int ConfMatchRecapId = "ConfMatchRecap".GetHashCode();
			/// <summary>
			/// The id comes from the quoted string, not the field name. This one hashes
			/// "ConfContinueMenuStadiumId" with the suffix, while ConfDayRecapId above hashes
			/// "ConfDayRecap" without it. Renaming the field keeps the id; editing the string
			/// changes the id and breaks anything that hashes the old string.
			/// </summary>
			private static readonly int ConfContinueMenuStadiumId = "ConfContinueMenuStadiumId".GetHashCode();
			private static readonly int ConfShopId = "ConfShopId".GetHashCode();
			private static readonly int ConfShopGameId = "ConfShopGameId".GetHashCode();
			/// <summary>
			/// Hashes "ConfShopTemplate", whereas ConfShopTemplateGameId below hashes
			/// "ConfShopTemplateGameId". A caller of GetConfigurator has to hash exactly these
			/// strings.
			/// </summary>
			private static readonly int ConfShopTemplateId = "ConfShopTemplate".GetHashCode();
			private static readonly int ConfShopTemplateGameId = "ConfShopTemplateGameId".GetHashCode();
			private static readonly int ConfEndDayRecapId = "ConfEndDayRecap".GetHashCode();
			private static readonly int ConfContinueMenuId = "ConfContinueMenu".GetHashCode();
			private static readonly int ConfContinueMenuShopItemsId = "ConfContinueMenuShopItems".GetHashCode();
			private static readonly int ConfContinueMenuShopTrainerItemsId = "ConfContinueMenuShopTrainerItems".GetHashCode();
			private static readonly int ConfContinueMenuShopCoachItemsId = "ConfContinueMenuShopCoachItems".GetHashCode();
			private static readonly int ConfContinueMenuShopMentorItemsId = "ConfContinueMenuShopMentorItems".GetHashCode();
			private static readonly int ConfContinueMenuShopInventoryItemsId = "ConfContinueMenuShopInventoryItems".GetHashCode();
			private static readonly int ConfInGameShopInventoryItemsId = "ConfInGameShopInventoryItems".GetHashCode();
			private static readonly int ConfContinueMenuShopInventoryItemsFromSlotMachineId = "ConfContinueMenuShopInventoryItemsFromSlotMachineId".GetHashCode();
			private static readonly int ConfContinueGameShopTrainerItemsId = "ConfContinueGameShopTrainerItems".GetHashCode();
			private static readonly int ConfContinueGameShopCoachItemsId = "ConfContinueGameShopCoachItems".GetHashCode();
			private static readonly int ConfContinueGameShopMentorItemsId = "ConfContinueGameShopMentorItems".GetHashCode();
			private static readonly int ConfShopItemGameId = "ConfShopItemGame".GetHashCode();
			private static readonly int ConfGameShopItemsDrinkId = "ConfGameShopItemsDrink".GetHashCode();
			private static readonly int ConfNewGameMenuId = "ConfNewGameMenu".GetHashCode();
			private static readonly int ConfCommentaryId = "ConfCommentaryId".GetHashCode();
			private static readonly int ConfBreakId = "ConfBreakId".GetHashCode();
			private static readonly int ConfMatchRewardId = "ConfMatchRewardId".GetHashCode();
			private static readonly int ConfMatchPauseId = "ConfMatchPauseId".GetHashCode();
			private static readonly int ConfMatchStartId = "ConfMatchStartId".GetHashCode();
			private static readonly int ConfEndDayGameRecapId = "ConfEndDayGameRecapId".GetHashCode();
			private static readonly int ConfCreditsId = "ConfCreditsId".GetHashCode();
			private static readonly int ConfCreditsGameId = "ConfCreditsGameId".GetHashCode();
			private static readonly int ConfStatusId = "ConfStatusId".GetHashCode();
			private static readonly int ConfContractId = "ConfContractId".GetHashCode();
			private static readonly int ConfNewGameId = "ConfNewGameId".GetHashCode();
			private static readonly int ConfBarId = "ConfBarId".GetHashCode();
			private static readonly int ConfMatchSelectorId = "ConfMatchSelector".GetHashCode();
			private static readonly int ConfTrainEndId = "ConfTrainEnd".GetHashCode();
			private static readonly int ConfTrainStartId = "ConfTrainStartId".GetHashCode();
			private static readonly int ConfMatchActionId = "ConfMatchAction".GetHashCode();
			private static readonly int ConfMatchActionTrainingId = "ConfMatchActionTraining".GetHashCode();
			private static readonly int ConfMatchActionTutorialId = "ConfMatchActionTutorial".GetHashCode();
			private static readonly int ConfTrainingMenuId = "ConfTrainingMenu".GetHashCode();
			private static readonly int ConfTrainingGameId = "ConfTrainingGame".GetHashCode();
			private static readonly int ConfDailyEventId = "ConfDailyEventId".GetHashCode();
			private static readonly int ConfDailyEventGameId = "ConfDailyEventGameId".GetHashCode();
			private static readonly int ConfSoccerCabinetId = "ConfSoccerCabinetId".GetHashCode();
			private static readonly int ConfPageMultiplayerMenuId = "ConfPageMultiplayerMenuId".GetHashCode();
			private static readonly int ConfPageMultiplayerGameChooseId = "ConfPageMultiplayerGameChooseId".GetHashCode();
			private static readonly int ConfPageMultiplayerRandomOpponentId = "ConfPageMultiplayerRandomOpponentId".GetHashCode();
			private static readonly int ConfPageMultiplayerFacebookFriendsId = "ConfPageMultiplayerFacebookFriendsId".GetHashCode();
			private static readonly int ConfPageMultiplayerMatchesInProgressId = "ConfPageMultiplayerMatchesInProgressId".GetHashCode();
			private static readonly int ConfPageMultiplayerMatchesSendDataId = "ConfPageMultiplayerMatchesSendDataId".GetHashCode();
			/// <summary>
			/// Maps each configuration id to its content hashes. Keys must be distinct. A repeated
			/// key, whether from a pasted entry or from two ids that hash alike, makes the
			/// collection initializer's Add throw during static initialization, so the first use of
			/// MenuConfiguratorId fails with a TypeInitializationException. Each value array is
			/// stored once and handed out by reference, so code that writes into a returned array
			/// changes that screen's configuration for every later reader.
			/// </summary>
			private static readonly Dictionary<int, int[]> PageConfigurator = new Dictionary<int, int[]>(){
				{ConfSoccerCabinetId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode(),
						"PageSoccerCabinetMenuContent".GetHashCode()}
				},
				{ConfDayRecapId,new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"PageDayRecapContent".GetHashCode()}
				},
				{ConfContinueMenuStadiumId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentHome".GetHashCode(),
						"PageContinueMenuStadiumContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfContinueMenuId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),

						"NavBarContentHome".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfMatchRecapId, new int[]{											  
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"PagePreMatchRecapContent".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()}
				},
				{ConfMatchStartId, new int[]{
						"InGameBackgroundMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"InGameToolkitContent".GetHashCode(),
						"PageMatchStartContent".GetHashCode(),
						"CommentaryMenuContent".GetHashCode(),
						"CommentaryScoreMenuContent".GetHashCode(),
						"InGamePacingMenuContent".GetHashCode(),
						"TimingMenuContent".GetHashCode(),
						"DrinksMenuContent".GetHashCode(),
						"MedikitMenuContent".GetHashCode(),
						"UIInventoryButtonInGameContent".GetHashCode()}
				},
				{ConfContinueMenuShopTrainerItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),						
						"PageStaffPersonalTrainerContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()
					}
				},
				{ConfContinueMenuShopCoachItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),
						
						"PageStaffPersonalCoachContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()
					}
				},
				{ConfContinueMenuShopMentorItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),
						"PageStaffPersonalMentorContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()
					}
				},
				{ConfContinueGameShopTrainerItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),
						
						"PageStaffPersonalTrainerContent".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()
					}
				},
				{ConfGameShopItemsDrinkId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),
						"DrinksShopMenuContent".GetHashCode()
					}
				},
				{ConfContinueGameShopCoachItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),
						"PageStaffPersonalCoachContent".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()
					}
				},
				{ConfContinueMenuShopInventoryItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode()
					}
				},
				{ConfContinueMenuShopInventoryItemsFromSlotMachineId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()
					}	
				},
				{ConfInGameShopInventoryItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageUIInventoryClosetContent".GetHashCode()}						
				},
				{ConfContinueGameShopMentorItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),
						"PageStaffPersonalMentorContent".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()}
				},
				{ConfShopGameId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),					
						"PageSelectionIAPContent".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()}
				},
				{ConfContinueMenuShopItemsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode()}
					
				},
				{ConfShopId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),						
						"PageSelectionIAPContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfStatusId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						
						"NavBarContentHome".GetHashCode(),
						"PageStatusMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfContractId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						
						"NavBarContentHome".GetHashCode(),
						"PageContractMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfShopItemGameId, new int[]{											  
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"ShopMenuContent".GetHashCode(),
						"NavBarContentShop".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()}
				},
				{ConfShopTemplateId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),						
						"NavBarContentSharedBg".GetHashCode(),						
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfShopTemplateGameId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),						
						"NavBarContentSharedBg".GetHashCode(),
						
						"InGameBackgroundMenuContent".GetHashCode()}
				},
				{ConfMatchSelectorId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"PageMatchSelectorContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()}
				},
				{ConfEndDayRecapId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"PageEndDayRecapContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()}
				},
				{ConfNewGameMenuId, new int[]{
						"PageNewGameContent".GetHashCode(),
						"PlayerCustomizationBackButtonContent".GetHashCode()
					}
				},
				{ConfCreditsId, new int[]{
						"StatBarContent".GetHashCode(),
						"CreditsMenuContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfCreditsGameId, new int[]{
						"StatBarContent".GetHashCode(),
						"CreditsMenuContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()}
				},
				{ConfCommentaryId, new int[]{
						"InGameToolkitContent".GetHashCode(),
						"CommentaryMenuContent".GetHashCode(),
						"CommentaryScoreMenuContent".GetHashCode(),
						"InGamePacingMenuContent".GetHashCode(),
						"TimingMenuContent".GetHashCode(),						
						"DrinksMenuContent".GetHashCode(),
						"MedikitMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()}
				},
				{ConfMatchPauseId, new int[]{
						"InGamePauseMenuContent".GetHashCode()}
				},
				{ConfBreakId, new int[]{
						"InGameToolkitContent".GetHashCode(),
						"CommentaryMenuContent".GetHashCode(),
						"CommentaryScoreMenuContent".GetHashCode(),
						"InGamePacingMenuContent".GetHashCode(),						
						"TimingMenuContent".GetHashCode(),
						"BreakContent".GetHashCode(),
						"DrinksMenuContent".GetHashCode(),											
						"MedikitMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()}
				},
				{ConfMatchRewardId, new int[]{
						"RewardContent".GetHashCode(),						
						"StatBarContent".GetHashCode(),						
						"NavBarContentSharedBg".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()}
				},
				{ConfEndDayGameRecapId, new int[]{
						"PageEndDayRecapGameContent".GetHashCode(),
						"StatBarContent".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()}
				},
				{ConfNewGameId, new int[]{
						"PageNewGameContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode(),
						"PlayerCustomizationBackButtonContent".GetHashCode()
					}
				},
				{ConfBarId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
						
				},
				{ConfTrainingMenuId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageTrainingContent".GetHashCode()}
						
				},
				{ConfTrainEndId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"PageEndTrainRecapContent".GetHashCode()}
						
						
				},
				{ConfTrainingGameId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageTrainingContent".GetHashCode(),
						"InGameBackgroundMenuContent".GetHashCode()}
						
				},
				{ConfTrainStartId, new int[]{
						"InGameMessageContent".GetHashCode()}
						
				},
				{ConfMatchActionId, new int[]{
						"InGameMessageContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"InGameScoreMenuContent".GetHashCode()
					}
				},
				{ConfMatchActionTrainingId, new int[]{
						"InGameMessageContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"TrainingInfoMenuContent".GetHashCode()
					}				
				},
				{ConfMatchActionTutorialId, new int[]{
						"InGameMessageContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode()
					}				
				},
				{ConfDailyEventId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageDailyEventContent".GetHashCode()}
						
				},
				{ConfDailyEventGameId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageDailyEventGameContent".GetHashCode()}
						
				}
				,
				{ConfPageMultiplayerMenuId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageMultiplayerMenuContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfPageMultiplayerGameChooseId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"MultiplayerChooseGameContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfPageMultiplayerRandomOpponentId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageMultiplayerRandomOpponentContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfPageMultiplayerFacebookFriendsId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageMultiplayerFacebookFriendsContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfPageMultiplayerMatchesInProgressId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"PageMultiplayerMatchesInProgressContent".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode()}
				},
				{ConfPageMultiplayerMatchesSendDataId, new int[]{
						"StatBarContent".GetHashCode(),
						"StatBarBackButtonMenuContent".GetHashCode(),
						"StatBarShopButtonMenuContent".GetHashCode(),
						"NavBarContentSharedBg".GetHashCode(),
						"MainBackgroundMenuContent".GetHashCode(),
						"PageMultiplayerWaitSendResultsContent".GetHashCode()}
				}
			};

			/// <summary>
			/// Each property below returns the stored array for one private id through the
			/// dictionary indexer. A key that isn't in the dictionary throws KeyNotFoundException
			/// rather than returning null, so every property's id must have an entry in
			/// PageConfigurator. ConfDayRecap yields four hashes: the three stat bar pieces and
			/// PageDayRecapContent, with no background or navigation bar entry.
			/// </summary>
			public static int[] ConfDayRecap {				
				get{
					return PageConfigurator[ConfDayRecapId];
				}
			}
			/// <summary>
			/// Uses the hash of "PagePreMatchRecapContent", not "PageMatchRecapContent". Both names
			/// exist in MenuContentsId, but only the pre-match one is listed for this screen,
			/// alongside the in-game background and the shared-background navigation bar.
			/// </summary>
			public static int[] ConfMatchRecap {				
				get{
					return PageConfigurator[ConfMatchRecapId];
				}
			}
			/// <summary>
			/// This is ConfContinueMenu plus PageContinueMenuStadiumContent, six entries in all. In
			/// the Menu scene, that page resolves to the calendar subsystem path.
			/// </summary>
			public static int[] ConfContinueMenuStadium {				
				get{
					return PageConfigurator[ConfContinueMenuStadiumId];
				}
			}
			/// <summary>
			/// Compared with ConfDayRecap, this adds MainBackgroundMenuContent and
			/// NavBarContentSharedBg around PageEndDayRecapContent, six entries in all.
			/// </summary>
			public static int[] ConfEndDayRecap {				
				get{
					return PageConfigurator[ConfEndDayRecapId];
				}
			}
			/// <summary>
			/// ConfShop and ConfShopGame differ in more than the background. ConfShop has six
			/// entries, including StatBarShopButtonMenuContent and MainBackgroundMenuContent.
			/// ConfShopGame has five, with InGameBackgroundMenuContent and no shop button.
			/// </summary>
			public static int[] ConfShop {				
				get{
					return PageConfigurator[ConfShopId];
				}
			}
			public static int[] ConfShopGame {			
				get{
					return PageConfigurator[ConfShopGameId];
				}
			}
			/// <summary>
			/// Holds five entries: the three stat bar pieces, NavBarContentHome and
			/// MainBackgroundMenuContent, with no page-specific content.
			/// </summary>
			public static int[] ConfContinueMenu {
				get{
					return PageConfigurator[ConfContinueMenuId];
				}
			}
			/// <summary>
			/// The base shop screen: the stat bar pieces, ShopMenuContent and NavBarContentShop.
			/// ConfShopItemGame further down is this same list plus InGameBackgroundMenuContent.
			/// </summary>
			public static int[] ConfContinueMenuShopItems {
				get{
					return PageConfigurator[ConfContinueMenuShopItemsId];
				}
			}
			/// <summary>
			/// The menu and game versions of the trainer, coach and mentor shop screens hold the
			/// same seven entries except the last. The ConfContinueMenu ones end with
			/// MainBackgroundMenuContent and the ConfContinueGame ones with
			/// InGameBackgroundMenuContent. Nothing here derives one list from the other, so
			/// editing one leaves its partner as written.
			/// </summary>
			public static int[] ConfContinueMenuShopTrainerItems {
				get{
					return PageConfigurator[ConfContinueMenuShopTrainerItemsId];
				}
			}
			public static int[] ConfContinueMenuShopCoachItems {
				get{
					return PageConfigurator[ConfContinueMenuShopCoachItemsId];
				}
			}
			public static int[] ConfContinueMenuShopMentorItems {
				get{
					return PageConfigurator[ConfContinueMenuShopMentorItemsId];
				}
			}
			/// <summary>
			/// Four entries: the stat bar pieces and NavBarContentShop.
			/// </summary>
			public static int[] ConfContinueMenuShopInventoryItems {
				get{
					return PageConfigurator[ConfContinueMenuShopInventoryItemsId];
				}
			}
			/// <summary>
			/// Shares the stat bar pieces with the inventory screen above, but uses
			/// NavBarContentSharedBg and adds PageUIInventoryClosetContent. That page's hash is
			/// also a key in both MenuContentResources tables.
			/// </summary>
			public static int[] ConfInGameShopInventoryItems {
				get{
					return PageConfigurator[ConfInGameShopInventoryItemsId];
				}
			}			
			/// <summary>
			/// Same as ConfContinueMenuShopInventoryItems, except that NavBarContentSharedBg
			/// replaces NavBarContentShop. In the Menu scene the shared-background bar resolves to
			/// the navigation bar subsystem, while the shop bar resolves to the shop menu
			/// subsystem.
			/// </summary>
			public static int[] ConfContinueMenuShopInventoryItemsFromSlotMachine{				
				get{
					return PageConfigurator[ConfContinueMenuShopInventoryItemsFromSlotMachineId];
				}			
			}			
			/// <summary>
			/// The trainer list with InGameBackgroundMenuContent at the end instead of
			/// MainBackgroundMenuContent, as noted above ConfContinueMenuShopTrainerItems.
			/// </summary>
			public static int[] ConfContinueGameShopTrainerItems {				
				get{
					return PageConfigurator[ConfContinueGameShopTrainerItemsId];
				}			
			}			
			public static int[] ConfContinueGameShopCoachItems {				
				get{
					return PageConfigurator[ConfContinueGameShopCoachItemsId];
				}			
			}			
			public static int[] ConfContinueGameShopMentorItems {				
				get{
					return PageConfigurator[ConfContinueGameShopMentorItemsId];
				}			
			}
			public static int[] ConfShopItemGame {			
				get{
					return PageConfigurator[ConfShopItemGameId];
				}
			}
			/// <summary>
			/// Two entries only, PageNewGameContent and PlayerCustomizationBackButtonContent.
			/// ConfNewGame below holds the same two plus MainBackgroundMenuContent.
			/// </summary>
			public static int[] ConfNewGameMenu {			
				get{
					return PageConfigurator[ConfNewGameMenuId];
				}
			}
			/// <summary>
			/// Eight in-match entries: toolkit, commentary, commentary score, pacing, timing,
			/// drinks, medikit and the shared-background nav bar. ConfBreak is this set plus
			/// BreakContent. ConfMatchStart is this set plus InGameBackgroundMenuContent,
			/// PageMatchStartContent and UIInventoryButtonInGameContent, eleven entries in all.
			/// </summary>
			public static int[] ConfCommentary {			
				get{
					return PageConfigurator[ConfCommentaryId];
				}
			}
			/// <summary>
			/// BreakContent sits between TimingMenuContent and DrinksMenuContent. In the Game scene
			/// it resolves to the commentary subsystem path, like CommentaryMenuContent.
			/// </summary>
			public static int[] ConfBreak {			
				get{
					return PageConfigurator[ConfBreakId];
				}
			}			
			/// <summary>
			/// A single entry, InGamePauseMenuContent, which maps to the commentary subsystem path
			/// in the Game scene.
			/// </summary>
			public static int[] ConfMatchPause{			
				get{
					return PageConfigurator[ConfMatchPauseId];
				}			
			}
			/// <summary>
			/// Four entries: RewardContent, StatBarContent, the shared-background nav bar and the
			/// in-game background. There is no back or shop button.
			/// </summary>
			public static int[] ConfMatchReward {			
				get{
					return PageConfigurator[ConfMatchRewardId];
				}			
			}
			public static int[] ConfMatchStart {			
				get{
					return PageConfigurator[ConfMatchStartId];
				}
			}
			/// <summary>
			/// The game-side end-of-day recap: PageEndDayRecapGameContent with StatBarContent, the
			/// in-game background and the shared nav bar. ConfEndDayRecap instead uses
			/// PageEndDayRecapContent with all three stat bar pieces and the main background.
			/// </summary>
			public static int[] ConfEndDayGameRecap {			
				get{
					return PageConfigurator[ConfEndDayGameRecapId];
				}
			}
			/// <summary>
			/// ConfStatus and ConfContract share five entries and differ only in their page,
			/// PageStatusMenuContent or PageContractMenuContent.
			/// </summary>
			public static int[] ConfStatus {			
				get{
					return PageConfigurator[ConfStatusId];
				}
			}
			public static int[] ConfContract {			
				get{
					return PageConfigurator[ConfContractId];
				}
			}
			public static int[] ConfCredits {				
				get{
					return PageConfigurator[ConfCreditsId];
				}
			}			
			/// <summary>
			/// Identical to ConfCredits, except that the last entry is InGameBackgroundMenuContent
			/// instead of MainBackgroundMenuContent.
			/// </summary>
			public static int[] ConfCreditsGame {				
				get{
					return PageConfigurator[ConfCreditsGameId];
				}
			}					
			
			public static int[] ConfNewGame {			
				get{
					return PageConfigurator[ConfNewGameId];
				}
			}

			/// <summary>
			/// Five entries: the stat bar pieces, the shared-background nav bar and the main
			/// background, with no page of its own. In the Menu scene, looking each up with
			/// MenuSubsistem.GetSubsistemID gives the top bar path three times, the navigation bar
			/// path once, and null for MainBackgroundMenuContent, which the menu subsystem table
			/// doesn't hold. In the Game scene, that last entry gives the background subsystem
			/// path.
			/// </summary>
			public static int[] ConfBar {			
				get{
					return PageConfigurator[ConfBarId];
				}
			}
			/// <summary>
			/// The stat bar and back button, the shared nav bar and the main background;
			/// ConfShopTemplateGame swaps in the in-game background. Neither includes
			/// StatBarShopButtonMenuContent.
			/// </summary>
			public static int[] ConfShopTemplate {			
				get{
					return PageConfigurator[ConfShopTemplateId];
				}
			}
			public static int[] ConfShopTemplateGame {			
				get{
					return PageConfigurator[ConfShopTemplateGameId];
				}
			}
			/// <summary>
			/// Six entries. PageMatchSelectorContent maps to the match selector subsystem in the
			/// Menu scene; it has no entry in the Game table, so it gives null there.
			/// </summary>
			public static int[] ConfMatchSelector {			
				get{
					return PageConfigurator[ConfMatchSelectorId];
				}
			}
			/// <summary>
			/// Despite the property name, this reads ConfTrainEndId, which is hashed from
			/// "ConfTrainEnd". It has four entries, ending in PageEndTrainRecapContent.
			/// </summary>
			public static int[] ConfTrainingEnd {			
				get{
					return PageConfigurator[ConfTrainEndId];
				}
			}
			/// <summary>
			/// A single entry, InGameMessageContent, the same content that opens all three
			/// ConfMatchAction lists below.
			/// </summary>
			public static int[] ConfTrainStart {			
				get{
					return PageConfigurator[ConfTrainStartId];
				}			
			}
			/// <summary>
			/// The three action screens share InGameMessageContent and NavBarContentSharedBg. The
			/// match one adds InGameScoreMenuContent, the training one adds
			/// TrainingInfoMenuContent, and the tutorial one adds nothing more.
			/// </summary>
			public static int[] ConfMatchAction {			
				get{
					return PageConfigurator[ConfMatchActionId];
				}			
			}
			public static int[] ConfMatchActionTraining {			
				get{
					return PageConfigurator[ConfMatchActionTrainingId];
				}			
			}	
			public static int[] ConfMatchActionTutorial {			
				get{
					return PageConfigurator[ConfMatchActionTutorialId];
				}
			}
			
			/// <summary>
			/// ConfTrainingMenu has five entries ending in PageTrainingContent, and
			/// ConfTrainingGame adds InGameBackgroundMenuContent. PageTrainingContent resolves to
			/// the match selector subsystem in the Menu scene but to the training subsystem in the
			/// Game scene.
			/// </summary>
			public static int[] ConfTrainingMenu {			
				get{
					return PageConfigurator[ConfTrainingMenuId];
				}
			}
			public static int[] ConfTrainingGame {			
				get{
					return PageConfigurator[ConfTrainingGameId];
				}
			}
			
			/// <summary>
			/// The drinks shop screen: the stat bar pieces, ShopMenuContent, NavBarContentShop and
			/// DrinksShopMenuContent, with no background entry.
			/// </summary>
			public static int[] ConfGameShopItemsDrink {			
				get{
					return PageConfigurator[ConfGameShopItemsDrinkId];
				}
			}

			/// <summary>
			/// Six entries, including PageSoccerCabinetMenuContent. Neither MenuSubsistem table
			/// holds that hash, so GetSubsistemID returns null for it in either scene.
			/// </summary>
			public static int[] ConfSoccerCabinet {				
				get{
					return PageConfigurator[ConfSoccerCabinetId];
				}
			}

			#region multiplayer
			/// <summary>
			/// All six multiplayer screens carry the same five shared entries (the stat bar pieces,
			/// the shared nav bar and the main background) plus one page each. In
			/// ConfPageMultiplayerMatchesSendData the page comes after the background rather than
			/// before it.
			/// </summary>
			public static int[] ConfPageMultiplayerMenu {				
				get{
					return PageConfigurator[ConfPageMultiplayerMenuId];
				}
			}
			/// <summary>
			/// Its page is MultiplayerChooseGameContent, which, unlike the other multiplayer pages,
			/// has no entry in the menu subsystem table.
			/// </summary>
			public static int[] ConfPageMultiplayerGameChoose {				
				get{
					return PageConfigurator[ConfPageMultiplayerGameChooseId];
				}
			}

			public static int[] ConfPageMultiplayerRandomOpponent {				
				get{
					return PageConfigurator[ConfPageMultiplayerRandomOpponentId];
				}
			}

			public static int[] ConfPageMultiplayerFacebookFriends {				
				get{
					return PageConfigurator[ConfPageMultiplayerFacebookFriendsId];
				}
			}

			public static int[] ConfPageMultiplayerMatchesInProgress {				
				get{
					return PageConfigurator[ConfPageMultiplayerMatchesInProgressId];
				}
			}

			/// <summary>
			/// Its page is PageMultiplayerWaitSendResultsContent, which the menu subsystem table
			/// maps to the multiplayer path.
			/// </summary>
			public static int[] ConfPageMultiplayerMatchesSendData {				
				get{
					return PageConfigurator[ConfPageMultiplayerMatchesSendDataId];
				}
			}





			#endregion
			/// <summary>
			/// Looks up a configuration by raw id, for callers that hold an int rather than using a
			/// property. The id fields are private, so a caller has to hash the same string:
			/// GetConfigurator("ConfDayRecap".GetHashCode()) returns the same array that
			/// ConfDayRecap returns. An unknown id throws KeyNotFoundException instead of returning
			/// null the way the two lookup methods further down do.
			/// </summary>
			public static int[] GetConfigurator(int configuratorId){
				return PageConfigurator[configuratorId];
			}

			/// <summary>
			/// ConfDailyEvent and ConfDailyEventGame share five entries, both including
			/// MainBackgroundMenuContent. They differ only in the final page, PageDailyEventContent
			/// or PageDailyEventGameContent.
			/// </summary>
			public static int[] ConfDailyEvent {			
				get{
					return PageConfigurator[ConfDailyEventId];
				}
			}
			public static int[] ConfDailyEventGame {			
				get{
					return PageConfigurator[ConfDailyEventGameId];
				}
			}

		}
		/// <summary>
		/// Maps content hashes to subsystem path strings, with one table for the Menu scene and one
		/// for the Game scene. UpdateCurrentConfigurator picks the table from the loaded scene's
		/// name and GetSubsistemID reads from it, so the first must run before the second. The same
		/// hash can map to different paths by scene: "StatBarContent" gives
		/// "MENU_SUBSISTEMS/TOP_BAR_SUBSISTEM" in Menu and "GAME_SUBSISTEMS/TOP_BAR_GAME_SUBSISTEM"
		/// in Game.
		/// </summary>
		public static class MenuSubsistem{
			/// <summary>
			/// These paths are static readonly and initialize in textual order, so they must stay
			/// above the two tables that use them. If they were moved below, the tables would
			/// capture null instead of the paths.
			/// </summary>
			public static readonly string subsistemNavigationBar = "MENU_SUBSISTEMS/NAVIGATION_BAR_SUBSISTEM";
			public static readonly string subsistemNewGame = "MENU_SUBSISTEMS/NEW_GAME_SUBSISTEM";
			public static readonly string subsistemSlotMachine = "MENU_SUBSISTEMS/SLOT_MACHINE_SUBSISTEM";
			public static readonly string subsistemShopInapp = "MENU_SUBSISTEMS/SHOP_INAPP_SUBSISTEM";
			public static readonly string subsistemShopMenu = "MENU_SUBSISTEMS/SHOP_MENU_SUBSISTEM";
			public static readonly string subsistemMainMenu = "MENU_SUBSISTEMS/MAIN_MENU_SUBSISTEM";
			public static readonly string subsistemMatchSelector = "MENU_SUBSISTEMS/MATCH_SELECTOR_SUBSISTEM";
			public static readonly string subsistemTopStatusBar = "MENU_SUBSISTEMS/TOP_BAR_SUBSISTEM";
			public static readonly string subsistemContractsMenu = "MENU_SUBSISTEMS/CONTRACTS_SUBSISTEM";
			public static readonly string subsistemStatusMenu = "MENU_SUBSISTEMS/STATUS_SUBSISTEM";
			public static readonly string subsistemCalendarMenu = "MENU_SUBSISTEMS/CALENDAR_SUBSISTEM";
			public static readonly string subsistemMultiplayerMenu = "MENU_SUBSISTEMS/MULTIPLAYER_SUBSISTEM";

			//Game
			public static readonly string subsistemNavigationBarGame = "GAME_SUBSISTEMS/NAV_BAR_GAME_SUBSISTEM";
			/// <summary>
			/// The commentary path collects seven contents in the Game table, including
			/// PageMatchStartContent, BreakContent and InGamePauseMenuContent.
			/// InGamePacingMenuContent, though listed in ConfCommentary, has no key in either table
			/// and resolves to null.
			/// </summary>
			public static readonly string subsistemCommentaryGame = "GAME_SUBSISTEMS/COMMENTARY_SUBSISTEM";
			public static readonly string subsistemShopGame = "GAME_SUBSISTEMS/SHOP_GAME_SUBSISTEM";
			/// <summary>
			/// Holds the same string as subsistemShopInapp, with a MENU_SUBSISTEMS prefix unlike
			/// the other game paths, so the IAP pages resolve to one path in both scenes.
			/// </summary>
			public static readonly string subsistemShopInappGame = "MENU_SUBSISTEMS/SHOP_INAPP_SUBSISTEM";
			public static readonly string subsistemRecapGame = "GAME_SUBSISTEMS/RECAP_SUBSISTEM";
			public static readonly string subsistemTrainingGame = "GAME_SUBSISTEMS/TRAINING_SUBSISTEM";
			public static readonly string subsistemToolkitGame = "GAME_SUBSISTEMS/TOOLKIT_SUBSISTEM";
			public static readonly string subsistemTopbarGame = "GAME_SUBSISTEMS/TOP_BAR_GAME_SUBSISTEM";
			/// <summary>
			/// Three background contents map here in the Game table, including
			/// MainBackgroundMenuContent, which the Menu table leaves out.
			/// </summary>
			public static readonly string subsistemBackgroundGame = "GAME_SUBSISTEMS/BACKGROUND_SUBSISTEM";

			/// <summary>
			/// Points at SubsistemConfiguratorMenu or SubsistemConfiguratorGame once
			/// UpdateCurrentConfigurator has run in a scene named Menu or Game. It starts null, and
			/// while it is null GetSubsistemID throws NullReferenceException on its ContainsKey
			/// call.
			/// </summary>
			private static Dictionary<int,string> currentSubsistemConfigurator = null;
			//MENU
			private static readonly Dictionary<int,string> SubsistemConfiguratorMenu = new Dictionary<int,string>(){ 
				//NAVBAR SUBSISTEM
				{"NavBarContentSharedBg".GetHashCode(),subsistemNavigationBar},
				{"NavBarContentHome".GetHashCode(),subsistemNavigationBar},
				//Slot machine Subsistem
				{"SlotMachineContent".GetHashCode(),subsistemSlotMachine},
				{"PageInfoSlotMachinePrizesContent".GetHashCode(),subsistemSlotMachine},
				//New game subsistem
				{"PageNewGameContent".GetHashCode(),subsistemNewGame},
				{"PlayerCustomizationBackButtonContent".GetHashCode(),subsistemNewGame},
				//Shop inapp subsistem
				{"PageSelectionIAPContent".GetHashCode(),subsistemShopInapp},
				{"PageGoldIAP".GetHashCode(),subsistemShopInapp},
				{"PageMoneyIAP".GetHashCode(),subsistemShopInapp},
				//Shop Menu subsistem
				{"NavBarContentShop".GetHashCode(),subsistemShopMenu},
				{"ShopMenuContent".GetHashCode(),subsistemShopMenu},
				{"StampContent".GetHashCode(),subsistemShopMenu},
				//Main Menu subsistem
				{"MainMenuContent".GetHashCode(),subsistemMainMenu},
				{"CompanyCreditsMenuContent".GetHashCode(),subsistemMainMenu},
				{"OptionsMenuContent".GetHashCode(),subsistemMainMenu},
				//StatusMenu
				{"PageStatusMenuContent".GetHashCode(),subsistemStatusMenu},
				{"PageSeasonContent".GetHashCode(),subsistemStatusMenu},
				{"PageRelationContent".GetHashCode(),subsistemStatusMenu},
				{"PageStatisticsMenuContent".GetHashCode(),subsistemStatusMenu},
				{"PageCareerContent".GetHashCode(),subsistemStatusMenu},
				{"PageAchivementContent".GetHashCode(),subsistemStatusMenu},
				{"PageZeroHeroContent".GetHashCode(),subsistemStatusMenu},
				//CalendarMenu
				{"PageDayRecapContent".GetHashCode(),subsistemCalendarMenu},
				{"PageEndDayRecapContent".GetHashCode(),subsistemCalendarMenu},
				{"PageContinueMenuStadiumContent".GetHashCode(),subsistemCalendarMenu},
				//Contracts
				{"PageSponsorContent".GetHashCode(),subsistemContractsMenu},
				{"PageContinueMenuContractContent".GetHashCode(),subsistemContractsMenu},
				{"PageYourContractContent".GetHashCode(),subsistemContractsMenu},
				{"PageAgentGeneralContent".GetHashCode(),subsistemContractsMenu},
				{"PageContractMenuContent".GetHashCode(),subsistemContractsMenu},				
				{"PageAgentContent".GetHashCode(),subsistemContractsMenu},				
				{"PageAgentSearchContent".GetHashCode(),subsistemContractsMenu},				
				{"PageAgentNegotiationContent".GetHashCode(),subsistemContractsMenu},					
				//Selector Selector
				{"PageMatchSelectorContent".GetHashCode(),subsistemMatchSelector},
				{"PageDailyEventContent".GetHashCode(),subsistemMatchSelector},
				{"PopupSkill".GetHashCode(),subsistemMatchSelector},
				{"PageTrainingContent".GetHashCode(),subsistemMatchSelector},
				//StatusBar Selector
				{"StatBarContent".GetHashCode(),subsistemTopStatusBar},
				{"StatBarBackButtonMenuContent".GetHashCode(),subsistemTopStatusBar},
				{"StatBarShopButtonMenuContent".GetHashCode(),subsistemTopStatusBar},
				//MULTIPLAYER
				{"PageMultiplayerMenuContent".GetHashCode(),subsistemMultiplayerMenu},
				{"PageMultiplayerFacebookFriendsContent".GetHashCode(),subsistemMultiplayerMenu},
				{"PageMultiplayerRandomOpponentContent".GetHashCode(),subsistemMultiplayerMenu},
				{"PageMultiplayerMatchesInProgressContent".GetHashCode(),subsistemMultiplayerMenu},
				{"PageMultiplayerWaitSendResultsContent".GetHashCode(),subsistemMultiplayerMenu},
				{"MultiplayerLoadingContent".GetHashCode(),subsistemMultiplayerMenu},



			};

			//GAME
			private static readonly Dictionary<int,string> SubsistemConfiguratorGame = new Dictionary<int,string>(){ 
				//NAVBAR GAME SUBSISTEM
				{"NavBarContentSharedBg".GetHashCode(),subsistemNavigationBarGame},
				{"InGameScoreMenuContent".GetHashCode(),subsistemNavigationBarGame},
				{"PagePowerUpSelectorContent".GetHashCode(),subsistemNavigationBarGame},
				//COMMENTARY GAME SUBSISTEM
				{"CommentaryMenuContent".GetHashCode(),subsistemCommentaryGame},
				{"CommentaryScoreMenuContent".GetHashCode(),subsistemCommentaryGame},
				{"TimingMenuContent".GetHashCode(),subsistemCommentaryGame},
				{"PageMatchStartContent".GetHashCode(),subsistemCommentaryGame},
				{"BreakContent".GetHashCode(),subsistemCommentaryGame},
				{"InGamePauseMenuContent".GetHashCode(),subsistemCommentaryGame},
				{"PageMatchEndContent".GetHashCode(),subsistemCommentaryGame},
				//SHOP GAME SUBSISTEM
				{"NavBarContentShop".GetHashCode(),subsistemShopGame},
				{"ShopMenuContent".GetHashCode(),subsistemShopGame},
				//SHOP INAPP GAME SUBSITEM
				{"PageSelectionIAPContent".GetHashCode(),subsistemShopInappGame},
				{"PageGoldIAP".GetHashCode(),subsistemShopInappGame},
				{"PageMoneyIAP".GetHashCode(),subsistemShopInappGame},
				//RECAP GAME SUBSITEM
				{"PageEndDayRecapGameContent".GetHashCode(),subsistemRecapGame},
				{"RewardContent".GetHashCode(),subsistemRecapGame},
				//TRAINING GAME SUBSITEM
				{"PageEndTrainRecapContent".GetHashCode(),subsistemTrainingGame},
				{"PageTrainingContent".GetHashCode(),subsistemTrainingGame},
				//TOOLKIT GAME SUBSITEM
				{"InGameToolkitContent".GetHashCode(),subsistemToolkitGame},
				{"InGameBuyChanceContent".GetHashCode(),subsistemToolkitGame},
				{"DrinksMenuContent".GetHashCode(),subsistemToolkitGame},
				{"MedikitMenuContent".GetHashCode(),subsistemToolkitGame},
				{"UIInventoryButtonInGameContent".GetHashCode(),subsistemToolkitGame},
				//TOPBAR GAME SUBSISTEM
				{"StatBarContent".GetHashCode(),subsistemTopbarGame},
				{"StatBarShopButtonMenuContent".GetHashCode(),subsistemTopbarGame},
				{"StatBarBackButtonMenuContent".GetHashCode(),subsistemTopbarGame},
				//BACKGROUND GAME SUBSYSTEM
				{"InGameBackgroundMenuContent".GetHashCode(),subsistemBackgroundGame},
				{"LoadingBackgroundMenuContent".GetHashCode(),subsistemBackgroundGame},
				{"MainBackgroundMenuContent".GetHashCode(),subsistemBackgroundGame}
			};
			//setta il current subsistem configurator idoneo allo scene attuale
			public static void UpdateCurrentConfigurator(){
				// Application.loadedLevelName gives the active scene's name. Uppercasing it lets
				// the Scenes names "Menu" and "Game" match the cases below, whatever their
				// capitalization.
				string loadedScene = Application.loadedLevelName.ToUpper();
				// Only MENU and GAME change the table. Any other scene, such as Intro, Loading or
				// EMPTY, matches no case and leaves the previous table in place, or null if none
				// was set yet. So running this in the Loading scene after Game keeps the game
				// table active.
				switch(loadedScene){
				case "MENU":
					currentSubsistemConfigurator = SubsistemConfiguratorMenu;
					break;
				case "GAME":
					currentSubsistemConfigurator = SubsistemConfiguratorGame;
					break;
				}
			}
			/// <summary>
			/// Returns the subsystem path for a content hash from the current table, or null when
			/// the table has no such key. For example, in the Game scene
			/// GetSubsistemID("PageDayRecapContent".GetHashCode()) returns null, because only the
			/// menu table has that key; in the Menu scene it returns
			/// "MENU_SUBSISTEMS/CALENDAR_SUBSISTEM". A null result is an ordinary outcome, so
			/// callers must check for it.
			/// </summary>
			public static string GetSubsistemID(int menuContentID){				
				return currentSubsistemConfigurator.ContainsKey(menuContentID) ? currentSubsistemConfigurator[menuContentID]:
					null;
			}	
		}

		/// <summary>
		/// Maps content and popup hashes to resource path strings, again with a Menu table and a
		/// Game table. UpdateCurrentConfigurator chooses the table and GetMenuContentsResourcePath
		/// reads it. The same key can give different paths by scene: "PopupContent" resolves to
		/// "MENU_CONTENT_PREFAB/PopUpMenuIAPMessagePrefab" in Menu and to
		/// "GAME_CONTENT_PREFAB/PopUpMenuMessagePrefab" in Game. The public constants hold paths
		/// for direct use. Because they are const, their values are copied into each reading site
		/// at compile time, so an edit needs a rebuild of the code that reads them.
		/// </summary>
		public static class MenuContentResources{
			/// <summary>
			/// Several table entries below repeat these paths as string literals instead of naming
			/// the constant. Editing a constant here changes what code reading that constant gets,
			/// but not what GetMenuContentsResourcePath returns for the matching key.
			/// </summary>
			public const string popupContentChooseMenuPrefab = "MENU_CONTENT_PREFAB/PopUpStaffUpgradePrefab";
			public const string popupSkill = "MENU_CONTENT_PREFAB/PopUpSkillPrefab";
			public const string PopupEventStoryIndicator = "MENU_CONTENT_PREFAB/PopUpStoryIndicatorPrefab";
			public const string PopupEventIndicator = "MENU_CONTENT_PREFAB/PopUpIndicatorPrefab";
			public const string PopupEventSimple = "MENU_CONTENT_PREFAB/PopUpEventSimplePrefab";
			public const string PopupEventChooseWithCharaMenu = "MENU_CONTENT_PREFAB/PopUpEventChooseCharacterPrefab";
			public const string NewPopupContentChooseWithIcon = "MENU_CONTENT_PREFAB/NewPopupContentChooseWithIconPrefab";
			public const string PopupNegotiation = "MENU_CONTENT_PREFAB/ContractNegotiationPopUp";
			public const string SlotMachinePopupContentChooseWithIcon = "MENU_CONTENT_PREFAB/SlotMachinePopupContentChooseWithIcon";

			//MENU
			public const string PopupContentChooseWithCharaMenu = "MENU_CONTENT_PREFAB/PopUpCharacterPrefab";
			/// <summary>
			/// The Menu table's value for "PopupContent". The Game table uses PopupContentGame
			/// instead, a different resource under GAME_CONTENT_PREFAB.
			/// </summary>
			public const string PopupContent = "MENU_CONTENT_PREFAB/PopUpMenuIAPMessagePrefab";
			public const string PopupContentChooseMenu = "MENU_CONTENT_PREFAB/PopUpMenuPrefab";
			public const string PopupEventNewspaper = "MENU_CONTENT_PREFAB/PopUpNewspaperPrefab";
			public const string PopupContentOk = "MENU_CONTENT_PREFAB/PopUpOkMenuPrefab";
			public const string PopupEventStory = "MENU_CONTENT_PREFAB/PopUpStoryPrefab";	
			public const string IncreaseRelationPopUp = "MENU_CONTENT_PREFAB/IncreaseRelationPopUp";
			public const string PopupEventWinCompetition = "MENU_CONTENT_PREFAB/PopupEventWinCompetition";
			/// <summary>
			/// PageUIInventoryClosetPrefab and PageUIInventoryClosetGamePrefab hold the same path,
			/// which is also the value both tables give "PageUIInventoryClosetContent".
			/// </summary>
			public const string PageUIInventoryClosetPrefab = "MENU_CONTENT_PREFAB/UIInventoryClosetContent";			
			public const string CreditsMenuContentPrefab = "MENU_CONTENT_PREFAB/CreditsMenuContent";
			public const string MainBackgroundContentPrefab = "MENU_CONTENT_PREFAB/MainBackgroundContent";
			public const string PageMultiplayerMenuContentPrefab = "MENU_CONTENT_PREFAB/PageMultiplayerMenuContentPrefab";
			//GAME
			public const string PopupContentChooseWithCharaMenuGame = "MENU_CONTENT_PREFAB/PopUpCharacterPrefab";
			/// <summary>
			/// The constants in this GAME group mix both folder prefixes. Some point under
			/// GAME_CONTENT_PREFAB; others repeat a MENU_CONTENT_PREFAB path already held by a menu
			/// constant, for example PopupEventSimpleGame equals PopupEventSimple.
			/// </summary>
			public const string PopupEventTrainTutorialGame = "GAME_CONTENT_PREFAB/PopUpEventTrainTutorialPrefab";
			public const string PopupEventSimpleGame = "MENU_CONTENT_PREFAB/PopUpEventSimplePrefab";
			/// <summary>
			/// PopupContentChooseGame1 and PopupContentChooseGame2 point at different resources.
			/// The Game table maps the "PopupContentChooseGame" key to the first, while the
			/// second's path matches that table's "PopupContentChooseMenu" entry.
			/// </summary>
			public const string PopupContentChooseGame1 = "GAME_CONTENT_PREFAB/PopUpGamePrefab";			
			public const string PopupContentGame = "GAME_CONTENT_PREFAB/PopUpMenuMessagePrefab";
			public const string PopupContentChooseGame2 = "MENU_CONTENT_PREFAB/PopUpMenuPrefab";
			public const string PopupEventNewspaperGame = "MENU_CONTENT_PREFAB/PopUpNewspaperPrefab";
			public const string PopupContentOkGame = "MENU_CONTENT_PREFAB/PopUpOkMenuPrefab";
			/// <summary>
			/// popupContentChooseGame, with a lowercase p, is a different member from the
			/// PopupContentChooseGame key. It holds the staff upgrade path, the value both tables
			/// give the "PopupContentChooseWithIconMenu" key.
			/// </summary>
			public const string popupContentChooseGame = "MENU_CONTENT_PREFAB/PopUpStaffUpgradePrefab";
			public const string NewPopupContentChooseWithIconGame = "MENU_CONTENT_PREFAB/NewPopupContentChooseWithIconPrefab";
			public const string PopupEventStoryIndicatorGame = "MENU_CONTENT_PREFAB/PopUpStoryIndicatorPrefab";
			public const string PopupEventTicketQuestGame = "GAME_CONTENT_PREFAB/PopUpEventTicketQuest";
			public const string PopupEventStoryGame = "MENU_CONTENT_PREFAB/PopUpStoryPrefab";			
			public const string PopupEventChooseWithCharaGame = "MENU_CONTENT_PREFAB/PopUpEventChooseCharacterPrefab";
			public const string PageWonCupContentPrefab = "GAME_CONTENT_PREFAB/PageWonCupContent";
			public const string CreditsMenuContentGamePrefab = "MENU_CONTENT_PREFAB/CreditsMenuContent";
			/// <summary>
			/// Several game keys differ from their constant names. The Game table stores this path
			/// under "DribblingArrowMenuContent", UiWIndPrefab under "WindUIContent", and
			/// PageInterceptQTEContentPrefab under "PageInterceptQTEEventContent". The key to hash
			/// is the MenuContentsId value, not the constant's name.
			/// </summary>
			public const string DribblingArrowContentPrefab = "GAME_CONTENT_PREFAB/DribblingArrowContent";
			public const string TackleUIContentPrefab = "GAME_CONTENT_PREFAB/TackleUIContent";
			public const string PageDailyEventGameContentPrefab = "GAME_CONTENT_PREFAB/PageDailyEventGameContent";
			public const string TicketQuestContentPrefab = "GAME_CONTENT_PREFAB/TicketQuestContent";
			public const string TrainingMenuInfoPrefab = "GAME_CONTENT_PREFAB/TrainingMenuInfo";		
			public const string InGameTimerContentPrefab = "GAME_CONTENT_PREFAB/InGameTimerContent";
			public const string PageInterceptQTEContentPrefab = "GAME_CONTENT_PREFAB/PageInterceptQTEContent";
			public const string InGameMessagePrefab = "GAME_CONTENT_PREFAB/InGameMessage";
			public const string UiWIndPrefab = "GAME_CONTENT_PREFAB/UiWInd";
			public const string MinigameBallEntranceContentPrefab = "GAME_CONTENT_PREFAB/MinigameBallEntranceContent";
			public const string PacingMenuContentPrefab = "GAME_CONTENT_PREFAB/PacingMenuContent";
			public const string PagePowerUpBananaEventContentPrefab = "GAME_CONTENT_PREFAB/PagePowerUpBananaEventContent";
			/// <summary>
			/// Stored in the Game table under "PagePowerShootEventContent"; the banana constant
			/// above is stored under "PageBananaShootEventContent".
			/// </summary>
			public const string PagePowerUpShootEventContentPrefab = "GAME_CONTENT_PREFAB/PagePowerUpPowerEventContent";
			public const string PageUIInventoryClosetGamePrefab = "MENU_CONTENT_PREFAB/UIInventoryClosetContent";			
			public const string StampContentPrefab = "GAME_CONTENT_PREFAB/Stamp";			
							
			/// <summary>
			/// UpdateCurrentConfigurator sets this to one of the two tables below. It stays null
			/// until that method runs in a Menu or Game scene, and while it is null
			/// GetMenuContentsResourcePath throws NullReferenceException.
			/// </summary>
			private static Dictionary<int,string> currentMenuContentResourcesConfigurator = null;
			/// <summary>
			/// The Menu-scene table, keyed by hashes of PopupContentsId or MenuContentsId values. A
			/// popup listed only in the game table, such as "PopupEventTicketQuest" or
			/// "PopupContentChooseGame", gives null here. Keys must stay distinct, or static
			/// initialization throws.
			/// </summary>
			private static readonly Dictionary<int,string> MenuContentResourcesConfigurator =  new Dictionary<int,string>(){ 
				{"PopupSkill".GetHashCode(), popupSkill},
				{"PopupEventStoryIndicator".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpStoryIndicatorPrefab"},
				{"PopupEventIndicator".GetHashCode(),PopupEventIndicator},
				{"PopupEventSimple".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpEventSimplePrefab"},
				{"PopupEventChooseWithCharaMenu".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpEventChooseCharacterPrefab"},
				{"NewPopupContentChooseWithIcon".GetHashCode(),"MENU_CONTENT_PREFAB/NewPopupContentChooseWithIconPrefab"},
				{"PopupNegotiation".GetHashCode(),PopupNegotiation},
				{"SlotMachinePopupContentChooseWithIcon".GetHashCode(),SlotMachinePopupContentChooseWithIcon},
				//MENU
				{"PopupContentChooseWithCharaMenu".GetHashCode(), "MENU_CONTENT_PREFAB/PopUpCharacterPrefab"},
				{"PopupContent".GetHashCode(),PopupContent},
				{"PopupContentChooseMenu".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpMenuPrefab"},
				{"PopupEventNewspaper".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpNewspaperPrefab"},				
				{"PopupContentOk".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpOkMenuPrefab" },
				{"PopupEventStory".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpStoryPrefab"},
				{"IncreaseRelationPopUp".GetHashCode(),IncreaseRelationPopUp},
				{"PopupEventWinCompetition".GetHashCode(),PopupEventWinCompetition},
				{"PageUIInventoryClosetContent".GetHashCode() ,"MENU_CONTENT_PREFAB/UIInventoryClosetContent"},
				{"CreditsMenuContent".GetHashCode(), "MENU_CONTENT_PREFAB/CreditsMenuContent"},
				{"MainBackgroundMenuContent".GetHashCode(),MainBackgroundContentPrefab},
				{"PopupContentChooseWithIconMenu".GetHashCode(), "MENU_CONTENT_PREFAB/PopUpStaffUpgradePrefab"},
				{"PageMultiplayerMenuContent".GetHashCode(),PageMultiplayerMenuContentPrefab}
				
			};
			/// <summary>
			/// The Game-scene table. It has no "MainBackgroundMenuContent" key, so that content's
			/// path is found only in the Menu scene, while "StampContent" resolves only here, to
			/// StampContentPrefab.
			/// </summary>
			private static readonly Dictionary<int,string> GameContentResourcesConfigurator =  new Dictionary<int,string>(){				
				//GAME
				{"PopupContentChooseWithCharaMenu".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpCharacterPrefab"},
				{"PopupEventTrainTutorial".GetHashCode(),PopupEventTrainTutorialGame},
				{"PopupEventSimple".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpEventSimplePrefab"},
				{"PopupContentChooseGame".GetHashCode(),PopupContentChooseGame1},
				{"PopupContent".GetHashCode(),PopupContentGame},
				{"PopupContentChooseMenu".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpMenuPrefab"},
				{"PopupEventNewspaper".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpNewspaperPrefab"},
				{"PopupContentOk".GetHashCode(), "MENU_CONTENT_PREFAB/PopUpOkMenuPrefab"},
				{"PopupContentChooseWithIconMenu".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpStaffUpgradePrefab"},
				{"NewPopupContentChooseWithIcon".GetHashCode(),"MENU_CONTENT_PREFAB/NewPopupContentChooseWithIconPrefab"},
				{"PopupEventStoryIndicator".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpStoryIndicatorPrefab"},
				{"PopupEventStory".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpStoryPrefab"},
				{"PopupEventTicketQuest".GetHashCode(),PopupEventTicketQuestGame},
				{"PopupEventChooseWithCharaMenu".GetHashCode(),"MENU_CONTENT_PREFAB/PopUpEventChooseCharacterPrefab"},
				{"PageWonCupContent".GetHashCode(),PageWonCupContentPrefab},
				{"DribblingArrowMenuContent".GetHashCode(),DribblingArrowContentPrefab},
				{"TackleUIContent".GetHashCode(),TackleUIContentPrefab},
				{"PageDailyEventGameContent".GetHashCode(),PageDailyEventGameContentPrefab},
				{"TicketQuestMenuContent".GetHashCode(),TicketQuestContentPrefab},
				{"TrainingInfoMenuContent".GetHashCode(),TrainingMenuInfoPrefab},
				{"InGameTimerContent".GetHashCode(),InGameTimerContentPrefab},
				{"PageInterceptQTEEventContent".GetHashCode(),PageInterceptQTEContentPrefab},
				{"InGameMessageContent".GetHashCode(),InGameMessagePrefab},
				{"WindUIContent".GetHashCode(),UiWIndPrefab},
				{"MinigameBallEntranceContent".GetHashCode(),MinigameBallEntranceContentPrefab },
				{"InGamePacingMenuContent".GetHashCode(),PacingMenuContentPrefab},
				{"PageBananaShootEventContent".GetHashCode(), PagePowerUpBananaEventContentPrefab},
				{"PagePowerShootEventContent".GetHashCode(), PagePowerUpShootEventContentPrefab},
				{"PageUIInventoryClosetContent".GetHashCode() ,"MENU_CONTENT_PREFAB/UIInventoryClosetContent"},
				{"CreditsMenuContent".GetHashCode(), "MENU_CONTENT_PREFAB/CreditsMenuContent"},
				{"StampContent".GetHashCode(), StampContentPrefab}
			};
			
			/// <summary>
			/// The same scene switch as MenuSubsistem.UpdateCurrentConfigurator, but for this
			/// class's own field. The two are independent, so code that changes scene has to call
			/// both for both lookups to follow the new scene.
			/// </summary>
			public static void UpdateCurrentConfigurator(){
				string loadedScene = Application.loadedLevelName.ToUpper();
				switch(loadedScene){
				case "MENU":
					currentMenuContentResourcesConfigurator = MenuContentResourcesConfigurator;
					break;
				case "GAME":
					currentMenuContentResourcesConfigurator = GameContentResourcesConfigurator;
					break;
				}
			}
			
			
			/// <summary>
			/// Returns the resource path for a content or popup hash from the current table, or
			/// null when it is absent. In the Menu scene,
			/// GetMenuContentsResourcePath(PopupContentsId.PopupSkill.GetHashCode()) returns
			/// "MENU_CONTENT_PREFAB/PopUpSkillPrefab"; in the Game scene the same call returns
			/// null.
			/// </summary>
			public static string GetMenuContentsResourcePath(int contentId){				
				return currentMenuContentResourcesConfigurator.ContainsKey(contentId) ? currentMenuContentResourcesConfigurator[contentId] : null;
			}
		}
		public static class LoadingScreen{
			public const string splashScreen = "splash-1";
			public const string mainBG = "MainBG";
			public const string screenBeforTrain = "";
		};
		/// <summary>
		/// Match tuning constants. All are const, so their values are compiled into each place that
		/// reads them.
		/// </summary>
		public static class Match{
			/// <summary>
			/// ActionTimingFast, 0.055, is exactly half of ActionTimingNormal, 0.11.
			/// ActionTimingSlow, 0.5, is a little over four and a half times the normal value.
			/// </summary>
			public const float ActionTimingNormal = 0.11f;
			public const float ActionTimingFast = 0.055f;
			public const float ActionTimingSlow = 0.5f;
			/// <summary>
			/// Pacing values rise from 0.4 through 0.7 to 1.0, and the action counts with matching
			/// names below rise too, 3, 6 and 8. The last of these is spelled maxPacingAction,
			/// singular.
			/// </summary>
			public const float PacingMin = 0.4f; 
			public const float PacingMedium = 0.7f;
			public const float PacingMax = 1.0f;
			public const int minPacingActions = 3;
			public const int mediumPacingActions = 6;
			public const int maxPacingAction = 8;
			public const float PacingSimulatorMultiplier = 26f;
			public const float TimeoutToCureInjury = 5f; //in seconds
			/// <summary>
			/// The match waits 120 frames, while training and tutorial wait 1. A frame count,
			/// unlike TimeoutToCureInjury in seconds, lasts a different wall-clock time at
			/// different frame rates: 120 frames is two seconds at 60 frames per second.
			/// </summary>
			public const int FrameToWaitBeforeHumanAction_Match = 120; //in frames
			public const int FrameToWaitBeforeHumanAction_Train = 1; //in frames
			public const int FrameToWaitBeforeHumanAction_Tutor = 1; //in frames
			/// <summary>
			/// Energy factors grow from adequate 0.1 to not quite adequate 0.9 to inadequate 1.4.
			/// The goalkeeper values below follow the same order, 0.0, 0.07 and 0.1.
			/// </summary>
			public const float adequateConsumptionEnergyFactor = 0.1f;
			public const float notQuiteAdequateConsumptionEnergyFactor = 0.9f;
			public const float inadequateConsumptionEnergyFactor = 1.4f;
			public const float adeguateGoalKeeperSkill = 0.0f;
			public const float notQuiteAdeguateGoalKeeperSkill = 0.07f;
			public const float inadeguateGoalKeeperSkill = 0.1f;
			public const float playerMaxKickErrorRadius = 2.5f;
			public const int maxNegativeMomentum = -6;
			
		}
		/// <summary>
		/// Content names whose GetHashCode values are the keys in the PageConfigurator arrays, the
		/// MenuSubsistem tables and MenuContentResources. These const strings can serve as switch
		/// labels, but the int keys are computed at run time and can't. Hash the constant's value,
		/// for example MenuContentsId.BreakContent.GetHashCode(), to get the key used in ConfBreak.
		/// </summary>
		public static class MenuContentsId{
			public const string CommentaryMenuContent = "CommentaryMenuContent";		
			public const string DrinksMenuContent = "DrinksMenuContent";		
			public const string MedikitMenuContent = "MedikitMenuContent";
			public const string InGameScoreMenuContent = "InGameScoreMenuContent";
			public const string CommentaryScoreMenuContent = "CommentaryScoreMenuContent";
			public const string StampContent = "StampContent";
			public const string InGameTimerContent = "InGameTimerContent";
			public const string TicketQuestMenuContent = "TicketQuestMenuContent";
			public const string MainMenuContent = "MainMenuContent";
			public const string NavBarContentHome = "NavBarContentHome";
			public const string LevelUpMenuContent = "LevelUpMenuContent";
			public const string PagePreMainMenuContent = "PagePreMainMenuContent";
			public const string NavBarContentSharedBg = "NavBarContentSharedBg";
			public const string NavBarContentShop = "NavBarContentShop";
			public const string PageContinueMenuContractContent = "PageContinueMenuContractContent";
			public const string PageYourContractContent = "PageYourContractContent";
			public const string PageAgentContent = "PageAgentContent";
			public const string PageAgentNegotiationContent = "PageAgentNegotiationContent";
			public const string PageAgentSearchContent = "PageAgentSearchContent";
			public const string PageWonCupContent = "PageWonCupContent";
			public const string PageAgentGeneralContent = "PageAgentGeneralContent";
			public const string PageContinueMenuHomeContent = "PageContinueMenuHomeContent";
			public const string PageContinueMenuStadiumContent = "PageContinueMenuStadiumContent";
			public const string RewardContent = "RewardContent";
			public const string BreakContent = "BreakContent";
			public const string CreditsMenuContent = "CreditsMenuContent";
			public const string StatBarContent = "StatBarContent";
			public const string PageSoccerCabinetMenuContent = "PageSoccerCabinetMenuContent";
			public const string PageAchivementContent = "PageAchivementContent";
			public const string PageZeroHeroContent = "PageZeroHeroContent";
			public const string PageInterceptQTEEventContent = "PageInterceptQTEEventContent";
			public const string ShoesShopMenuContent = "ShoesShopMenuContent";
			/// <summary>
			/// The field is named CarShopMenuContent but its value is "CarsShopMenuContent". The
			/// hash, and so any lookup, follows the value.
			/// </summary>
			public const string CarShopMenuContent = "CarsShopMenuContent";
			public const string DrinksShopMenuContent = "DrinksShopMenuContent";
			public const string BoatShopMenuContent = "BoatShopMenuContent";
			public const string AirplaneShopMenuContent = "AirplaneShopMenuContent";
			public const string HousingShopMenuContent = "HousingShopMenuContent";
			public const string AccessoryShopMenuContent = "AccessoryShopMenuContent";
			public const string ShinGuardsShopMenuContent = "ShinGuardsShopMenuContent";
			public const string TapesShopMenuContent = "TapesShopMenuContent";
			public const string TicketShopMenuContent = "TicketShopMenuContent";
			public const string StatBarShopButtonMenuContent = "StatBarShopButtonMenuContent";
			public const string StatBarBackButtonMenuContent = "StatBarBackButtonMenuContent";
			public const string InGamePacingMenuContent = "InGamePacingMenuContent";
			public const string TimingMenuContent = "TimingMenuContent";
			public const string InGamePauseMenuContent = "InGamePauseMenuContent";
			public const string TrainingInfoMenuContent = "TrainingInfoMenuContent";
			public const string InGameMessageContent = "InGameMessageContent";
			public const string InGameToolkitContent = "InGameToolkitContent";
			public const string InGameBuyChanceContent = "InGameBuyChanceContent";
			public const string CreditsMessageContent = "CreditsMessageContent";
			public const string PageMatchRecapContent = "PageMatchRecapContent";
			/// <summary>
			/// ConfMatchRecap lists this one, PagePreMatchRecapContent, not PageMatchRecapContent
			/// above.
			/// </summary>
			public const string PagePreMatchRecapContent = "PagePreMatchRecapContent";			
			public const string PageMatchStartContent = "PageMatchStartContent";
			public const string PageMatchEndContent = "PageMatchEndContent";
			public const string CompanyCreditsMenuContent = "CompanyCreditsMenuContent";
			public const string OptionsMenuContent = "OptionsMenuContent";
			public const string PageStatusMenuContent = "PageStatusMenuContent";
			public const string PageContractMenuContent = "PageContractMenuContent";
			public const string PageSelectionIAPContent = "PageSelectionIAPContent";
			public const string PageGoldIAP = "PageGoldIAP";
			public const string PageMoneyIAP = "PageMoneyIAP";
			public const string PageTrainingContent = "PageTrainingContent";
			public const string PageMultiplayerContent = "PageMultiplayerContent";
			public const string PageMultiplayerMenuContent = "PageMultiplayerMenuContent";
			public const string PageMultiplayerFacebookFriendsContent = "PageMultiplayerFacebookFriendsContent";			
			public const string PageMultiplayerMatchesInProgressContent = "PageMultiplayerMatchesInProgressContent";
			public const string PageMultiplayerWaitSendResultsContent = "PageMultiplayerWaitSendResultsContent";
			public const string PageMultiplayerRandomOpponentContent = "PageMultiplayerRandomOpponentContent";
			public const string MultiplayerLoadingContent = "MultiplayerLoadingContent";
			public const string MultiplayerChooseGameContent = "MultiplayerChooseGameContent";
			public const string PageEndDayRecapGameContent = "PageEndDayRecapGameContent";
			public const string PageDayRecapContent = "PageDayRecapContent";
			public const string ItemShopContent = "ItemShopContent";
			public const string PageEndDayRecapContent = "PageEndDayRecapContent";
			public const string ItemsCategoryShopContent = "ItemsCategoryShopContent";
			public const string ShopMenuContent = "ShopMenuContent";
			public const string PageNewGameContent = "PageNewGameContent";
			public const string PageUIInventoryClosetContent = "PageUIInventoryClosetContent";
			public const string UIInventoryButtonInGameContent = "UIInventoryButtonInGameContent";
			public const string PlayerCustomizationBackButtonContent = "PlayerCustomizationBackButtonContent";
			public const string LifeEventMenuContent = "LifeEventMenuContent";
			public const string PageRelationContent = "PageRelationContent";
			public const string PageSponsorContent = "PageSponsorContent";
			public const string PageEndTrainRecapContent = "PageEndTrainRecapContent";
			public const string PageStatisticsMenuContent = "PageStatisticsMenuContent";
			public const string PageStaffAgentContent = "PageStaffAgentContent";
			public const string PageStaffPersonalCoachContent = "PageStaffPersonalCoachContent";
			public const string PageStaffPersonalTrainerContent = "PageStaffPersonalTrainerContent";
			public const string PageStaffPersonalMentorContent = "PageStaffPersonalMentorContent";
			public const string PageStaffPhysiotherapistContent = "PageStaffPhysiotherapistContent";
			public const string PageDailyEventContent = "PageDailyEventContent";
			public const string PageDailyEventGameContent = "PageDailyEventGameContent";
			public const string PageCareerContent = "PageCareerContent";
			public const string PageMatchSelectorContent = "PageMatchSelectorContent";
			public const string PageMatchContent = "PageMatchContent";
			public const string PagePowerUpSelectorContent = "PagePowerUpSelectorContent";
			public const string SelectFootContent = "SelectFootContent";
			public const string PagePowerShootEventContent = "PagePowerShootEventContent";
			public const string PageBananaShootEventContent = "PageBananaShootEventContent";
			public const string MinigameBallEntranceContent = "MinigameBallEntranceContent";
			public const string WindUIContent = "WindUIContent";				
			public const string InputDirectionContent = "InputDirectionContent";							
			public const string MainBackgroundMenuContent = "MainBackgroundMenuContent";				
			public const string InGameBackgroundMenuContent = "InGameBackgroundMenuContent";				
			public const string LoadingBackgroundMenuContent = "LoadingBackgroundMenuContent";
			public const string CameraBehaviourEditorContent = "CameraBehaviourEditorContent";
			public const string TackleUIContent = "TackleUIContent";
			public const string DribblingArrowMenuContent = "DribblingArrowMenuContent";
			public const string CompetitionWonContent = "CompetitionWonContent";
			public const string SlotMachineContent = "SlotMachineContent";
			public const string PageInfoSlotMachinePrizesContent = "PageInfoSlotMachinePrizesContent";
			public const string PageSeasonContent = "PageSeasonContent";
		}
		/// <summary>
		/// Popup names whose hashes are keys in the MenuContentResources tables. Which scene can
		/// resolve a popup depends on those tables: "PopupNegotiation" appears only in the Menu
		/// table, "PopupEventTrainTutorial" only in the Game table, and "PopupContentOk" in both
		/// with the same path.
		/// </summary>
		public static class PopupContentsId{
			public const string PopupContentChooseMenu = "PopupContentChooseMenu"; 
			public const string PopupContentChooseWithIconMenu = "PopupContentChooseWithIconMenu"; 
			public const string PopupContentChooseWithCharaMenu = "PopupContentChooseWithCharaMenu";
			public const string PopupContentChooseGame = "PopupContentChooseGame";
			public const string PopupContentOk = "PopupContentOk";
			public const string PopupContent = "PopupContent";
			public const string PopupNegotiation = "PopupNegotiation";
			public const string PopupSkill = "PopupSkill";
			/// <summary>
			/// Neither "PopupSkillsTraining" nor "PopChooseShare" is a key in either resource
			/// table, so GetMenuContentsResourcePath returns null for both in either scene.
			/// </summary>
			public const string PopupSkillsTraining = "PopupSkillsTraining";
			public const string IncreaseRelationPopUp = "IncreaseRelationPopUp";
			public const string PopChooseShare = "PopChooseShare";
			public const string PopupEventSimple = "PopupEventSimple";
			public const string PopupEventNewspaper = "PopupEventNewspaper";
			public const string PopupEventStory = "PopupEventStory";
			public const string PopupEventStoryIndicator = "PopupEventStoryIndicator";
			public const string PopupEventIndicator = "PopupEventIndicator";
			public const string PopupEventChooseWithCharaMenu = "PopupEventChooseWithCharaMenu";
			public const string PopupEventTicketQuest = "PopupEventTicketQuest";
			public const string PopupEventTrainTutorial = "PopupEventTrainTutorial";
			public const string PopupEventWinCompetition = "PopupEventWinCompetition";
			
			public const string NewPopupContentChooseWithIcon = "NewPopupContentChooseWithIcon";
			public const string SlotMachinePopupContentChooseWithIcon = "SlotMachinePopupContentChooseWithIcon";
		}
		
		public static class Replay{
			public const float Timeout = 3.2f;
		}
		/// <summary>
		/// Scene names. The UpdateCurrentConfigurator methods uppercase the loaded scene's name
		/// before comparing, so Menu and Game become "MENU" and "GAME" and select their tables,
		/// while Intro, Loading and Empty select nothing.
		/// </summary>
		public static class Scenes{	
			public const string Intro = "Intro";
			public const string Menu = "Menu";
			public const string Game = "Game";
			public const string Loading = "Loading";
			/// <summary>
			/// Already uppercase, unlike the other scene names; the configurator switches would see
			/// "EMPTY" either way.
			/// </summary>
			public const string Empty = "EMPTY";
		}		
	}
}
