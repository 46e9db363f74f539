/*
 * Shows a money value on a label and plays a clip when the value changes. SetScore only updates
 * the text. SetScoreWithAnimation compares the new value with the stored one first, and plays the
 * default clip on an increase or the named decrease clip on a decrease.
 */
using UnityEngine;

namespace UIAnimations
{
    public class ScoreAnimation: MonoBehaviour
    {
        [SerializeField]
        Animation animationMoney;
        [SerializeField]
        UILabel labelMoney;
        [SerializeField]
        ParticleSystem particleMoneyDecrease;
        readonly string animationDecreaseMoney = "MoneyDecreaseAnimation";
        int currentScore;

        void Awake()
        {
            enabled = false;
        }

        public void SetScore(int score)
        {
            currentScore = score;
            labelMoney.text = score.ToString();
        }

        public void SetScoreWithAnimation(int score)
        {
            // The comparison uses currentScore before SetScore overwrites it. An equal score
            // updates the text and plays nothing.
            if (score < currentScore)
            {
                PlayAnimScoreDecrease();
            }
            else if (score > currentScore)
            {
                PlayAnimScoreIncrease();
            }
            SetScore(score);
        }

        void PlayAnimScoreIncrease()
        {
            // Rewind sends the default clip back to its first frame, so an increase that arrives
            // mid-playback restarts it.
            animationMoney.Rewind();
            animationMoney.enabled = true;
            animationMoney.Play();
        }

        void PlayAnimScoreDecrease()
        {
            animationMoney.Play(animationDecreaseMoney);
        }

        void PlayParticleDecrease()
        {
            particleMoneyDecrease.Play();
        }
    }
}
