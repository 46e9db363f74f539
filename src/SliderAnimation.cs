/*
 * Per-frame animation helpers, meant to be called each frame until they return true. FillSliders
 * steps a group of sliders toward target percentages. ScaleUp and ScaleDown interpolate a
 * transform between two fixed scales. All state is static, so every caller shares the slider delay
 * timer.
 */
#region Usings

using UnityEngine;

#endregion

public static class SliderAnimation
{
    #region Fields

    public static float speed = 1.0f;

    public static float graphicIncreaseAmount = 0.002f;

    public static float graphicWaitTime = 0.0001f;
    
    private static Vector3 startAnimationScale =  Vector3.right * 1 + Vector3.up * 1.5f + Vector3.forward * 1;

    private static Vector3 endAnimationScale = Vector3.right * 1 + Vector3.up * 1f + Vector3.forward * 1;

    /// <summary>
    /// The scales differ only in y, by 0.5. At speed 1, a full scale animation therefore takes 0.5
    /// seconds.
    /// </summary>
    private static float scaleAnimationLength = Vector3.Distance(startAnimationScale, endAnimationScale);

    private static float multipleSlidersDelay = 0.0f;

    #endregion

    #region Public Methods

    /// <summary>
    ///   Fill the sliders you pass the method.
    /// </summary>
    /// <param name="uiSliders"> The sliders.</param>
    /// <param name="values"> The percentage value.</param>
    /// <returns> True if the sliders reached the destination.</returns>
    public static bool FillSliders(UISlider[] uiSliders, float[] values)
    {
        var completed = false;
        // Steps only once the accumulated frame time reaches graphicWaitTime, then resets the
        // timer.
        multipleSlidersDelay += Time.deltaTime;
        if (multipleSlidersDelay >= graphicWaitTime)
        {
            completed = true;
            
            for(var index = 0;index < uiSliders.Length; index++)
            {
                // Example: a target of 40 becomes 0.4, which takes 200 steps of 0.002 from zero.
                // values must be at least as long as uiSliders.
                uiSliders[index].value += graphicIncreaseAmount;

                // Clamps any overshoot to the target. completed stays true only when every slider
                // reached its target on this step.
                if (uiSliders[index].value >= (values[index] / 100))
                {
                    uiSliders[index].value = (values[index] / 100);
                }
                else
                {
                    completed = false;
                }
            }

            multipleSlidersDelay = 0.0f;
        }

        return completed;
    }

    public static bool ScaleUp(Transform target, float startTime)
    {
        // Stops once within FLOAT_ZERO of the taller start scale. Lerp clamps the fraction at 1,
        // and the call that lands the scale still returns false, so true comes on the next call.
        if (Vector3.Distance(target.localScale, startAnimationScale) > MATH_CONSTANT.FLOAT_ZERO)
        {
            var distCovered = (Time.time - startTime) * speed;
            var fracJourney = distCovered / scaleAnimationLength;
            target.localScale = Vector3.Lerp(endAnimationScale, startAnimationScale, fracJourney);
            return false;
        }

        return true;
    }

    public static bool ScaleDown(Transform target, float startTime)
    {
        if (Vector3.Distance(target.localScale, endAnimationScale) > MATH_CONSTANT.FLOAT_ZERO)
        {
            var distCovered = (Time.time - startTime) * speed;
            var fracJourney = distCovered / scaleAnimationLength;
            target.localScale = Vector3.Lerp(startAnimationScale, endAnimationScale, fracJourney);
            return false;
        }
        
        return true;
    }

    #endregion
}
