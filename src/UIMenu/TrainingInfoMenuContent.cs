/*
 * Training overlay that shows whichever challenge extras the current enhanced training uses:
 * bounce markers, extra kick markers, an extra-time countdown and a score against a target. It
 * also shows a challenge timer and an exit button. InternalActivate reads the current training
 * data, subscribes to the watchers that feed each counter, and rebuilds the visible elements. Each
 * event handler stores its new count and rebuilds the layout through HideUI then InitializeUI.
 * Pressing exit locks the button and runs the skip command. InternalDeactivate removes the bounce,
 * extra-kick and challenge-timer subscriptions.
 */
using UIAnimations;
using UnityEngine;

namespace UIMenu
{
    public class TrainingInfoMenuContent : IMenuContent
    {
        #region Private to inspector
        [SerializeField] private UISprite backGround;
        [SerializeField] private UISprite backGroundExtraKick;
        [SerializeField] private UISprite[] bounceSprite;
        /// <summary>
        /// Number of bounce sprites to show; InitializeUI indexes bounceSprite up to this count, so
        /// it must not exceed the array length.
        /// </summary>
        private int numBounce;

        [SerializeField] private UILabel gameLabel;
        [SerializeField] private UILabel gameTime;
        [SerializeField] private UILabel kickLabel;
        [SerializeField] private UISprite[] kickSprite;
        /// <summary>
        /// Number of kick sprites shown, read from the training data and from iteration events;
        /// must not exceed kickSprite's length.
        /// </summary>
        private int numKick;

        [SerializeField] private UILabel pointsLabel;
        [SerializeField] private UILabel points;
        [SerializeField] private UILabel currentPoint;
        /// <summary>
        /// Set in InternalActivate when the training has a points target.
        /// </summary>
        private bool enablePointsUI;

        private TrainSkipCommand skipCmd;
        [SerializeField] private UILabel exitButton;
        [SerializeField] private UISprite exitBackground;
        private bool lockButton;
        /// <summary>
        /// Last total reported by the points watcher; a negative value makes the points text stay
        /// unchanged.
        /// </summary>
        private int scoredPoints;
        
        public UILabel challengeTimerLabel;
        public UISprite challegneTimerSprite;
        private bool challengeTimerEnabled;

        /// <summary>
        /// Extra time in seconds for an EXTRATIME training, 0 otherwise; OnGameTimeUpdate counts
        /// down from it.
        /// </summary>
        private float tempGameTime = 0;
        #endregion

        
        #region Accessors
        /// <summary>
        /// Kept as text because it is only used to build the "scored/needed" label.
        /// </summary>
        private string neededPoints = "0";
        public bool LockButton
        {
            // Setting the lock also refreshes the exit button's transparency.
            set { lockButton = value; UpdateExitButtonUI(); }
        }

        public int NeededPoints
        {
            // The label is rewritten only when the current score is not negative.
            set { neededPoints = value.ToString(); if (scoredPoints >= 0) { points.text = scoredPoints.ToString() + "/" + neededPoints; } }
        }
        public TrainSkipCommand SkipCommand {
            set
            {
                skipCmd = value;
            }
        }

        public bool ChallengeTimerUI
        {
            get
            {
                return challengeTimerEnabled;
            }
            set {
                challengeTimerLabel.enabled = value;
                challegneTimerSprite.enabled = value;
                challengeTimerEnabled = value;
                // Besides showing or hiding the timer widgets, this enables or disables the
                // component itself, which fires OnEnable or OnDisable.
                enabled = value;
            }
        }
        #endregion
        

        #region IMenuContent methods
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("TrainingInfoMenuContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("TrainingInfoMenuContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalInitialize ()
        {
            enabled = true;
        }
        
        protected override void InternalStart()
        {
            base.InternalStart();
            // Reapplies the stored flag so the widgets and the component state match it at start.
            ChallengeTimerUI = challengeTimerEnabled;
        }

        private void OnEnable()
        {
            Debug.Log("TMI Enabled");
        }

        private void OnDisable()
        {
            Debug.Log("TMI Disabled");
        }


        protected override void InternalActivate()
        {
            VisionInfo info = ScheduledEnhancedTraining.Instance.GetVisionTrainingInfo();
            if (info != null)
            {
                numBounce = info.numBounce;
                HitAreaWatcher hitAreaWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.hitAreaWatcher;
                // The hit-area watcher is seeded with the same bounce count shown here.
                hitAreaWatcher.Hit = numBounce;
                hitAreaWatcher.OnHitArea += OnBounceEventUpdate;
            }
            else
            {
                numBounce = 0;
            }
            // The current info is cast to EnhancedTrainingInfo; the null check after it covers
            // only a null result of the cast.
            EnhancedTrainingInfo factory = (EnhancedTrainingInfo)ScheduledEnhancedTraining.Instance.CurrentData.info;

            if (factory != null && factory.extraShoot == EnhancedTrainingInfo.ExtraShootType.EXTRATIME)
            {
                GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).UpdateTrainTime += OnGameTimeUpdate;
                tempGameTime = factory.ExtraTime;
            }
            else
            {
                tempGameTime = 0;
            }

            if (factory != null && factory.extraShoot == EnhancedTrainingInfo.ExtraShootType.EXTRAKICK)
            {
                numKick = factory.ExtraKicksNum;
                ScheduledEnhancedTraining.Instance.OnIterationIncrease += OnExtraKicksEventUpdate;
            }
            else
            {
                numKick = 0;
            }

            enablePointsUI = false;
            PointsInfo pnt = ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo();
            if (pnt != null)
            {
                GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.UpdateTrainPoints += OnPointsUpdate;
                // The needed points come from the points watcher, not from the PointsInfo just
                // read.
                neededPoints = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.PointsNeeded.ToString();
                enablePointsUI = true;
            }

            // The score label restarts at zero against the new target each activation.
            points.text = "0/" + neededPoints;
            HideUI();
            // The counters are set above before the layout is built, because InitializeUI reads
            // them.
            InitializeUI();
            UpdateUIKick();
            ChallengeTimerUI = challengeTimerEnabled;
            GameLogic.GameTimedComponent timerComponent = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
            // The label starts with the timer's current time and is then refreshed through
            // UpdateUILabel.
            timerComponent.RegisterUpdateSecond(UpdateUILabel);
            challengeTimerLabel.text = GameLogic.GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.MINUTES, timerComponent.CurrentTime);
            
            gameObject.SetActive(true);
        }
        
        protected override void InternalDeactivate ()
        {
            gameObject.SetActive(false);
            numBounce = 0;
            // The watcher is looked up again here because only its handler is removed, and the
            // reference from InternalActivate was not stored.
            HitAreaWatcher hitAreaWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.hitAreaWatcher; ;
            hitAreaWatcher.OnHitArea -= OnBounceEventUpdate;
            GameLogic.GameTimedComponent timerComponent = GameLogic.GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
            timerComponent.UnregisterUpdateSecond(UpdateUILabel);
            ScheduledEnhancedTraining.Instance.OnIterationIncrease -= OnExtraKicksEventUpdate;
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "TrainingInfoMenuContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        #endregion
        
        #region Event Handlers
        private void UpdateUILabel(float time)
        {
            challengeTimerLabel.text = GameLogic.GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.MINUTES, time);
        }

        private void OnBounceEventUpdate( int bounces)
        {
            numBounce = bounces;
            // At zero bounces the background is hidden here, but UpdateUI can show it again if
            // extra time or points are active.
            if(numBounce <= 0)
            {
                backGround.alpha = 0;
            }
            UpdateUI();
        }

        private void OnExtraKicksEventUpdate(int kicks)
        {
            numKick = kicks;
            if (numKick <= 0)
            {
                backGroundExtraKick.alpha = 0;
            }
            UpdateUI();
            UpdateUIKick();
        }

        private void OnGameTimeUpdate(float time)
        {
            // Turns elapsed time into time left; for example tempGameTime 10 and time 7.35 gives
            // 2.65, shown as "2:6" (whole seconds, then tenths). Once it goes negative the label
            // stops updating.
            time = tempGameTime - time;
            if (time >= 0)
            {
                int lSide = (int)time;
                int rSide = (int)((time - lSide) * 10);
                gameTime.text = lSide + ":" + rSide;
            }
        }

        private void OnPointsUpdate(int totalPoints,int inc)
        {
            scoredPoints = totalPoints;
            if (totalPoints >= 0)
            {
                points.text = scoredPoints.ToString() + "/" + neededPoints;
                currentPoint.text = inc.ToString();
                // The increment label floats using its TweenPosition; OnCompleteTween resets it.
                TweenPosition tw = currentPoint.GetComponent<TweenPosition>();
                tw.PlayForward();
            }
        }
        
        public void OnCompleteTween()
        {
            TweenPosition tw = currentPoint.GetComponent<TweenPosition>();
            // Rewinding the tween and clearing the text lets the next PlayForward start from its
            // beginning.
            tw.ResetToBeginning();
            currentPoint.text = "";
        }
        #endregion

        #region Member Functions
        private void InitializeUI()
        {
            // Restores the exit button that HideUI made transparent, with the alpha for the
            // current lock state.
            UpdateExitButtonUI();
            for (int i = 0; i < numBounce; i++)
            {
                bounceSprite[i].alpha = 1;
            }
            if (numBounce > 0)
            {
                backGround.alpha = 1;
            }
            for (int i = 0; i < numKick; i++)
            {
                kickSprite[i].alpha = 1;
            }
            if (numKick > 0)
            {
                backGroundExtraKick.alpha = 1;
            }
            if (tempGameTime > 0)
            {
                gameLabel.alpha = 1;
                gameTime.alpha = 1;
                // The shared background is shown by bounces, extra time or points; the extra kick
                // markers have their own background.
                backGround.alpha = 1;
            }
            if (enablePointsUI)
            {
                pointsLabel.alpha = 1;
                currentPoint.text = "";
                points.alpha = 1;
                backGround.alpha = 1;
            }
        }

        private void UpdateUI()
        {
            // Rebuilds everything from the stored counters so any marker no longer counted is
            // hidden.
            HideUI();
            InitializeUI();
        }
        
        private void UpdateUIKick()
        {
            // The kick label is handled apart from InitializeUI, so every path that changes
            // numKick must also call this.
            if(numKick <= 0)
            {
                kickLabel.alpha = 0;
            }
            else
            {
                kickLabel.alpha = 1;
            }
        }

        private void HideUI()
        {
            for (int i = 0; i < bounceSprite.Length; i++)
            {
                bounceSprite[i].alpha = 0;
            }
            for (int i = 0; i < kickSprite.Length; i++)
            {
                kickSprite[i].alpha = 0;
            }
            kickLabel.alpha = 0;            

            gameLabel.alpha = 0;
            gameTime.alpha = 0;

            pointsLabel.alpha = 0;
            currentPoint.text = "";
            points.alpha = 0;

            backGround.alpha = 0;
            backGroundExtraKick.alpha = 0;

            // The exit button is hidden here too; UpdateExitButtonUI through InitializeUI shows it
            // again.
            exitBackground.alpha = 0;
            exitButton.alpha = 0;
        }
        private void UpdateExitButtonUI()
        {
            if (lockButton)
            {
                // A locked button stays faintly visible at 0.1 alpha instead of being hidden.
                exitButton.alpha = 0.1f;
                exitBackground.alpha = 0.1f;
            }
            else
            {
                exitButton.alpha = 1f;
                exitBackground.alpha = 1f;
            }
        }
        /// <summary>
        /// Hides all elements and clears the score but does not reset the counters or the needed
        /// points.
        /// </summary>
        public void StopAndReset()
        {
            HideUI();
            scoredPoints = 0;

            currentPoint.text = "";
        }
        #endregion

        #region OnClick Events
        public void OnExitPressed()
        {
            PlayClick();
            if (!lockButton)
            {
                // The lock is set before the skip command runs, so later presses do nothing until
                // LockButton is set back to false.
                LockButton = true;
                skipCmd.Execute();
            }
        }
        #endregion
    }
}
