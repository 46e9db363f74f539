/*
 * Shows a label's text one character at a time. SetText stores the text, StartAnimations clears
 * the label and enables Update, and each time characterDuration seconds pass one more character is
 * shown. Each tick disables the component and re-enables it while characters remain.
 * SkipAnimations shows the whole text at once.
 */
using UnityEngine;

namespace UIAnimations
{
    public class UITypewriterAnimation : UITimedAnimationInterface
    {
        public float characterDuration = 1.0f;

        [SerializeField]
        private UILabel labelBuffer;

        private int currentchar;

        private int    lastChar;

        private string text = string.Empty;

        private float   curTime;

        private bool    isAnimating;

        void Update ()
        {
            this.curTime += Time.deltaTime;

            // curTime goes back to 0 on every tick, so each character waits a full
            // characterDuration.
            if (this.curTime >= this.characterDuration)
            {
                this.UpdateAnimation();
            }
        }


        public override void StartAnimations()
        {
            Reset ();

            this.labelBuffer.text = string.Empty;
            this.currentchar      = 0;
            // SetText has to come first, because the end index is taken here from the stored text.
            this.lastChar         = this.text.Length;

            this.enabled = true;

            this.isAnimating = true;
        }

        protected void UpdateAnimation ()
        {
            // Shows currentchar characters, then advances. For "abc" the ticks show "", "a", "ab",
            // "abc". After the fourth tick currentchar is 4, which exceeds lastChar 3, so the
            // component stays disabled.
            string tempText = this.text.Substring (0, this.currentchar++);

            labelBuffer.text = tempText;

            Reset();

            if(this.currentchar <= this.lastChar)
            {
                this.enabled = true;
            }
        }

        public void SetText(string itext)
        {
            this.labelBuffer.text = itext;
            // The stored text is the label's processedText after assignment, so the substrings
            // come from that processed string.
            this.labelBuffer.text = this.labelBuffer.processedText;
            this.text = this.labelBuffer.text;
        }

        private void FindWord (string itext)
        {
        }

        public void SkipAnimations ()
        {
            Reset();
            // Setting currentchar past lastChar makes IsAnimating false and stops any later tick
            // from re-enabling.
            this.currentchar = this.lastChar + 1;
            this.labelBuffer.text = this.text;
        }

        public bool IsAnimating ()
        {
            // isAnimating is cleared at the first tick, so during the reveal the index test is
            // what keeps this true.
            return isAnimating || currentchar <= lastChar;
        }

        private void Reset()
        {
            this.enabled = false;
            this.isAnimating = false;
            this.curTime = 0.0f;
        }
    }
}
