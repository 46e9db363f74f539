/*
 * Holds a value that starts at 0.5; HandleMove sets it from a direction's y, mapping -1..1 onto
 * 0..1.
 */
using UnityEngine;

public class InputRectSlider {
    
    private float sliderValue = 0.5f;

    public float Value {
        get { return sliderValue; }
    }

    public void HandleMove(Vector2 dir)
    {
        sliderValue = (dir.y + 1)/2.0f;
    }
}
