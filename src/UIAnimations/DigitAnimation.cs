/*
 * Steps a label's single digit forward one value at a time, wrapping from 9 to 0, until it shows
 * the target digit, then reports completion through OnFinished. SetValueForAnimation picks the
 * target and counts the steps, Play starts the frame loop, and Update advances one digit each time
 * totalTime seconds have built up. The last shown target becomes the next start, so successive
 * calls chain from digit to digit. SkipAnimation and ShowLabelDigit jump straight to the target
 * instead.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class DigitAnimation: UIAnimationFrame
    {
        [SerializeField]
        UILabel label;
        int startDigit;
        int digitDistance;
        int endDigit;
        float currentTime;
        bool isAnimating;
        public float totalTime = 1;
        readonly int upperDigitThreshold = 10;

        public void Awake()
        {
            Initialize();
            canPlay = false;
            // If the label text is not an integer, TryParse leaves startDigit at 0.
            int.TryParse(label.text, out startDigit);
        }

        void Update()
        {
            if (isAnimating)
            {
                // The first digit change comes totalTime seconds after Play, and each later change
                // comes totalTime seconds after the one before it.
                if (currentTime >= totalTime)
                {
                    UpdateAnimation();
                }
                currentTime += Time.deltaTime;
            }
        }

        /// <summary>
        /// Counts forward steps modulo upperDigitThreshold from startDigit to idigit. For example,
        /// going from 7 to 2 passes 8, 9, 0, 1, 2, which is 5 steps. Equal digits give 0.
        /// </summary>
        void CalcDigitDistance(int idigit)
        {
            digitDistance = 0;
            int iCurrentValue = startDigit;
            while (iCurrentValue != idigit)
            {
                digitDistance++;
                iCurrentValue = (iCurrentValue + 1) % upperDigitThreshold;
            }
        }

        void StartDigitAnimation()
        {
            // startDigit keeps growing, but the label shows only the value modulo 10, so it wraps
            // from 9 to 0.
            label.text = (++startDigit % upperDigitThreshold).ToString();
        }

        void UpdateAnimation()
        {
            if (digitDistance > 0)
            {
                isAnimating = false;
                StartDigitAnimation();
                currentTime = 0;
                isAnimating = true;
                // When the count reaches 0, the next call to UpdateAnimation takes the else branch
                // and finishes instead.
                digitDistance--;
            }
            else
            {
                AnimationFinished();
            }
        }

        void AnimationFinished()
        {
            ResetValues();
            OnFinished();
        }

        public override  void Play()
        {
            enabled = true;
            isAnimating = true;
        }

        void ResetValues()
        {
            currentTime = 0;
            isAnimating = false;
            enabled = false;
        }

        public void SetValueForAnimation(int digitValue)
        {
            // The previous target becomes the new start, so the step count is measured from the
            // digit shown last.
            startDigit = endDigit;
            endDigit = digitValue;
            CalcDigitDistance(endDigit);
            this.label.enabled = true;
        }

        public void ShowLabelDigit()
        {
            // This only takes effect while the label is visible. HideLabelDigit turns it off, and
            // SetValueForAnimation turns it back on.
            if (label.enabled)
            {
                startDigit = endDigit;
                label.text = endDigit.ToString();
            }
        }

        public void HideLabelDigit()
        {
            this.label.enabled = false;
        }

        public override void SkipAnimation()
        {
            isAnimating = false;
            ShowLabelDigit();
        }

        void OnDestroy()
        {
            label = null;
        }
    }
}
