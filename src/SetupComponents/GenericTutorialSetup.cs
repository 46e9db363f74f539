/*
 * Tutorial setup step that switches the player manager into combined mode and, when the in-game
 * background menu exists, shows the active stadium as its background.
 */
using UnityEngine;
using FootballManagement;
using GameLogic;
using Commentary;
using MatchSimulator;

namespace SetupComponents
{
    public class GenericTutorialSetup : GameSetupComponent
    {
        private GenericTutorialSetup()
        {
        }

        private static readonly int id = "GenericTutorialSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static GenericTutorialSetup Create()
        {
            return new GenericTutorialSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            PlayerManager.Instance.SetCombined(true);

            // In-Game background
            UIMenu.InGameBackgroundContent inGameMenu = UIController.Menu.GetMenuContent<UIMenu.InGameBackgroundContent>("InGameBackgroundMenuContent".GetHashCode());
            // A missing menu is skipped rather than treated as an error.
            if (inGameMenu != null)
            {
                inGameMenu.SetBackground(StadiumLoaderAssistant.Instance.GetActiveStadium().StadiumId);
            }
        }

        /// <summary>
        /// Nothing is restored here; the combined mode and background stay as Init left them.
        /// </summary>
        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {

        }
    }
}
