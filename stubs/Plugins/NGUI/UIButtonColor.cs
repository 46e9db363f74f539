// Stand-in for NGUI: UIButtonColor, tints a target widget by the button's state (normal, hover, pressed, disabled).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	protected enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	// The object whose widget is tinted; this object when not set.
	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
	public Color pressed = new Color(0.7f, 0.7f, 0.7f, 1f);
	public Color disabledColor = Color.grey;

	Color mDefaultColor;
	bool mInitDone = false;
	State mState = State.Normal;
	bool mIsEnabled = true;

	// The colour of the Normal state: the target widget's colour when first asked.
	public Color defaultColor
	{
		get
		{
			if (!mInitDone)
				OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone)
				OnInit();
			mDefaultColor = value;
			if (mState == State.Normal)
				ApplyColor(value);
		}
	}

	// A disabled button shows disabledColor and takes no clicks.
	public virtual bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled);
		}
	}

	void OnInit()
	{
		mInitDone = true;
		UIWidget w = TargetWidget();
		mDefaultColor = w != null ? w.color : Color.white;
	}

	protected virtual void Awake()
	{
		if (!mInitDone)
			OnInit();
	}

	protected void SetState(State newState)
	{
		if (!mInitDone)
			OnInit();
		mState = newState;
		switch (newState)
		{
			case State.Hover: ApplyColor(hover); break;
			case State.Pressed: ApplyColor(pressed); break;
			case State.Disabled: ApplyColor(disabledColor); break;
			default: ApplyColor(mDefaultColor); break;
		}
	}

	UIWidget TargetWidget()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		return go.GetComponent<UIWidget>();
	}

	void ApplyColor(Color c)
	{
		UIWidget w = TargetWidget();
		if (w != null)
			w.color = c;
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled)
			SetState(isOver ? State.Hover : State.Normal);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled)
			SetState(isPressed ? State.Pressed : State.Normal);
	}
}
