/*
 * Animates a single shader float that draws an experience bar, stepping one entry per frame
 * through a table of 101 precomputed values. InitializeUIExp fills the table and caches the
 * texture's material. SetValuesForAnimation turns fractions from 0 to 1 into a start index and an
 * end index. Play enables Update, which writes entries until the end index comes up and then calls
 * OnFinished. SetExpValueAndShow and SkipAnimation write one value directly, without animating.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class UIExpAnimation : UIAnimationFrame
    {
        [SerializeField]
        UITexture textureExp;
        Material expMaterial;
        string expValueString = "_ExpValue";
        public string propertyName;
        public float duration = 1.0f;
		public float fromValue;
        public float toValue;
        int expValLength = 100;
        readonly float MIN_VAL = 0.3f;
        readonly float MAX_VAL = 0.7f;
        int currentIndex;
        int lastIndex;
        float[] expValues;

        void Awake()
        {
            enabled = false;
        }

        public void InitializeUIExp()
        {
            Initialize();
            expMaterial = textureExp.material;
            expValLength = 100;
            // The table has 101 entries, one for each whole percent from 0 to 100.
            expValues = new float[expValLength + 1];
            for (int i = 0; i <= expValLength; i++)
            {
                float iDest = 0;
                // Each entry is the percentage after the range mapping in AdaptRange. For example,
                // i = 0 gives 0.21, i = 50 gives 0.56 and i = 100 gives 0.91.
                AdaptRange(ref iDest, i / ((float)expValLength));
                expValues[i] = iDest;
                
            }
            enabled = false;
        }

        void Update()
        {
            UpdateAnim(currentIndex);
            // The index wraps from 100 back to 0, so a start above the end runs through the top of
            // the table and around to the end.
            currentIndex = (currentIndex + 1) % (expValLength + 1);
            // The stop is checked after drawing, so the last entry drawn is the one just before
            // lastIndex. For example, going from 0.2 to 0.5 draws entries 20 to 49.
            if (currentIndex == lastIndex)
            {
                enabled = false;
                AnimationFinished();
            }
        }

        public void SetExpValueAndShow(float ival)
        {
			float mappedValue = 0;
			AdaptRange (ref mappedValue, ival);
			// An input of exactly 1 is written unmapped. Every other input is written as 1 minus
			// its mapped value, the same form the table values take.
			if (ival == 1)
			{
				expMaterial.SetFloat (expValueString, ival);
			}
			else
			{
				expMaterial.SetFloat (expValueString, 1 - mappedValue);
			}
        }

        public void SetValuesForAnimation(float iFrom, float iTo)
        {
            // The cast truncates, so 0.257 becomes index 25.
            currentIndex = (int)(iFrom * 100);
            lastIndex = (int)(iTo * 100);
            // 0 and 100 stop one entry further on (at 1, and at 0 after the wrap), so the empty
            // and the full bar are drawn last.
            if(lastIndex == 100 || lastIndex == 0)
            {
                lastIndex = (lastIndex + 1) % (expValLength + 1);
            }
        }

        void UpdateAnim(int index)
        {
            expMaterial.SetFloat(expValueString, 1 - expValues[index]);
            // The panel is refreshed after every write so that the changed material value is
            // redrawn.
            textureExp.panel.Refresh();
        }
        public override void Play()
        {
            enabled = true;
        }

        public override void ResetAnimations()
        {
            enabled = false;
        }

        void AnimationFinished()
        {
            OnFinished();
        }

		public override void SkipAnimation()
		{
			SetExpValueAndShow (toValue);
		}

        /// <summary>
        /// The mapping is (b + 0.3) * 0.7, which takes inputs from 0 to 1 onto 0.21 to 0.91.
        /// </summary>
        void AdaptRange(ref float a , float b)
        {
            a = (b + MIN_VAL) * MAX_VAL;

        }
    }
}
