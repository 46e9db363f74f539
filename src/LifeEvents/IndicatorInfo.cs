/*
 * Holds the transform where a tutorial indicator is placed and an optional action to run when it
 * is pressed; the one-argument constructor leaves the action null, so callers must check it before
 * invoking.
 */
using System;
using UnityEngine;


namespace LifeEvents
{
    public class IndicatorInfo
    {
        public IndicatorInfo(Transform tr, Action callback)
        {
            indicatorDummyTr = tr;
            OnIndicatorPressed = callback;
        }

        public IndicatorInfo(Transform tr)
            : this(tr, null)
        {
        }

        ~IndicatorInfo()
        {
            indicatorDummyTr = null;
            OnIndicatorPressed = null;
        }

        public Transform GetTransform()
        {
            return indicatorDummyTr;
        }

        public Action GetIndicatorPressedCallback()
        {
            return OnIndicatorPressed;
        }

        private Transform indicatorDummyTr;
        private Action OnIndicatorPressed;
    }
}
