namespace UIMenu
{
    using System;
    using FootballManagement;
    using UnityEngine;
    using Utils;

    /// <summary> 
    /// Represents the PageBananaShootEventContent menu content class.
    /// </summary> 
    public class PageBananaShootEventContent : IMenuContent
    {
        /// <summary>
        /// The multiplyer.
        /// </summary>
        private const float mul = 0.5f;
        
        /// <summary>
        /// The gauge camera.
        /// </summary>
        [SerializeField] 
        private GaugeCameraManager gaugeCamera;

        /// <summary>
        /// The gauge pivot.
        /// </summary>
        [SerializeField] 
        private Transform gaugePivot;
        
        /// <summary>
        /// The shot direction.
        /// </summary>
        private Vector3 shotDirection = Vector3.forward;

        /// <summary>
        /// The instance gauge.
        /// </summary>
        private GameObject instanceGauge;

        /// <summary>
        /// The position of the gauge.
        /// </summary>
        private readonly Vector3 pos = new Vector3(-0.05f, 0f, -0.17f);

        /// <summary>
        /// The rotation of the gauge.
        /// </summary>
        private readonly Quaternion rotation = Quaternion.Euler(0, 10, 0);

        /// <summary>
        /// The scale of the gauge.
        /// </summary>
        private readonly Vector3 scale = new Vector3(0.0006f, 0.0006f, 0.0006f);

        /// <summary>
        /// The btn pressed callback.
        /// </summary>
        private Action<float> btPressed;

        /// <summary>
        /// The elapsed time.
        /// </summary>
        private float time;

        /// <summary>
        /// The spin value.
        /// </summary>
        private float spinValue;

        /// <summary>
        /// The curve shot efficacy percentage.
        /// </summary>
        private float curveShotPercEfficiacy;

        /// <summary>
        /// The min curver value.
        /// </summary>
        private float minCurveFeatLevel;

        /// <summary>
        /// The max curver value.
        /// </summary>
        private float maxCurveFeatLevel;

        /// <summary>
        /// The min range value of the gauge.
        /// </summary>
        public float minVal = -34f;

        /// <summary>
        /// The max range value of the gauge.
        /// </summary>
        public float maxVal = 34f;

        #region Properties

        /// <summary> 
        /// Gets the GaugeCamera property.
        /// </summary> 
        public GaugeCameraManager GaugeCamera
        {
            get { return this.gaugeCamera; }
        }
        
        /// <summary> 
        /// Sets the InstanceGauge property.
        /// </summary> 
        public GameObject InstanceGauge
        {
            set
            {
                this.instanceGauge = value;
                // Caches the pivot of the gauge so FixedUpdate can rotate it; the assigned object
                // must carry a Gauge3D component or this throws.
                this.gaugePivot = this.instanceGauge.GetComponent<Gauge3D>().Pivot;
            }
        }

        /// <summary> 
        /// Sets the SetShotDirection property.
        /// </summary> 
        public Vector3 SetShotDirection
        {
            set
            {
                this.shotDirection = value;
            }
        }
        
        /// <summary> 
        /// Sets the OnButtonPressed property.
        /// </summary> 
        public Action<float> OnButtonPressed
        {
            set
            {
                this.btPressed = value;
            }
        }

        #endregion

        /// <summary> 
        /// Call this method when you click on a button.
        /// </summary> 
        public void ButtonPressed()
        {
            this.PlayClick();
            // Passes the spin sampled on the most recent FixedUpdate, so the value depends on when
            // the press lands in the swing.
            this.btPressed(this.spinValue);
        }

        /// <summary> 
        /// Unloads the texture.
        /// </summary> 
        protected override void InternalUnLoadTexture()
        {
        }

        /// <summary> 
        /// Loads the texture.
        /// </summary> 
        protected override void InternalLoadTexture()
        {
        }

        /// <summary> 
        /// Initializes the internal.
        /// </summary> 
        protected override void InternalInitialize()
        {
        }

        /// <summary> 
        /// Starts the internal.
        /// </summary> 
        protected override void InternalStart()
        {
            this.enabled = true;
        }

        /// <summary> 
        /// Activates the internal.
        /// </summary> 
        protected override void InternalActivate()
        {
            this.gameObject.SetActive(true);

            GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");

            Vector3 original = ball.transform.forward;

            this.gaugeCamera.Activate();
            // The ball is turned to face the shot only for a moment, so that the gauge can be
            // placed relative to it in the shot's frame.
            ball.transform.forward = this.shotDirection;

            this.instanceGauge.gameObject.SetActive(true);
            // Parenting to the ball makes pos, rotation and scale local to the ball; unparenting
            // afterwards keeps the world pose while the gauge no longer follows the ball.
            this.instanceGauge.transform.parent = ball.transform;
            this.instanceGauge.transform.localPosition = this.pos;
            this.instanceGauge.transform.forward = this.shotDirection;
            // This local rotation overwrites the forward set just above, so the final orientation
            // is the fixed rotation relative to the turned ball.
            this.instanceGauge.transform.localRotation = this.rotation;
            this.instanceGauge.transform.localScale = this.scale;
            this.instanceGauge.transform.parent = null;

            // Restores the ball's own facing before it goes back to the pool, so the temporary
            // turn does not leak into the match.
            ball.transform.forward = original;
            MatchResourcesManager.Instance.ReleaseObject(ball);

            this.enabled = true;

            int curveShotLevel = ManagementDataManager.GetInstance().MainPlayer.CurveShotLevel;

            // Efficacy grows linearly with the level; for example level 5 gives 1 and level 2
            // gives 0.4.
            this.curveShotPercEfficiacy = curveShotLevel / 5f;

            // The spin range is symmetric around zero; with efficacy 0.4 it swings between -0.4
            // and 0.4.
            this.minCurveFeatLevel = -1f * this.curveShotPercEfficiacy;
            this.maxCurveFeatLevel = 1f * this.curveShotPercEfficiacy;
            this.spinValue = 0f;
            // Resetting time makes every activation start the swing at the low end of the range.
            this.time = 0f;

            // Counts the curve shot as used as soon as the page opens, whether or not the button
            // is pressed.
            ManagementDataManager.GetInstance().MainPlayer.UseCurveShot();
        }

        /// <summary> 
        /// Fixed update every frame.
        /// </summary> 
        private void FixedUpdate()
        {
            // value between -1 and 1
            // pingpong is a ocilating value between 0 and length
            this.spinValue = this.minCurveFeatLevel + ((this.maxCurveFeatLevel - this.minCurveFeatLevel) *
                    Mathf.PingPong(this.time + Time.deltaTime, 1));

            // Maps spin -1..1 onto the gauge angle with mul 0.5: spin -1 gives minVal (-34), spin
            // 0 gives 0, spin 1 gives maxVal (34) degrees around Z.
            this.gaugePivot.localRotation = Quaternion.Euler(
                new Vector3(
                    0.0f,
                    0.0f,
                    this.minVal + ((this.maxVal - this.minVal) * ((this.spinValue + 1) * mul))));

            // elapsed time
            this.time = this.time + Time.fixedDeltaTime;
        }

        /// <summary> 
        /// Deactivates the internal.
        /// </summary> 
        protected override void InternalDeactivate()
        {
            this.gameObject.SetActive(false);
            this.instanceGauge.gameObject.SetActive(false);

            // Both the page and the gauge are hidden here, because the gauge was unparented on
            // activation and no longer follows the page.
            this.gaugeCamera.Disactivate();
            this.enabled = false;
        }

        /// <summary> 
        /// Registers the menu content id.
        /// </summary> 
        protected override void RegisterMenuContentId()
        {
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "PageBananaShootEventContent";
            }

            // The id is the hash of the name, so other pages that look this one up by
            // "PageBananaShootEventContent".GetHashCode() must use the same string.
            this.contentId = this.contentIdName.GetHashCode();
        }
    }
}
