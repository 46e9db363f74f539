/*
 * Calls the callback set through CALLBACK whenever AnimationFinished is invoked; Start disables
 * the component.
 */
using UnityEngine;

public class NotifyAnimationFinished : MonoBehaviour {
    private System.Action callback;

    void Start() {
        enabled = false;
    }

    public System.Action CALLBACK {
        set { callback = value; }
    }

    private void AnimationFinished() {
        callback();
    }
}
