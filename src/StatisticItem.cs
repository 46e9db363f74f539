/*
 * Draws one skill as a 0–100 bar, with a coloured overlay for a pending change. SetValues first
 * hides the change widgets. For values under 100 with a non-zero change, it places and sizes the
 * overlay, turns the arrow and labels green for a gain or red for a loss, and shows the signed
 * change. The value label is written in every case.
 */
using UnityEngine;

public class StatisticItem : MonoBehaviour
{
    [SerializeField]
    private UILabel labelValue = null;

    [SerializeField]
    private UILabel labelInc = null;

    [SerializeField]
    private UISlider sliderBar = null;

    [SerializeField]
    private UISlider sliderDiffIndicator = null;

    [SerializeField]
    private UISprite spriteBackground = null;

    [SerializeField]
    private UISprite spriteInc = null;

    private int barWidth;

    private void Awake()
    {
        // Caches the background width in pixels; UpdateUI uses it to turn a 0–100 value into a
        // horizontal offset for the overlay.
        barWidth = spriteBackground.width;
        this.enabled = false;
    }

    public void SetValues(int val, int incVal)
    {
        ResetUI();
        // At 100 or more, only the value label is updated: the bar keeps its last fill, and the
        // overlay stays at zero width from ResetUI.
        if (val < 100)
        {
            if (incVal > 0)
            {
                UpdateUI(Color.green, val, incVal, 0);

                UpdateIncIndicator(Vector3.forward * -90, Color.green);

                spriteInc.alpha = labelInc.alpha = 1.0f;
                labelInc.text = incVal.ToString();
            }
            else if (incVal < 0)
            {
                UpdateUI(Color.red, val, incVal, incVal * -1);

                UpdateIncIndicator(Vector3.forward * -268, Color.red);

                spriteInc.alpha = labelInc.alpha = 1.0f;
                labelInc.text = incVal.ToString();
            }
            sliderBar.value = val / 100.0f;
        }
        labelValue.text = val.ToString();
    }

    private void UpdateIncIndicator(Vector3 rot, Color color)
    {
        spriteInc.gameObject.transform.localEulerAngles = rot;
        spriteInc.color = color;
    }

    private void UpdateUI(Color color, int val, int incVal, int diffPos)
    {
        labelValue.text = val.ToString();
        // Integer math, so it truncates. Example with barWidth 200 and val 60: a gain passes
        // diffPos 0, giving offset 120. A loss of 20 passes diffPos 20, giving offset 80, so the
        // overlay starts where the lowered value would end.
        sliderDiffIndicator.gameObject.transform.localPosition = Vector3.right * ((barWidth * (val - diffPos)) / 100);

        int diff = (100 - val);
        // A gain is capped to the room left below 100: val 90 with incVal 20 gives diff 10, so the
        // width is 0.1. For a loss, diff is positive and incVal negative, so the absolute change
        // is used.
        if (diff < incVal)
            sliderDiffIndicator.value = diff / 100.0f;
        else
            sliderDiffIndicator.value = Mathf.Abs(incVal) / 100.0f;
        labelInc.color = color;
        sliderDiffIndicator.foregroundWidget.color = color;
    }

    private void ResetUI()
    {
        labelInc.alpha = spriteInc.alpha = 0.0f;
        sliderDiffIndicator.value = 0.0f;
    }
}
