/*
 * Adds a size pulse to the timed rotation loop in UIRotationLoop. The icon is enlarged by a fifth
 * while an animation runs and returned to its original size when it stops. Awake records both
 * sizes once.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class UIInGameMedikitAnim : UIRotationLoop
    {
        [SerializeField]
        UISprite spriteIcon;
        int initW;
        int initH;
        int finalW;
        int finalH;
        void Awake()
        {
            initW = spriteIcon.width;
            initH = spriteIcon.height;
            // The int cast truncates, so a width of 50 becomes 60 and a width of 33 becomes 39.
            finalW = (int)(initW * 1.2f);
            finalH = (int)(initH * 1.2f);
        }

        protected override void InternalStartAnimation()
        {
            spriteIcon.width = finalW;
            spriteIcon.height = finalH;
        }

        protected override void InternalStopAnimation()
        {
            spriteIcon.width = initW;
            spriteIcon.height = initH;
        }
    }
}
