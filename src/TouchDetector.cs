/*
 * Passes the mouse position to the callback on every click InputFilter detects; Start disables it,
 * so it runs only once enabled elsewhere.
 */
using UnityEngine;

public class TouchDetector : MonoBehaviour {

    private System.Action<float, float> touchCallBack;

    public System.Action<float, float> TouchCallBack {
        set{
            touchCallBack = value; 
        }
    }

    void Start()
    {
        this.enabled = false;
    }


	void Update () {
        if (InputFilter.GetInstance().DetectClick())
        {
            this.touchCallBack(Input.mousePosition.x, Input.mousePosition.y);
        }
    }
}
