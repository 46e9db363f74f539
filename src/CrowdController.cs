/*
 * Drives the stadium crowd visuals: colors and flag textures on shared materials for each side,
 * and the crowd animation set according to game state. It observes state changes as hashed state
 * names. On match_start it subscribes to Goal game events, and on match_end it unsubscribes. On
 * commentary it sets both crowds back to the default animation. A goal switches both crowds to the
 * goal set through the sibling CrowdAnimatorController, whose indexes for the team and opponent
 * crowds are looked up once in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(CrowdAnimatorController))]
[RequireComponent(typeof(SparkAnimatorController))]
public class CrowdController : MonoBehaviour, System.IObserver<int> {

	/// <summary>
	/// Indexes into each crowd's animParams array: 0 is the default set and 1 is the goal set.
	/// </summary>
	private const int CROWD_ANIM_INDEX_DEFAULT = 0;
	private const int CROWD_ANIM_INDEX_GOAL = 1;

	//GAME EVENT
	FootballGameEvents gameEvents;
	int eventMask;

	//TEXTURES MEMBERS DATA
	[SerializeField] private Material teamCrowdLevel0Material;
	[SerializeField] private Material opponentCrowdLevel0Material;

	[SerializeField] private Material teamFlagMaterial;
	[SerializeField] private Material opponentFlagMaterial;
	[SerializeField] private Material opponentPendingFlagMaterial;
	[SerializeField] private Material teamPendingFlagMaterial;

	[SerializeField] private Material opponentAnimatedFlagMaterial;
	[SerializeField] private Material teamAnimatedFlagMaterial;

	private CrowdAnimatorController crowdAnimator;
	private int crowdAnimatorTeamIdx;
	private int crowdAnimatorOpponentIdx = 1;

	public void SetTeamCrowdColor(Color color)
	{
		if(teamCrowdLevel0Material != null)
			teamCrowdLevel0Material.SetColor("_Color", color);

		// The crowd color also tints the pending flag on the same side.
		SetTeamPendingFlagColor(color);
	}

	public void SetOpponentCrowdColor(Color color)
	{
		if(opponentCrowdLevel0Material != null)
			opponentCrowdLevel0Material.SetColor("_Color", color);

		SetOpponentPendingFlagColor(color);
	}

	public Color GetTeamCrowdColor()
	{
		// Falls back to white when the material is not assigned.
		return teamCrowdLevel0Material != null ? teamCrowdLevel0Material.GetColor("_Color") : Color.white;
	}

	public Color GetOpponentCrowdColor()
	{
		return opponentCrowdLevel0Material != null ? opponentCrowdLevel0Material.GetColor("_Color") : Color.white;
	}
	
	public void SetTeamFlagTexture(Texture texture)
	{
		if(teamFlagMaterial != null)
			teamFlagMaterial.mainTexture = texture;


		// The same texture goes to both the static and the animated flag material.
		if(teamAnimatedFlagMaterial != null)
			teamAnimatedFlagMaterial.mainTexture = texture;
	}

	public void SetOpponentFlagTexture(Texture texture)
	{
		if(opponentFlagMaterial != null)
			opponentFlagMaterial.mainTexture = texture;

		if(opponentAnimatedFlagMaterial != null)
			opponentAnimatedFlagMaterial.mainTexture = texture;		
	}

	public void SetOpponentPendingFlagColor(Color color)
	{
		if(opponentPendingFlagMaterial != null)
			opponentPendingFlagMaterial.SetColor("_Color", color);
	}

	public void SetTeamPendingFlagColor(Color color)
	{
		if(teamPendingFlagMaterial != null)
			teamPendingFlagMaterial.SetColor("_Color", color);
	}


	void Awake()
	{
		crowdAnimator = GetComponent<CrowdAnimatorController>();
		// GetCrowdIndexById returns -1 when no crowd entry has the given id.
		crowdAnimatorTeamIdx = crowdAnimator.GetCrowdIndexById("team");
		crowdAnimatorOpponentIdx = crowdAnimator.GetCrowdIndexById("opponent");
	}

	// Use this for initialization
	void Start () {
		// Needs no per-frame work; OnNext and game events still reach it while it is disabled.
		enabled = false;
	}

	void Init()
	{
		//EVENTO GAME_EVENT
		eventMask = GameEventsUtils.GetFlagsByEvents( 
			GameEvent.Goal
		);

		gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		gameEvents.Subscribe(GetInstanceID(), eventMask, OnGameEvent);
	}

	void Reset()
	{
		//GAME EVENT
		gameEvents.Unsubscribe(GetInstanceID());
		gameEvents = null;
	}

	void OnGameEvent(GameEvent gameEvent, object eventParams){
		if(gameEvent == GameEvent.Goal)
		{
			crowdAnimator.SetAnimParam(crowdAnimatorTeamIdx, CROWD_ANIM_INDEX_GOAL);
			crowdAnimator.SetAnimParam(crowdAnimatorOpponentIdx, CROWD_ANIM_INDEX_GOAL);
		}
	}


	public void OnNext(int fsmState)
	{
		// States arrive as the hash of their name, so each branch compares with that string's
		// GetHashCode(); any other state is ignored.
		if(fsmState == "match_start".GetHashCode())
		{
			//INIZIALIZZA PARAMETRI
			Init();
		}
		else if(fsmState == "match_end".GetHashCode())
		{
			//RESET DEI PARAMETRI
			Reset();
		}
		else if(fsmState == "commentary".GetHashCode())
		{
			//NELLA FASE DI COMMENTO, REIMPOSTA IL PARAMETRO DI ANIMAZIONE FOLLA AD UN VALORE NEUTRALE
			crowdAnimator.SetAnimParam(crowdAnimatorTeamIdx, CROWD_ANIM_INDEX_DEFAULT);
			crowdAnimator.SetAnimParam(crowdAnimatorOpponentIdx, CROWD_ANIM_INDEX_DEFAULT);
		}
	}

	/// <summary>
	/// Completion and errors of the observed sequence need no handling here.
	/// </summary>
	public void OnCompleted(){}
	public void OnError(System.Exception e){}
	

	void OnDestroy()
	{
		// Only drops the references; the event subscription itself is removed in Reset on
		// match_end.
		gameEvents = null;
		crowdAnimator = null;
	}
}
