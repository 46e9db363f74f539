/*
 * Chooses and shows a stadium according to the match type, selects the latest ball and subscribes
 * the stadium's crowd controller to the FSM. Init reads the loaded stadium configurations and
 * calls one selector per type. Each selector walks the configurations, calls SelectStadium for
 * those whose ID fits its rule, and then shows the stadium. Deinit ends the crowd subscription and
 * hides the stadium.
 */
namespace SetupComponents {
    using System;
    using UnityEngine;

    public class SelectStadiumSetup : GameSetupComponent {
        private static readonly int id = "SelectStadiumSetup".GetHashCode();
        private IDisposable crowdCtrlUnsubscriber;

        private SelectStadiumSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static SelectStadiumSetup Create() {
            return new SelectStadiumSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            FootballManagement.StadiumConfiguration[] stadiumConfs = StadiumLoaderAssistant.Instance.GetLoadedStadiums();
            // A matchType of 0 takes the match branch; types other than the four tested here
            // select no stadium but still reach the ball and crowd steps.
            if (setupData.matchData.matchType == 0) {
                SelectStadiumForMatch(stadiumConfs);
            } else if (setupData.matchData.matchType == MatchDataConverter.FootballMatchType.Training) {
                SelectStadiumForTraining(stadiumConfs);
            } else if (setupData.matchData.matchType == MatchDataConverter.FootballMatchType.Challenge) {
                SelectStadiumForChallenge(stadiumConfs);
            } else if (setupData.matchData.matchType == MatchDataConverter.FootballMatchType.Tutorial) {
                SelectStadiumForTutorial(stadiumConfs);
            }

            BallLoaderAssistant.Instance.SelectLatestBall();

            // Looks up the object registered as Stadium to find its CrowdController.
            SubscribeCrowdController();
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            if (crowdCtrlUnsubscriber != null) {
                crowdCtrlUnsubscriber.Dispose();
                crowdCtrlUnsubscriber = null;
            }
            // Hide runs whether or not a crowd subscription existed.
            StadiumLoaderAssistant.Instance.Hide();
        }

        private string SelectStadiumForMatch(FootballManagement.StadiumConfiguration[] stadiumConfs) {
			// Each selector reads element 0 first, so an empty configuration array throws before
			// any selection.
			var selectedId = stadiumConfs[0].StadiumId;
			for (var i=0;i<stadiumConfs.Length;i++){
					// SelectStadium is called for every configuration except the indoor one, so
					// with three outdoor stadiums loaded it is called three times.
					if (stadiumConfs[i].StadiumId !=  "Stadio_indoor") {
						StadiumLoaderAssistant.Instance.SelectStadium(stadiumConfs[i]);
					}
			}
			StadiumLoaderAssistant.Instance.Show();
			return selectedId;
        }
	
		private string SelectStadiumForChallenge(FootballManagement.StadiumConfiguration[] stadiumConfs) {
			var selectedId = stadiumConfs[0].StadiumId;
			string sId = "Stadio_indoor";
			// Basket challenges use the favelas stadium; every other challenge type uses the
			// indoor one.
			if (ScheduledChallengeTraining.Instance.CurrentChallengeData.challengeType == Utils.ChallengeType.BASKETCHALLENGE) {
				sId = "Stadio_favelas";
			}
			for (var i = 0; i < stadiumConfs.Length; i++) {
				if (stadiumConfs[i].StadiumId == sId) {
					StadiumLoaderAssistant.Instance.SelectStadium(stadiumConfs[i]);
				}
			}
			StadiumLoaderAssistant.Instance.Show();
			return selectedId;
		}

        private string SelectStadiumForTraining(FootballManagement.StadiumConfiguration[] stadiumConfs) {
            var selectedId = stadiumConfs[0].StadiumId;
            for (var i = 0; i < stadiumConfs.Length; i++) {
                // Training selects only the indoor stadium; if it is not loaded, SelectStadium is
                // never called before Show.
                if (stadiumConfs[i].StadiumId == "Stadio_indoor") {
                    StadiumLoaderAssistant.Instance.SelectStadium(stadiumConfs[i]);
                }
            }
            StadiumLoaderAssistant.Instance.Show();
            return selectedId;
        }

        private string SelectStadiumForTutorial(FootballManagement.StadiumConfiguration[] stadiumConfs) {
            var selectedId = stadiumConfs[0].StadiumId;
            for (var i = 0; i < stadiumConfs.Length; i++) {
                // Tutorials select the favelas stadium in the same way.
                if (stadiumConfs[i].StadiumId == "Stadio_favelas") {
                    StadiumLoaderAssistant.Instance.SelectStadium(stadiumConfs[i]);
                }
            }
            StadiumLoaderAssistant.Instance.Show();
            return selectedId;
        }

        private void SubscribeCrowdController() {
            GameObject stadiumGo = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            var crowdCtrlStadium = stadiumGo.GetComponent<CrowdController>();
            // A stadium without a CrowdController leaves the handle null, which Deinit's null
            // check allows for.
            if (crowdCtrlStadium != null) {
                crowdCtrlUnsubscriber = FSM.Instance.Subscribe(crowdCtrlStadium);
            }
            // The stadium object is released whether or not a controller was found.
            MatchResourcesManager.Instance.ReleaseObject(stadiumGo);
        }
    }
}
