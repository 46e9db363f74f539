/*
 * Once enabled, waits for a new touch that hits a collider on the Ball layer, then reports where
 * on the ball it landed. On a hit, Update places the ball selector aimed at the hit point, shows
 * it, stops the minigame, hides the ball for the rest of the frame and starts CallBack; LateUpdate
 * shows the ball again. CallBack runs the touch callback at once and the end callback after
 * endWait. It then reopens the selector, drops both callbacks and disables the component, so the
 * callbacks must be set again before each use.
 */
using UnityEngine;
using System.Collections;

public class SphereTouchDetector : MonoBehaviour
{

    private System.Action<float, float> touchCallBack, endCallBack;
    private int rayLayerMask;

    public float SPHERE_NOT_TOUCHED = MATH_CONSTANT.FLOAT_EPSILON;
    private float endWaitTime = 1f;
    private WaitForSeconds endWait;
    private BallSelectorController ballSelectorCtrl;
    private GameObject ball, ballSelectorObject;
    private MinigameManager miniGameManager;
    private bool fingerDown, touchDetectedInUpdate;

    private RaycastHit rayHitInfo = new RaycastHit();

    public bool hitted
    {
        get;
        private set;
    }

    /// <summary>
    /// Rebuilds the cached WaitForSeconds so that CallBack picks up the new delay.
    /// </summary>
    public float EndWaitTime
    {
        set
        {
            endWaitTime = value;
            endWait = new WaitForSeconds(endWaitTime);
        }
    }

    public System.Action<float, float> TouchCallBack
    {
        set
        {
            touchCallBack = value;
        }
    }

    public System.Action<float, float> EndCallBack
    {
        set
        {
            endCallBack = value;
        }
    }

    void Awake()
    {
        this.hitted = false;
        this.rayLayerMask = 1 << LayerMask.NameToLayer("Ball");
        endWait = new WaitForSeconds(endWaitTime);
    }

    void Start()
    {
        miniGameManager = GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager);
        this.enabled = false;
        ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball);
        ballSelectorObject = MatchResourcesManager.Instance.GetObjectByID("BallSelector");
        ballSelectorCtrl = ballSelectorObject.GetComponent<BallSelectorController>();
        MatchResourcesManager.Instance.ReleaseObject(ballSelectorObject);
    }

    void Update()
    {
        // fingerDown allows one raycast per press and clears only when no touches remain, while
        // hitted blocks new hits as long as CallBack is still waiting.
        if (InputFilter.GetInstance().DetectClick() && !hitted && !fingerDown)
        {
            fingerDown = true;
            Vector3 touchInitialPoint = Input.GetTouch(0).position;
            Ray ray = Camera.main.ScreenPointToRay(CameraUtility.GetRenderTexturePoint(touchInitialPoint,Camera.main));

            Vector3 hitPreview = Vector3.one * this.SPHERE_NOT_TOUCHED;
            
            if (Physics.Raycast(ray, out rayHitInfo, Mathf.Infinity, rayLayerMask))
            {
                // The offset from the ball's centre is turned into camera space, so x and y are
                // right and up as seen by the camera.
                hitPreview = rayHitInfo.point - rayHitInfo.collider.transform.position;
                hitPreview = Camera.main.transform.InverseTransformDirection(hitPreview);
                touchDetectedInUpdate = true;
                StopBall();
                RenderBallPhysicGlitchWorkaround(false);
                SlowMotionManager.GetInstance.Normal();
                StartCoroutine(this.CallBack(hitPreview.x, hitPreview.y));
            }
        }

        if (Input.touchCount == 0)
        {
            fingerDown = false;
        }
    }

    private void StopBall()
    {
        ballSelectorCtrl.Close();
        var ballPos = ball.transform.position;
        var fwd = rayHitInfo.point - ballPos;
        fwd.Normalize();
        ballSelectorObject.transform.localPosition = ballPos;
        ballSelectorObject.transform.forward = fwd;
        ballSelectorObject.SetActive(true);
        // Renders the camera right away, with the selector already placed, before the minigame
        // stops.
        Camera.main.Render();
        miniGameManager.MinigameStop();
    }

    private void LateUpdate()
    {
        // In the frame of a hit a touch was just read, so fingerDown is still set and the ball
        // comes back after Update.
        if (touchDetectedInUpdate && fingerDown)
        {
            RenderBallPhysicGlitchWorkaround(true);
            touchDetectedInUpdate = false;
        }
    }

    private void RenderBallPhysicGlitchWorkaround(bool status)
    {
        ball.SetActive(status);
        

    }

    private IEnumerator CallBack(float hitX, float hitY)
    {
        this.hitted = true;

        if (touchCallBack != null)
        {
            this.touchCallBack(hitX, hitY);
        }

        yield return endWait; 

        if (endCallBack != null)
        {
            this.endCallBack(hitX, hitY);
            
        }
        // hitted clears only after the end callback, so no second hit can start while that
        // callback runs.
        this.hitted = false;
        if (ballSelectorCtrl != null)
        {
            ballSelectorCtrl.Open();
        }
        this.touchCallBack = null;
        this.endCallBack = null;

        this.enabled = false;
    }

    void OnDestroy(){
        ballSelectorObject = null;
        ball = null;
    }
}
