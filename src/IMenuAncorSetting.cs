/*
 * Anchors chosen edges of one NGUI widget to the scene's first UI root when Initialize is called,
 * each with its own absolute offset. Awake only disables the behaviour, so nothing runs per frame
 * and the anchoring happens through the external Initialize call.
 */
using UnityEngine;

public class IMenuAncorSetting : MonoBehaviour
{
	//----------------------------------------------------------------------
	private const string rootName = "UI Root (2D)";

    [SerializeField]
	private bool attachLeft;
    [SerializeField]
    private int leftOffset;

    [SerializeField]
    private bool attachRight;
    [SerializeField]
    private int rightOffset;
    
	[SerializeField]
    private bool attachBottom;
	[SerializeField]
    private int bottomOffset;

    [SerializeField]
    private bool attachTop;
	[SerializeField]
	private int topOffset;

    [SerializeField]
    UIWidget targetToAnchor;

	private Transform root;

	//----------------------------------------------------------------------
	private void Awake()
	{
		enabled = false;
	}

	/// <summary>
	/// Does nothing when no widget is assigned. UIRoot.list must hold at least one root, because
	/// entry 0 is read without a check. The root is cached only for the four setup calls and
	/// cleared afterwards.
	/// </summary>
	public void Initialize()
	{
		if (targetToAnchor != null)
		{
			root = UIRoot.list[0].gameObject.transform;

			SetupLeftAnchor();
			SetupRightAnchor();
			SetupBottomAnchor();
			SetupUpAnchor();

			root = null;
		}
	}
	
	/// <summary>
	/// Each side is set on its own. A side whose flag is off keeps whatever anchor the widget
	/// already had.
	/// </summary>
	private void SetupLeftAnchor()
	{
		if (attachLeft)
		{
			targetToAnchor.leftAnchor.target = root;
			targetToAnchor.leftAnchor.absolute = leftOffset;
		}
	}

	private void SetupRightAnchor()
	{
		if (attachRight)
		{
			targetToAnchor.rightAnchor.target = root;
			targetToAnchor.rightAnchor.absolute = rightOffset;
		}
	}

	private void SetupBottomAnchor()
	{
		if (attachBottom)
		{
			targetToAnchor.bottomAnchor.target = root;
			targetToAnchor.bottomAnchor.absolute = bottomOffset;
		}
	}

	private void SetupUpAnchor()
	{
		if (attachTop)
		{
			targetToAnchor.topAnchor.target = root;
			targetToAnchor.topAnchor.absolute = topOffset;
		}
	}

	private void OnDestory()
	{
		targetToAnchor = null;
	}
}
