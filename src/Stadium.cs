/*
 * Holds a stadium's scene references: goal geometry for each side, ambient presets, and the crowd,
 * shield and bench controllers. Awake disables the component, builds the borders for the
 * configured side, splits the stadium's transforms into two tag-driven level controllers (scenery
 * and crowd density), and configures the advertising boards. The public setters forward to those
 * pieces and skip any optional controller left unassigned. The level and density methods depend on
 * Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stadium : MonoBehaviour{

    #region Nested Class
    [System.Serializable]
    public class Info
    {

        public enum AreaType
        {
            Small,
            Regular,
        }

        public Transform cornerFlagL;
        public Transform cornerFlagR;

        //Goal Area
        public Transform goalPostBL;
        public Transform goalPostBR;
        public Transform goalPostDepthBL;
        public Transform goalPostDepthBR;
        public Transform goalPostTL;
        public Transform goalPostTR;
        public Transform goalCenter;

        //Net
        public SoccerNet net;

        public Vector2 GoalArea;
        public AreaType    areaType     = AreaType.Small;

        /// <summary>
        /// Finalizer that runs on garbage collection and drops the post and flag references; the
        /// net reference is left as is.
        /// </summary>
        ~Info()
        {
            cornerFlagL         = null;
            cornerFlagR         = null;
            goalPostBL          = null;
            goalPostBR          = null;
            goalPostDepthBL     = null;
            goalPostDepthBR     = null;
            goalPostTL          = null;
            goalPostTR          = null;
            goalCenter          = null;
        }

        /// <summary>
        /// Passes only when iPos is below the top-left post by at least a margin of heightDis and
        /// lies within iRange of either bottom post on the ground plane. With bottom posts at y 0,
        /// the top post at 2.4 and heightDis 0.5, a point at y 2.8 passes the height test and one
        /// at y 3.0 fails.
        /// </summary>
        public bool    IsNearGoalMouth( Vector3 iPos, float iRange, float heightDis )
        {
            //height check
            bool feetOnly = iPos.y < goalPostTL.position.y + heightDis;

            // iPos is a struct copy, so flattening it to post height does not change the caller's
            // vector and leaves only horizontal distance in the range test.
            iPos.y = goalPostBL.position.y;
            feetOnly = feetOnly && ( Vector3.Magnitude( iPos - goalPostBL.position) < iRange || Vector3.Magnitude( iPos - goalPostBR.position) < iRange );
            return feetOnly;
        }
    }

    [System.Serializable]
    public class StadiumAmbientCustomization
    {
        public string               ambientId;
        public GameObject[]         activate;
        public GameObject[]         deactivate;
        public Color                cameraClearColor;

        /// <summary>
        /// Activation runs before deactivation, so an object listed in both ends inactive. With a
        /// null camera, only the objects change.
        /// </summary>
        public void SetCustomization(Camera mainCamera)
        {
            for(int i=0; i<activate.Length; ++i)
            {
                activate[i].SetActive(true);
            }

            for(int i=0;i<deactivate.Length; ++i)
            {
                deactivate[i].SetActive(false);
            }

            if(mainCamera != null)
            {
                mainCamera.backgroundColor = cameraClearColor;
            }
        }
    }

    public enum PlayerSide
    {
        North,
        South,
    }
    #endregion Nested Class

    #region Editor Varible
    [SerializeField]
    private string                          effectsID;
    [SerializeField]
    private Info                            north;
    [SerializeField]
    private Info                            south;

    [SerializeField]
    private StadiumBorders                  stadiumBorder;

    public Transform                        ground;

    [SerializeField]
    private CrowdController                 crowdController;
    [SerializeField]
    private TeamShieldController            shieldController;
    [SerializeField]
    private BenchPlayersController          benchController;

    /// <summary>
    /// Read once in Awake to build stadiumBorder; changing it later does not rebuild the borders.
    /// </summary>
    public PlayerSide                       side;
    [SerializeField]
    private StadiumAmbientCustomization[]   ambientCustomizations;

	[SerializeField]
	private Renderer 						jumbotronRenderer;
    #endregion

    #region Runtime Variable
    private StadiumLevelController          elementsLvlCtrl;

    private StadiumLevelController          crowdLvlCtrl;
    #endregion

    #region public getter
    public string   EffectsID
    {
        get { return effectsID; }
    }

    [SerializeField]
    public Info     StadiumNorth
    {
        get{ return north; }
    }

    public Info     StadiumSouth
    {
        get{ return south; }
    }
    public StadiumBorders StadiumBorder
    {
        get { return stadiumBorder; }
    }

    /// <summary>
    /// The stadium's id is the name of its GameObject.
    /// </summary>
    public string   stadiumId
    {
        get { return gameObject.name; }
    }

    public Renderer JumbotronRenderer
    {
        get { return jumbotronRenderer; }
    }
    #endregion

	public float advertismentspeed = 0.5f;
	public float advertismentOffset = 0.25f;
	public float advertismentidleTime = 3.0f;
	public List<GameObject> advertismentBoards = new List<GameObject>();
	
    void Awake(){
        enabled                 = false;
		
        stadiumBorder           = new StadiumBorders(this, side);
        //we want to deactivate, or activate by using this component, so we cant use the object activation, two diferent behaviours.
        List<Transform> allObjects  = new List<Transform>();
        // allObjects is turned into a fresh array for each level controller below, each built with
        // its own low, mid and high tag set.
        FindTools.RecursiveSearch<Transform>(gameObject.transform, ref allObjects);

        elementsLvlCtrl         = new StadiumLevelController(allObjects.ToArray(),  StaticConf.Stadiums.StadiumLevelTags.LevelLow,
                                                            StaticConf.Stadiums.StadiumLevelTags.LevelMid,
                                                            StaticConf.Stadiums.StadiumLevelTags.LevelHigh);

        crowdLvlCtrl            = new StadiumLevelController(allObjects.ToArray(),  StaticConf.Stadiums.CrowdDensityTags.LevelLow,
                                                            StaticConf.Stadiums.CrowdDensityTags.LevelMid,
                                                            StaticConf.Stadiums.CrowdDensityTags.LevelHigh);
		// Board settings are pushed only here. Changing advertismentspeed, advertismentOffset or
		// advertismentidleTime after Awake does not reach the boards.
		InitAdvertismentBillboards();
    }

    void OnDestroy(){
        north                   = null;
        south                   = null;
        ground                  = null;
        elementsLvlCtrl         = null;
        crowdLvlCtrl            = null;
    }

    /// <summary>
    /// Every entry whose id matches is applied, in array order. An unknown id changes nothing.
    /// </summary>
    public void     SetAmbient(string ambientId, Camera mainCamera)
    {
        for(int i=0; i<ambientCustomizations.Length; ++i)
        {
            if(ambientCustomizations[i].ambientId == ambientId)
            {
                ambientCustomizations[i].SetCustomization(mainCamera);
            }
        }
    }

    /// <summary>
    /// Forwards to the scenery controller built in Awake. Calling this earlier finds that
    /// controller still null.
    /// </summary>
    public void     SetStadiumLevel(int elementLevel)
    {
        elementsLvlCtrl.SetStadiumLevel(elementLevel);
    }

    public int      CurrentStadiumLevel
    {
        get { return elementsLvlCtrl.CurrentLevel; }
    }

    /// <summary>
    /// Sets density first, then both crowd colors.
    /// </summary>
    public void     SetStadiumCrowd(int density, Color team, Color opponent)
    {
        SetStadiumCrowdDensity(density);
        SetStadiumCrowdColor(team, opponent);
    }

    public void     SetStadiumCrowdDensity(int crowdDensity)
    {
        crowdLvlCtrl.SetStadiumLevel(crowdDensity);
    }

    public void     SetStadiumCrowdColor(Color team, Color opponent)
    {
        SetStadiumTeamCrowdColor(team);
        SetStadiumOpponentCrowdColor(opponent);
    }

    /// <summary>
    /// Does nothing when no crowd controller is assigned, as do the other crowd, shield and bench
    /// forwarders below.
    /// </summary>
    public void     SetStadiumTeamCrowdColor(Color color)
    {
        if(crowdController != null)
        {
            crowdController.SetTeamCrowdColor(color);
        }
    }

    public void     SetStadiumOpponentCrowdColor(Color color)
    {
        if(crowdController != null)
        {
            crowdController.SetOpponentCrowdColor(color);
        }
    }

    /// <summary>
    /// One texture feeds the team crowd flags, shield and bench shirts. Each target is skipped if
    /// unassigned.
    /// </summary>
    public void     SetStadiumTeamFlagsTexture(Texture texture)
    {
        if(crowdController != null)
        {
            crowdController.SetTeamFlagTexture(texture);
        }

        if(shieldController != null)
        {
            shieldController.SetTeamShield(texture);
        }

        if(benchController != null)
        {
            benchController.SetTeamBenchShirt(texture);
        }
    }

    public void     SetStadiumOpponentFlagsTexture(Texture texture)
    {
        if(crowdController != null)
        {
            crowdController.SetOpponentFlagTexture(texture);
        }

        if(shieldController != null)
        {
            shieldController.SetOpponentShield(texture);
        }

        if(benchController != null)
        {
            benchController.SetOpponentBenchShirt(texture);
        }
    }
    
    public int      CurrentCrowdDensity
    {
        get { return crowdLvlCtrl.CurrentLevel; }
    }

    /// <summary>
    /// Falls back to white when there is no crowd controller, so callers always get a color.
    /// </summary>
    public Color    CurrentTeamCrowdColor
    {
        get { return ( crowdController != null) ? crowdController.GetTeamCrowdColor() : Color.white; }
    }

    public Color    CurrentOpponentCrowdColor
    {
        get { return ( crowdController != null) ? crowdController.GetOpponentCrowdColor() : Color.white; }
    }
	
	/// <summary>
	/// Reuses an existing AdvertismentAnim or adds one. TilingOffset clamps to 0..1, so an
	/// advertismentOffset of 1.5 reaches the board as 1. Every list entry needs to be a non-null
	/// GameObject.
	/// </summary>
	private void InitAdvertismentBillboards(){
		for(int i = 0 ; i < advertismentBoards.Count; i++){
			AdvertismentAnim advertismentAnimBoard = advertismentBoards[i].GetComponent<AdvertismentAnim>();
			if(advertismentAnimBoard == null){
				advertismentAnimBoard = advertismentBoards[i].AddComponent<AdvertismentAnim>();
			}
			advertismentAnimBoard.speed = advertismentspeed;
			advertismentAnimBoard.TilingOffset = advertismentOffset;
			advertismentAnimBoard.idleTime = advertismentidleTime;
		}
	}
}
