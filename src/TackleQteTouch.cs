/*
 * Runs one tackle quick-time event each time it is enabled. FixedUpdate casts a ray from the first
 * press against the Ball and TackleQTEPlayer layers and grades it Intercepted, Foul or Missed.
 * Update instead ends the event as a miss if the target, once seen for long enough, leaves view.
 * Either way the component disables itself and a coroutine chain fires the callbacks, and that
 * chain keeps running while the component is disabled.
 */
using UnityEngine;
using System.Collections;

public class TackleQTETouch : MonoBehaviour
{

    public System.Action<TackleQTEStatus> touchEventCallBack, startEndEventCallBack;
    public System.Func<bool> waitEndConfirmFunc;
    public System.Action endEventCallBack, outOfRendererEventCallBack;

    private int rayLayerMask;
    private bool somethingHitted;
    private bool fingerDown;
    private float visibleTimer;
    private float targetOutOfRendererTime = 0.5f;
    private float visibleTimerTimeout = 0.5f;
    private float startEndWaitTime;
    private float startEndWaitTimeFail = 0.5f;
    private bool targetEnteredRenderer;

    public GameObject targetToCheck;
    public Camera cameraTackle;

    public float minDistance = 1.5f;

    void Awake()
    {
        rayLayerMask = 1 << LayerMask.NameToLayer("Ball") | 1 << LayerMask.NameToLayer("TackleQTEPlayer");
        this.enabled = false;
    }

    /// <summary>
    /// Resets the per-event state, since the same component is enabled again for each event.
    /// </summary>
    void OnEnable()
    {
        somethingHitted = false;
        fingerDown = false;
        targetEnteredRenderer = false;
        visibleTimer = 0;
    }

    void Update()
    {
        if (targetToCheck.renderer.isVisible && Time.timeScale > 0)
        {
            // Dividing by timeScale counts real time: at timeScale 0.5 a 0.01 s frame adds 0.02.
            // The timeScale check skips paused frames and avoids a zero divisor.
            visibleTimer += Time.deltaTime / Time.timeScale;
        }

        if (visibleTimer >= visibleTimerTimeout)
        {
            targetEnteredRenderer = true;
        }

        // Losing sight of the target counts only after 0.5 s of visibility, so a target that was
        // never shown cannot end the event.
        if (targetEnteredRenderer && !targetToCheck.renderer.isVisible)
        {
            somethingHitted = true;
            this.enabled = false;
            StartCoroutine(targetOutOfRenderer());
        }

    }

    void FixedUpdate()
    {

        if ((Input.GetMouseButton(0)) && !somethingHitted && !fingerDown)
        {
            fingerDown = true;
            Vector3 touchInitialPoint = Input.GetTouch(0).position;
            Ray ray = cameraTackle.ScreenPointToRay(CameraUtility.GetRenderTexturePoint(touchInitialPoint,cameraTackle));



            RaycastHit rayHitInfo = new RaycastHit();

            TackleQTEStatus result = TackleQTEStatus.Missed;

            UIMenu.TackleUIContent tackleContent = UIController.Menu.GetMenuContent<UIMenu.TackleUIContent>("TackleUIContent".GetHashCode());


            // A Ball hit is Intercepted and any other hit on the mask is Foul. No hit stays
            // Missed, and the UI is then shown at the ray origin.
            if (Physics.Raycast(ray, out rayHitInfo, Mathf.Infinity, rayLayerMask))
            {
                if (rayHitInfo.transform.gameObject.layer == LayerMask.NameToLayer("Ball"))
                {
                    result = TackleQTEStatus.Intercepted;

                    tackleContent.ShowUI(rayHitInfo.point, true);

                }

                else
                {
                    result = TackleQTEStatus.Foul;
                    tackleContent.ShowUI(rayHitInfo.point, false);
                }
                somethingHitted = true;
            }

            else
            {
                tackleContent.ShowUI(ray.origin, false);
            }
            this.enabled = false;
            StartCoroutine(startEndEvent(result));

        }

        if (Input.touchCount == 0)
        {
            fingerDown = false;
        }

    }



    private IEnumerator startEndEvent(TackleQTEStatus result)
    {
        // startEndWaitTime defaults to 0, so an intercept waits 0 seconds while Foul and Missed
        // wait 0.5 s.
        float waitTime = startEndWaitTime;
        if (result == TackleQTEStatus.Foul || result == TackleQTEStatus.Missed)
        {
            waitTime = startEndWaitTimeFail;
        }
        if (touchEventCallBack != null)
        {
            this.touchEventCallBack(result);
        }
        yield return new WaitForSeconds(waitTime);
        if (startEndEventCallBack != null)
        {
            this.startEndEventCallBack(result);
        }
        StartCoroutine(WaitEndConfirm());
    }

    private IEnumerator WaitEndConfirm()
    {
        if (waitEndConfirmFunc != null)
        {
            // Polls the confirm function once per frame and fires the end callback as soon as it
            // returns false; with no function set, it fires at once.
            while (waitEndConfirmFunc())
            {
                yield return null;
            }
        }
        if (endEventCallBack != null)
        {
            this.endEventCallBack();
        }
    }

    private IEnumerator targetOutOfRenderer()
    {
        if (startEndEventCallBack != null)
        {
            this.startEndEventCallBack(TackleQTEStatus.Missed);
        }
        yield return new WaitForSeconds(targetOutOfRendererTime);
        if (this.outOfRendererEventCallBack != null)
        {
            this.outOfRendererEventCallBack();
        }
        if (endEventCallBack != null)
        {
            this.endEventCallBack();
        }

    }

}
