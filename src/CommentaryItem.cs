/*
 * Displays one row of the commentary list: description text, team-coloured backgrounds, an
 * optional icon and minute, and a flashing effect on the backgrounds. The setup methods fill the
 * widgets and store an FXParam. The component stays disabled until flashing is switched on. While
 * enabled, Update swaps the backgrounds between team colour and flashing colour at each interval
 * until the lifetime runs out, unless looping. After that it restores the team colour and disables
 * itself.
 */
using UnityEngine;
using Commentary;

public class CommentaryItem : MonoBehaviour
{
	private const string minutePostfix = "'";

	[SerializeField]
	private UISprite[] backgroundTeam;

	[SerializeField]
	private UISprite icon;

	[SerializeField]
	private UILabelLocalized label;

	[SerializeField]
	private UILabel minuteLabel;

	[SerializeField]
	private Color flashingColor;

	/// <summary>
	/// When true, flashing ignores lifetime and lasts until DeactivateFlashing or a new setup.
	/// </summary>
	private bool mLoopFlashing;
	private FXParam mFxParam;
	private float currTime;
	private float prevTimeStep;
	private float startTime;
	private Color mTeamColor;

	public FXParam FxParam
	{
		get { return this.mFxParam; }
	}

	public bool FxLoop
	{
		get { return this.mLoopFlashing; }
		set { this.mLoopFlashing = value; }
	}

	void Awake()
	{
		// Disabled from the start so Update runs only while flashing is on.
		base.enabled = false;
	}

	void OnEnable()
	{
		// Every enable restarts the lifetime and interval clocks from the current time.
		this.startTime = Time.time;
		this.prevTimeStep = this.startTime;
		this.currTime = this.startTime;
	}

	void Update()
	{
		// Without FX parameters there is nothing to flash.
		if(this.mFxParam == null)
		{
			base.enabled = false;
			return;
		}

		this.currTime = Time.time;

		// Example: started at 10 s with lifetime 3 s, at 12.9 s it is alive, at 13.0 s it stops,
		// unless looping.
		bool stillAlive = this.mLoopFlashing || (this.currTime - this.startTime) < this.mFxParam.lifetime;
		if(!stillAlive)
		{
			this.DeactivateFlashing();
			return;
		}

		// Example: interval 0.5 s, last toggle at 11.0 s; the next toggle happens at the first
		// frame at or after 11.5 s.
		if(this.currTime - this.prevTimeStep >= this.mFxParam.intervalBetweenFXs)
		{
			// toggles between team colour and flashing colour
			this.SetComponentColor(1f - this.GetComponentColorDelta());
			this.prevTimeStep = this.currTime;
		}
	}

	void OnDestroy()
	{
		this.mFxParam = null;

		for(int i = 0; i < this.backgroundTeam.Length; i++)
		{
			this.backgroundTeam[i] = null;
		}

		Destroy(this.icon);
		this.icon = null;

		Destroy(this.label);
		this.label = null;

		Destroy(this.minuteLabel);
		this.minuteLabel = null;
	}

	public void SetupParams(string iText, Color iColor, FXParam iFxParam, float iMin = -1f)
	{
		// Clears icon, minute and any running flash first, so a reused row keeps nothing from its
		// previous content.
		this.DeactivateOptionalInfos();
		this.DeactivateFlashing();
		this.SetDescription(iText);
		this.SetBgTeam(iColor);

		// A negative minute, the default -1, leaves the minute label hidden.
		if(iMin >= 0f)
			this.SetMinuteLabel(iMin.ToString());

		// Only stored here; flashing starts when the component is enabled.
		this.mFxParam = iFxParam;
	}

	public void SetupParams(string iText, Color iColor, FXParam iFxParam, UIAtlas iIconAtlas, string iIconSpriteName, float iMin = -1f)
	{
		this.SetupParams(iText, iColor, iFxParam, iMin);
		this.SetIcon(iIconAtlas, iIconSpriteName);
		this.ActivateIcon();
	}

	public void CloneDatas(CommentaryItem iItem)
	{
		// Reads the source's icon and its first background, so both must exist; a null minute text
		// is skipped by SetMinuteLabel.
		this.SetIcon(iItem.icon.atlas, iItem.icon.spriteName);
		this.SetBgTeam(iItem.backgroundTeam[0].color);
		this.SetMinuteLabel(iItem.GetMinuteText());
		this.SetDescription(iItem.GetDescription());
		this.mFxParam = iItem.FxParam;
	}

	public void ActivateOptionalInfos()
	{
		this.ActivateIcon();
		this.ActivateMinutes();
	}

	public void DeactivateOptionalInfos()
	{
		this.DeactivateIcon();
		this.DeactivateMinutes();
	}

	public void ActivateIcon()
	{
		this.icon.gameObject.SetActive(true);
	}

	public void DeactivateIcon()
	{
		this.icon.gameObject.SetActive(false);
	}

	public void ActivateMinutes()
	{
		this.minuteLabel.gameObject.SetActive(true);
	}

	public void DeactivateMinutes()
	{
		// Only this method checks minuteLabel for null, which lets OnDestroy-era or reset calls
		// pass safely.
		if(this.minuteLabel != null)
			this.minuteLabel.gameObject.SetActive(false);
	}

	public void ActivateFlashing(bool iLoop = false)
	{
		base.enabled = true;
		this.mLoopFlashing = iLoop;
	}

	public void DeactivateFlashing()
	{
		// 0 maps through SetComponentColor to a blend factor of 1, i.e. pure team colour.
		this.SetComponentColor(0f);
		base.enabled = false;
	}

	private void SetDescription(string iText)
	{
		this.label.text = iText;
	}

	public string GetDescription()
	{
		return this.label.text;
	}

	private void SetMinuteLabel(string iText)
	{
		if(iText == null)
			return;

		this.minuteLabel.text = iText + minutePostfix;
		this.ActivateMinutes();
	}

	public string GetMinuteText()
	{
		return this.minuteLabel != null ? this.minuteLabel.text : null;
	}

	private void SetBgTeam(Color iTeamCol)
	{
		// Example: r, g, b of 0.9 each sum to 2.7, above 2.6, so the flashing colour becomes gray.
		this.mTeamColor = iTeamCol;

		// very bright team colours flash in gray
		if(this.mTeamColor.r + this.mTeamColor.g + this.mTeamColor.b > 2.6f)
			this.flashingColor = Color.gray;

		// Every background, index 0 included, is set to the team colour.
		for(int i = 0; i < this.backgroundTeam.Length; i++)
		{
			this.backgroundTeam[i].color = this.mTeamColor;
		}
	}

	private void SetIcon(UIAtlas iAtlas, string iSpriteName)
	{
		this.icon.atlas = iAtlas;
		this.icon.spriteName = iSpriteName;
		this.ActivateIcon();
	}

	private void SetBackgroundsAlpha(float nAlpha)
	{
		for(int i = 0; i < this.backgroundTeam.Length; i++)
		{
			this.backgroundTeam[i].alpha = nAlpha;
		}
	}

	private void SetBackgroundsColor(float nDelta)
	{
		// Starts at 1, so backgroundTeam[0] always keeps the team colour and never flashes.
		for(int i = 1; i < this.backgroundTeam.Length; i++)
		{
			// Linear blend: nDelta 1 gives the team colour, 0 the flashing colour, 0.5 halfway
			// between.
			this.backgroundTeam[i].color = nDelta * this.mTeamColor + (1f - nDelta) * this.flashingColor;
		}
	}

	public void SetComponentAlpha(float nAlpha)
	{
		// Inverted: nAlpha 0 makes the backgrounds fully opaque, 1 fully transparent.
		this.SetBackgroundsAlpha(1f - nAlpha);
	}

	/// <summary>
	/// Inverted: 0 shows the team colour and 1 the flashing colour. Toggle trace: while
	/// backgroundTeam[1] shows the team colour, the delta is 0, this receives 1 and the blend
	/// factor is 0, so the colour turns to flashing. On the next step the delta is 1, this receives
	/// 0 and the colour turns back to the team colour.
	/// </summary>
	public void SetComponentColor(float nDelta)
	{
		this.SetBackgroundsColor(1f - nDelta);
	}

	public int GetComponentColorDelta()
	{
		// Needs at least two backgrounds. The equality check is exact, so any colour other than
		// the exact team colour, a partial blend included, counts as 1.
		return this.backgroundTeam[1].color.Equals(this.mTeamColor) ? 0 : 1;
	}
}
