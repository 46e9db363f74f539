/*
 * A pooled indicator. Prewarming parks it at local (10000,10000,0) and keeps it across scene
 * loads, and spawning enables its panel and plays its entering clip. Its OnDestroy override plays
 * the exit clip, and AnimationFinished parks it again and disables the panel. Setup fits the
 * parent transform over a target and stores one press callback.
 */
using UnityEngine;
using ObjectsPool;

public class UIIndicatorManagedObject : ObjectsPool.ManagedObject {

    private const string animExitId = "Arrow_Anim_exit";

    private const string animLoopId = "Arrow_Anim_01";
    
    [SerializeField]
	private Animation anim;

    [SerializeField]
	private UIPanel panel;

    [SerializeField]
    private ParticleSystem particleExit;

    private Vector3 hidePosition;

	public event System.Action OnIndicatorPressed;
	
    /// <summary>
    /// Assigning the event replaces any earlier subscriber, so only the latest callback runs on
    /// OnPressed.
    /// </summary>
    public void Setup(Transform t, System.Action callback) {

        SetTransform(t);

		OnIndicatorPressed = callback;
	}

    private void SetTransform(Transform nTransf)
    {
        transform.parent.position = nTransf.position;
        transform.parent.eulerAngles = nTransf.eulerAngles;

        // Each axis of scale is the target's world scale divided by the grandparent's, so the
        // parent matches the target's world size: a target of (2,2,1) under a grandparent of
        // (0.5,0.5,1) gives a local scale of (4,4,1).
        Vector3 acurateScale = nTransf.lossyScale;
        Vector3 indicatorParentScale = transform.parent.parent.lossyScale;

        Vector3 realScaleValues = new Vector3(acurateScale.x / indicatorParentScale.x, acurateScale.y / indicatorParentScale.y, acurateScale.z / indicatorParentScale.z);
        transform.parent.localScale = realScaleValues;
    }

    private void SetLocalTransform(Transform nTransf)
    {
        transform.localPosition = nTransf.localPosition;
        transform.localScale = nTransf.localScale;
        transform.localEulerAngles = nTransf.localEulerAngles;
    }
	
    public override void OnPrewarm()
    {
        hidePosition = new Vector3(10000, 10000, 0);

        DontDestroyOnLoad(this.gameObject);

        ManagedObject.SetActive(gameObject, true);

        transform.localPosition = hidePosition;
    }

    public void PlayEnteringAnimation()
    {
        anim.Play();
    }

    public void PlayExitingAnimation()
    {
        anim.Play(animExitId);
    }

	public override void OnInstantiate() {
        panel.enabled = true;
        PlayEnteringAnimation();
	}
	
	public override void OnDestroy() {
        PlayExitingAnimation();
	}

    private void PlayParticleExit()
    {
        particleExit.Play();
    }

    private void AnimationFinished()
    {
        transform.localPosition = hidePosition;
        panel.enabled = false;
    }
	
	public void OnPressed() {
		if (OnIndicatorPressed != null) {
			OnIndicatorPressed();
		}
	}
}
