/*
 * Watches a target each frame and reports game events. Goal is raised when the target enters a
 * goal area, OutOfPlay when it leaves the game area, and Failure when velocity checking is on and
 * the target slows down. EnableRealtimeCheck sets up the stadium borders and a start-position
 * plane and enables the component; each reported event disables it again. Events reach
 * FootballGameEvents only if GameplayComponents held it at Awake.
 */
using System;
using UnityEngine;


public class PositionAndVelocityController : MonoBehaviour {

  [HideInInspector]
  public Transform target;

  private FootballGameEvents gameEvents;

  public float minTargetSpeed = 3.5f;

  public StadiumBorders stadiumBorders;
  private Action CheckVelocity;
  private bool enabledCheckGoal = true;
  public bool EnableGoalCheck { set { enabledCheckGoal = value; } }
  private bool enableCheckVelocity;
  public bool EnableCheckVelocity {
    set {
      enableCheckVelocity = value;
      AssignVelocityCheckType();
    }
  }
  private bool enabledCheckPosition;
  private Plane ballStartPositionPlane;
  private float displace = 1f;
  private readonly Vector2 goalRectReduction = new Vector2(0.985f, 0.98f);


  // Use this for initialization
	void Awake () {
    if (GameplayComponents.Instance.Contains(StaticConf.GameComponentsID.FootballGameEvents)) {
      gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
    }
  }

  void Start() {
    enabled = false;
  }


  void OnDisable() {
    enableCheckVelocity = false;
    AssignVelocityCheckType();
  }
  void OnEnable() { }

  void OnDestroy() {
    gameEvents = null;
    stadiumBorders = null;
    CheckVelocity = null;
  }

  public void EnableRealtimeCheck(Transform targetObj) {
    target = targetObj;
    Stadium stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium").GetComponent<Stadium>();

    stadiumBorders = stadium.StadiumBorder;
    MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
    // middle is the midpoint between the two goal centers, and move points from it toward the goal
    // chosen by stadium.side (0 for north).
    Vector3 middle = (stadium.StadiumNorth.goalCenter.position + stadium.StadiumSouth.goalCenter.position) * 0.5f;
    Vector3 move = ((stadium.side == 0 ? stadium.StadiumNorth.goalCenter.position : stadium.StadiumSouth.goalCenter.position) - middle).normalized;
    ballStartPositionPlane.SetNormalAndPosition(move, middle);
    // If the target is not on the goal side of this midfield plane, the plane is moved to displace
    // (1 unit) behind the target along move, so the target starts on its positive side.
    middle = ballStartPositionPlane.GetSide(target.position) ? middle : target.position - move * displace;
    ballStartPositionPlane.SetNormalAndPosition(move, middle);
    /* Borders::CheckRealtime is not needed if the ball is outside the borders. */
    enabledCheckPosition = target == null || stadiumBorders.GameAreaContains(target.transform.position);

    enabled = true;
  }

  void Update () {
    if(target != null) {
      CheckPosition();
      CheckVelocity();
    }
  }

  private void NotifyEvent(GameEvent gameEvent) {
    if (gameEvents != null) {
      gameEvents.NotifyEvent(gameEvent);
    }
  }

  /// <summary>
  /// Reports OutOfPlay once the target crosses back behind the start-position plane.
  /// </summary>
  private void CheckBackStartPosition() {
    if (!ballStartPositionPlane.GetSide(target.position)) {
      NotifyEvent(GameEvent.OutOfPlay);
      enabled = false;
    }
  }

  private void CheckPosition() {
    bool inBounds = stadiumBorders.GameAreaContains(target.transform.position);
    // Latches to true once the target has been inside the game area, so a target that starts
    // outside raises no OutOfPlay until it has come in.
    enabledCheckPosition = enabledCheckPosition || inBounds;
    // Goal is tested before OutOfPlay, so a position that is both in a goal and outside the game
    // area counts as a goal.
    if (enabledCheckGoal && enabledCheckPosition && stadiumBorders.GoalsContains(target.transform.position, goalRectReduction)) {
      NotifyEvent(GameEvent.Goal);
      enabled = false;
    }
    else if (enabledCheckPosition && !inBounds) {
      NotifyEvent(GameEvent.OutOfPlay);
      enabled = false;
    }
  }

  /// <summary>
  /// Swaps the per-frame velocity check between CheckSlowTarget and a no-op; turning the check on
  /// also enables the component.
  /// </summary>
  private void AssignVelocityCheckType() {
    if (enableCheckVelocity) {
      CheckVelocity = CheckSlowTarget;
      enabled = true;
    }
    else {
      CheckVelocity = DontCheckSlowTarget;
    }
  }

  private void CheckSlowTarget() {
    float speed = target.rigidbody.velocity.magnitude;
    // Zero speed and kinematic bodies are excluded: with minTargetSpeed 3.5, a speed of 2 raises
    // Failure, while a speed of 0 or 4 does not.
    if (speed <= minTargetSpeed && speed > 0f && !target.rigidbody.isKinematic && enableCheckVelocity) {
      NotifyEvent(GameEvent.Failure);
      // Turning the check off first keeps Failure from being raised a second time.
      enableCheckVelocity = false;
      AssignVelocityCheckType();
      enabled = false;
    }
  }

  private void DontCheckSlowTarget() { }
}
