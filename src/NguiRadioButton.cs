/*
 * Makes a list of buttons act as radio buttons. Activate presses the button this component sits on
 * and releases every other button in the list. Each button needs a child Collider and UISprite,
 * plus NguiChangeDepth and TweenScale on itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class NguiRadioButton : MonoBehaviour
{
    public List<GameObject> buttons;

    public string pressedSprite = "woodenFront";
    public string releasedSprite = "woodenBack";

    public Vector3 pressedScale = new Vector3(1.05f, 1.05f, 1.05f);
    public Vector3 releasedScale = new Vector3(1f, 1f, 1f);
    public float durationScale = .15f;

    public void Activate()
    {
        foreach (GameObject button in buttons)
        {

            if (button == gameObject)
            {
                Pressed(button);
            }
            else
            {
                Released(button);
            }
        }
    }

    private void Pressed(GameObject button)
    {
        // Disabling the collider keeps the pressed button from being activated again until another
        // button releases it.
        button.GetComponentInChildren<Collider>().enabled = false;
        button.GetComponentInChildren<UISprite>().spriteName = pressedSprite;
        button.GetComponent<NguiChangeDepth>().Pressed();
        button.GetComponent<TweenScale>().from = releasedScale;
        button.GetComponent<TweenScale>().to = pressedScale;
        // Resetting before enabling restarts the tween from its from scale, so the scale-up plays
        // again even if an earlier tween already finished.
        button.GetComponent<TweenScale>().ResetToBeginning();
        button.GetComponent<TweenScale>().enabled = true;
    }

    private void Released(GameObject button)
    {
        button.GetComponentInChildren<Collider>().enabled = true;
        button.GetComponentInChildren<UISprite>().spriteName = releasedSprite;
        button.GetComponent<NguiChangeDepth>().Released();
        button.GetComponent<TweenScale>().from = pressedScale;
        button.GetComponent<TweenScale>().to = releasedScale;
        button.GetComponent<TweenScale>().ResetToBeginning();
        button.GetComponent<TweenScale>().enabled = true;
    }

}
