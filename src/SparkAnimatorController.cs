/*
 * Blinks each spark renderer on a repeating cycle. sparksParams[i] drives sparksRenderer[i], so
 * the params array needs at least as many entries. Each timer counts up from -pauseTime. The spark
 * shows while the timer is positive and past activationTime resets it. With pauseTime 2 and
 * activationTime 1, a spark is hidden 2 seconds and shown 1 second.
 */
using UnityEngine;

public class SparkAnimatorController : MonoBehaviour {
    [System.Serializable]
    public class Params
    {
        public float pauseTime;
        public float activationTime;

        [System.NonSerialized]
        public float currentPauseTime;

        [System.NonSerialized]
        public bool  renderEnabled             = true;
    }

    #region Editor Variables
    public MeshRenderer[]       sparksRenderer  ;
    [SerializeField]
    public Params[]             sparksParams    ;
    #endregion

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        for(int i=0; i<sparksRenderer.Length; ++i)
        {
            // The flag applied here was computed last frame, so visibility lags one frame behind
            // the timer.
            sparksRenderer[i].enabled    = sparksParams[i].renderEnabled;
            sparksParams[i].currentPauseTime += Time.smoothDeltaTime;

            sparksParams[i].renderEnabled = (sparksParams[i].currentPauseTime > 0)? true : false;
            if(sparksParams[i].currentPauseTime > sparksParams[i].activationTime)
            {
                sparksParams[i].renderEnabled = false;
                // A negative timer starts the hidden pause.
                sparksParams[i].currentPauseTime = -sparksParams[i].pauseTime;
            }
        }	    
	}
}
