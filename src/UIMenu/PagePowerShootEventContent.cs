/*
 * Runs a timed power-shot gauge. Activation turns on the gauge camera, places the gauge at the
 * ball facing the shot direction, empties the bar and sets its sweep range from the player's
 * power-shot level. While the component is enabled, FixedUpdate ping-pongs the bar.
 * ButtonGamePressed freezes the bar, plays a sound chosen by where it stopped and, after one
 * second, passes the clamped fill to the OnButtonPressed callback.
 */
using UnityEngine;

namespace UIMenu
{
    public class PagePowerShootEventContent : IMenuContent
    {
        /// <summary>
        /// A fill from 0.802 to 1 counts as a win. Because the win test runs first, exactly 0.802
        /// lands in the win band even though the none band also includes it.
        /// </summary>
        private const float winMinVal = 0.802f;
        private const float winMaxVal = 1f;

        private const float noneMaxVal = 0.802f;
        private const float noneMinVal = 0f;

        private Vector3 shotDirection = Vector3.forward;

        [SerializeField]
        private GaugeCameraManager gaugeCamera;

        /// <summary>
        /// Gets the gauge camera.
        /// </summary>
        public GaugeCameraManager GaugeCamera
        {
            get { return gaugeCamera; }
        }

        private GameObject instanceGauge;

        /// <summary>
        /// Sets the gauge instance.
        /// </summary>
        public GameObject InstanceGauge
        {
            set
            {
                instanceGauge = value;
                // The assigned object must carry a Gauge3D component; its sprite becomes the bar
                // that FixedUpdate drives and the press reads.
                powerUpSlider = instanceGauge.GetComponent<Gauge3D>().Sprite;
            }
        }

        /// <summary>
        /// Sets the on button pressed method.
        /// </summary>
        public System.Action<float> OnButtonPressed
        {
            set { onButtonPressed = value; }
        }

        /// <summary>
        /// Sets the shot direction.
        /// </summary>
        public Vector3 SetShotDirection
        {
            set { shotDirection = value; }
        }

        private System.Action<float> onButtonPressed;

        private UISprite powerUpSlider;
        private readonly Vector3 pos = Vector3.zero;
        private readonly Quaternion rotation = Quaternion.Euler(25, 20, 4);
        private readonly Vector3 scale = new Vector3(0.00135f, 0.00135f, 0.00135f);
        private readonly WaitForSeconds waintOnEnd = new WaitForSeconds(1f);

        private float powerShotPercEfficacy;
        private float time;

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PagePowerShootEventContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PagePowerShootEventContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize()
        {
            
        }

        protected override void InternalStart()
        {
            this.enabled = true;
        }

        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            gaugeCamera.Activate();
            instanceGauge.gameObject.SetActive(true);

            // The ball is turned to face the shot direction so the gauge, briefly parented to it,
            // takes its local rotation relative to that direction; the ball's original facing is
            // restored afterwards.
            GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
            Vector3 original = ball.transform.forward;
            ball.transform.forward = shotDirection;

            instanceGauge.transform.parent = ball.transform;
            instanceGauge.transform.localPosition = pos;
            instanceGauge.transform.forward = shotDirection;
            instanceGauge.transform.localRotation = rotation;
            instanceGauge.transform.localScale = scale;
            // Unparenting keeps the world position, rotation and scale just computed, so the gauge
            // stays where it was placed if the ball moves.
            instanceGauge.transform.parent = null;
            
            ball.transform.forward = original;
            MatchResourcesManager.Instance.ReleaseObject(ball);

            powerUpSlider.fillAmount = 0f;
            this.enabled = true;

            int powerShotLevel = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.PowerShotLevel;
            
            // Level 1 is raised from 0.2 to 0.3. The bar's peak fill equals this value, so with
            // whole levels only level 5 or higher reaches the 0.802 win band, since level 4 peaks
            // at 0.8. Level 0 gives 0, which keeps the bar empty.
            powerShotPercEfficacy = powerShotLevel/5f;
            if (powerShotLevel == 1)
            {
                powerShotPercEfficacy += 0.1f;
            }
            
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.UsePowerShot();
        }

        private System.Collections.IEnumerator exitWat()
        {
            // The callback receives the fill clamped to 0..1, while the sound is chosen from the
            // raw fill.
            float result = Mathf.Clamp01(powerUpSlider.fillAmount);

            if ((powerUpSlider.fillAmount >= winMinVal) && (powerUpSlider.fillAmount <= winMaxVal))
            {
                GameFXManager.Instance.Play("musicWin_short");
            
            }
            else if ((powerUpSlider.fillAmount >= noneMinVal) && (powerUpSlider.fillAmount <= noneMaxVal))
            {
                PlayClick();
            }
            else
            {
                GameFXManager.Instance.Play("musicLost_short");
            }

            yield return waintOnEnd;
            onButtonPressed(result);
        }

        public void ButtonGamePressed()
        {
            PlayClick();
            // Disabling stops FixedUpdate, so the bar freezes at the pressed value before the
            // coroutine reads it; the coroutine keeps running on the disabled component.
            this.enabled = false;
            StartCoroutine(exitWat());
        }

        private void FixedUpdate()
        {
            powerUpSlider.fillAmount = Mathf.PingPong(time, powerShotPercEfficacy);
            // Time grows at the same rate as the peak, so one rise from 0 to the peak takes about
            // one second of fixed time at any level. At efficacy 0.3, time reaches 0.3 after one
            // second, just as it reaches 1.0 at efficacy 1.
            time += Time.fixedDeltaTime * powerShotPercEfficacy;
        }

        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
            instanceGauge.transform.parent = null; 
            instanceGauge.gameObject.SetActive(false);
            gaugeCamera.Disactivate();
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PagePowerShootEventContent";
            }
            contentId = contentIdName.GetHashCode();
        }

    }
}
