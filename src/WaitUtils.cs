/*
 * Coroutine helper that calls a callback after waitTime seconds of scaled game time; the component
 * disables itself on Start.
 */
using UnityEngine;
using System.Collections;

public class WaitUtils : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        this.enabled = false;
    }

    #region Public Methods
    public IEnumerator Wait(float waitTime, System.Action callBack)
    {
        yield return new WaitForSeconds(waitTime);

        callBack();
    }
    #endregion
}
