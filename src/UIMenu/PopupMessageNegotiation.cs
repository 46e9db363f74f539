namespace UIMenu
{
    using FootballManagement;
    using UnityEngine;

    /// <summary>
    /// Class in charge of parsing the parameters received.
    /// </summary>
    public class PopupMessageNegotiationParam : PopUpParameters
    {
        public PlayerContract contract;
        public System.Action<bool> negotiationDoneCallback;
    }

    /// <summary>
    /// Negotiation popup: a gauge swings with a sine wave and stopping it inside the gauge's win
    /// range accepts the contract raised by the slider's percent.
    /// </summary>
    public class PopupMessageNegotiation : IPopupContent
    {
        private PlayerContract contract;

        /// <summary>
        /// The four slots are salary, man of the match, goal and assist money, in that order,
        /// matching chaceValues and the elements built in InternalInitialize.
        /// </summary>
        private static int negotiationElemCount = 4;

        public float resultWaitTime = 1f;

        private UINegotiationElem[] negotiationElem = new UINegotiationElem[negotiationElemCount];
        private int maxNegotiation = 100;

        [SerializeField]
        /// <summary>
        /// Our Contract Info Grid, where are our cards are placed
        /// </summary>
        protected UINegotiationGrid contractInfoGrid;

        [SerializeField]
        private float maxSpeed = 4.0f;

        [SerializeField]
        private float minSpeed = 2.0f;

        public UISlider negotiationSlider;
        private const float midValue = 0.5f;
        private float lastPercent = 0.0f;

        public UILabel maxSliderValue;

        [SerializeField]
        private GaugeSlider sliderGauge;

        /// <summary>
        /// Base amounts copied when the contract is set; raises are always computed from these,
        /// never from already raised values.
        /// </summary>
        private float[] chaceValues = new float[negotiationElemCount];
        private PlayerContract playerContract;

        public float startAcceptPercent;
        public float endAcceptPercent;
        public float sliderCursorOffset = 0.01f;

        private bool accepted = false;
        public UILabel titleLabelTeamName;
        private float counter = 0;

        /// <summary>
        /// Useful for grid reorganisation
        /// </summary>
        private float newZ;

        public AnimationCurve speedCurve;

        private float currentResultWait = 0.0f;
        private bool negotiatePressed = false;

        /// <summary>
        /// This delegate set from the callback to be executed when popup is pressed
        /// </summary>
        protected System.Action<int> onPopUpPressed;

        /// <summary>
        /// Set the popup pressed callback.
        /// </summary>
        public System.Action<int> OnPopUpPressed
        {
            set
            {
                onPopUpPressed = value;
            }
        }
                
        /// <summary>
        /// Set the negotiation done callback.
        /// </summary>
        public System.Action<bool> OnNegotiationDone 
        {
            set
            {
                onNegotiationDone = value;
            }
        }

        protected System.Action<bool> onNegotiationDone;

        /// <summary>
        /// Parse the needed parameters.
        /// </summary>
        /// <param name="param">The parameters.</param>
        public override void SetParameters(PopUpParameters param)
        {
            var negotiationParams = param as PopupMessageNegotiationParam;

            OnPopUpPressed = negotiationParams.onPopUpPressed;
            OnNegotiationDone = negotiationParams.negotiationDoneCallback;
            Contract = negotiationParams.contract;
        }

        public PlayerContract Contract
        {
            set
            {
                contract = value;
                if (contract != null)
                {
                    playerContract = contract;
                    // Filled only for a non-null contract, so a null contract leaves the previous
                    // values and FillUIInfo does nothing.
                    chaceValues[0] = playerContract.Data.matchMoney;
                    chaceValues[1] = playerContract.Data.manOfTheMatchMoney;
                    chaceValues[2] = playerContract.Data.goalMoney;
                    chaceValues[3] = playerContract.Data.assistMoney;

                    titleLabelTeamName.text = contract.Contractor.Data.Name;
                }
            }
        }

        /// <summary>
        /// MaxNegotiationPercent
        /// </summary>
        public int MaxNegotiationPercent 
        {
            set
            {
                maxNegotiation = value;
                maxSliderValue.text = "+ " + maxNegotiation + "%";
            }
        }        

        /// <summary>
        /// <para>This method is called when the content is not needed anymore. The content must be destroyed</para>
        /// </summary>
        protected override void InternalUnLoadTexture()
        {
            //Unload texture.           
            AtlasLoader.UnloadContent("PopupNegotiation");
        }

        /// <summary>
        /// Internal load texture
        /// </summary>
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PopupNegotiation", OnTextureLoadRequestCompleted);           
        }

        /// <summary>
        ///  Called by PopUpGameObject when triggering internal action by receiving an event.
        /// </summary>
        protected override void InternalInitialize()
        {
            // The gradient is centered on midValue, the slider's middle position.
            sliderGauge.LoadGradient(midValue, 0.3f, 212f);

            //initialize our negotiation elems            
            for (int i = 0; i < negotiationElemCount; i++)
            {                
               negotiationElem[i] = contractInfoGrid.AddElem().GetComponent<UINegotiationElem>();
            }

            negotiationElem[0].SetInfo("001", "Salary", "0");
            negotiationElem[1].SetInfo("002", "Man Of Match", "0");
            negotiationElem[2].SetInfo("003", "Goal", "0");
            negotiationElem[3].SetInfo("004", "Assist", "0");

            // Re-running the setter writes the "+ N%" label from the current maximum, e.g. "+
            // 100%".
            MaxNegotiationPercent = maxNegotiation;

            contractInfoGrid.Reposition();

            currentResultWait = 0.0f;
            negotiatePressed = false;            
        }

        /// <summary>
        /// Sets up if needed the content just opened ( should be called from )
        /// </summary>
        protected override void InternalPopUpActivate()
        {
            this.gameObject.SetActive(true);
            counter = 0f;
            this.enabled = true;
            // The amounts are redrawn only if the slider has moved since the last fill.
            if (lastPercent != negotiationSlider.value)
            {
                FillUIInfo();
            }

            sliderGauge.Value = 0.0f;
        }

        protected override void InternalPopUpDeactivate()
        {
            this.gameObject.SetActive(false);
            this.enabled = false;
        }

        /// <summary>
        /// Get contentId
        /// </summary>
        protected override void RegisterMenuContentId()
        {
            if(contentIdName == string.Empty)
            {
                contentIdName = "PopupNegotiation";
            }
            contentId = contentIdName.GetHashCode();
        }

        protected override void InternalStart()
        {
            this.enabled = true;
        }

        /// <summary>
        /// <para>Update process frame by frame, this is called every tiome the GameObject is active.</para>
        /// </summary>
        void Update()
        {
            if(negotiatePressed)
            {
                //Process negotiation result after the wait time.
                if(currentResultWait >= resultWaitTime)
                {
                    ProcessNegotiatePressed();
                }
            }
            else
            {
                // The sine is mapped from -1..1 onto 0..1 for the gauge. Speed grows linearly with
                // the slider: slider 0 gives 2 and slider 1 gives 4 radians per second, so a
                // bigger raise is harder to hit.
                sliderGauge.Value = (1 + Mathf.Sin(counter)) / 2;
                float instantSpeed = minSpeed + (maxSpeed - minSpeed) * negotiationSlider.value;
                counter += Time.deltaTime * instantSpeed;
                FillUIInfo();
            }

            // This timer always runs; OnNegotiatePressed resets it to zero, so the result comes
            // resultWaitTime seconds after the press.
            currentResultWait += Time.deltaTime;
        }

        private void OnNegotiatePressed()
        {
            GameFXManager.Instance.PlayButtonClick();
            currentResultWait = 0.0f;
            negotiatePressed = true;
        }

        private void ProcessNegotiatePressed()
        {
            // Update is disabled and the flags are reset before the callbacks, so the result is
            // processed once per press.
            enabled = false;
            negotiatePressed = false;
            currentResultWait = 0.0f;

            CalculateResult();

            // onPopUpPressed is called without a null check, so it must always be set through the
            // parameters.
            onPopUpPressed(contentId);
            if (onNegotiationDone != null)
            {
                onNegotiationDone(accepted);
            }
            
            // Reset after reporting so the next round starts as not accepted.
            accepted = false;
        }

        /// <summary>
        /// Use to set up ui information
        /// </summary>
        private void FillUIInfo()
        {
            if (contract != null)
            {
                negotiationElem[0].SetInfo(((int)SliderPercent(chaceValues[0])).ToString());
                negotiationElem[1].SetInfo(((int)SliderPercent(chaceValues[1])).ToString());
                negotiationElem[2].SetInfo(((int)SliderPercent(chaceValues[2])).ToString());
                negotiationElem[3].SetInfo(((int)SliderPercent(chaceValues[3])).ToString());
            }
            lastPercent = negotiationSlider.value;
            contractInfoGrid.Reposition();
        }

        private void FillContractInfo()
        {
            if (contract != null)
            {
                playerContract.SetMatchMoney((int)SliderPercent(chaceValues[0]));
                playerContract.SetManOfTheMatchMoney((int)SliderPercent(chaceValues[1]));
                playerContract.SetGoalMoney((int)SliderPercent(chaceValues[2]));
                playerContract.SetAssistMoney((int)SliderPercent(chaceValues[3]));
            }
        }

        /// <summary>
        /// Calculates the new salary obtained from cursor position.
        /// </summary>
        private float SliderPercent(float amount)
        {
            // The slider value 0..1 is the raise fraction: 1000 with the slider at 0.3 gives 1300.
            float negotiationInCoins = amount * negotiationSlider.value;
            float result = amount + negotiationInCoins;
        
            //Check Overflow
            if((int)result < (int)amount)
            {
                result = 2.1464836e+09f;
            }

            return result;
        }

        /// <summary>
        /// Processes if the player has won the negotiation process.
        /// </summary>
        private void CalculateResult()
        {
            // sliderCursorOffset widens both ends of the win range, e.g. 0.4..0.6 becomes
            // 0.39..0.61 with the default 0.01.
            if (sliderGauge.Value >= (sliderGauge.MinWinRange - sliderCursorOffset) && sliderGauge.Value <= (sliderGauge.MaxWinRange + sliderCursorOffset))
            {
                //Apply the negotiated amounts from the slider to the contract
                FillContractInfo();
                accepted = true;
            }
        }
        
    }
}
