/*
 * Builds one selectable game-mode entry per configured mode inside a scrollable grid, and starts
 * an online match when an entry is chosen. Initialization creates each entry, links it to the
 * scroll view and hands it the selection callback. It then parents the entry under the grid, and
 * the grid lays the entries out at the end. The callback reads both match profiles from the
 * multiplayer controller, copies the player's skills onto the main player and then starts the
 * match.
 */
using UnityEngine;
using UIMenu;
using Multiplayer;

namespace UIMenu
{
    public class MultiplayerChooseGameContent : IMenuContent
    {
        [SerializeField]
        private MultiplayerModeConfigurator[] multiplayerModeConfigurator;

        [SerializeField]
        private UIGrid grid;
        [SerializeField]
        private UIScrollView scrollview;

        protected override void InternalInitialize() 
        {
            for (int idx = 0 ; idx < multiplayerModeConfigurator.Length ; idx++) 
            {
                // Each created object must carry UIDragScrollView and UIMultiplayerMode
                // components, or GetComponent returns null and the next line throws.
                var go = multiplayerModeConfigurator[idx].Create(); 
                go.GetComponent<UIDragScrollView>().scrollView = scrollview;
                go.GetComponent<UIMultiplayerMode>().Initialize(OnMultiplayerModeSelected);
                go.transform.parent = grid.transform;
                // Reparenting keeps the world transform, so scale and position are reset to unit
                // and zero and Reposition places each entry.
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
            grid.Reposition();
        }

        protected override void InternalStart()
        {
            enabled = true;
        }
 
        public override void Dealloc()
        {
            base.Dealloc();
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
        }

        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
        }
        
        protected override void InternalInitialDeactivate()
        {
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "MultiplayerChooseGameContent";
            }
            contentId = contentIdName.GetHashCode();
        }
		
		private void OnMultiplayerModeSelected(MultiplayerModeType gameMode)
		{
			Profile player = MultiplayerController.Instance.GetCurrentMatchPlayerProfile();
			Profile enemy = MultiplayerController.Instance.GetCurrentMatchOpponentProfile();
			FootballManagement.TeamId teamPlayer = new FootballManagement.TeamId(player.data.teamId1, player.data.teamId2);
			FootballManagement.TeamId teamEnemy  = new FootballManagement.TeamId(enemy.data.teamId1, enemy.data.teamId2);

            // The online skills are set before PlayOnlineMatch, so they are in place when the
            // match starts.
            FootballManagement.FootballSkillsData skills = new FootballManagement.FootballSkillsData();
            skills.power = player.data.power;
            skills.control = player.data.control;
            skills.technique = player.data.technique;
            skills.endurance = player.data.endurance;
            skills.vision = player.data.vision;
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SetOnlineSkills(skills);

            FootballManagement.MatchPlayer.GetInstance().PlayOnlineMatch(teamPlayer, teamEnemy);
		}
    }
}
