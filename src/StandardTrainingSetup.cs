/*
 * Sets up one training drill from whichever training objects are active when Init runs, hooks
 * their success and failure events to this setup, and finishes by calling ExitWithSuccess or
 * ExitWithFailure. Pole and big-cone pairs are tracked by watchers, and their successes are
 * counted in successReceived against successNeeded. Ninepins, circles, success areas and a single
 * endurance board each get the next priority number, and highPriority holds the largest one given
 * out. OnSuccess advances prioritySatisfied as priorities finish and exits once it reaches
 * highPriority, while small cones, bounce areas and every failure event lead to ExitWithFailure.
 * Clean removes the handlers Init added, and StopComponents clears the trajectory trail and stops
 * the board.
 */
using UnityEngine;
using System.Collections.Generic;
using static StaticConf.Training;
using Training = Utils.Training;
using Utils;
using ObjectsPool;
using StaticConf;

/// <summary>
/// Standard training setup uses traditional priority or watchers components mechanism.
/// </summary>
public class StandardTrainingSetup : InGameTrainingSetup
{
    /// <summary>
    /// Refilled by SetupPairOfTarget when poles exist; HandleOnPairPolesCompleted indexes it with
    /// the watcher's pair number.
    /// </summary>
    List<PairOfTarget<Transform>> pairOfPoles;
    /// <summary>
    /// Refilled by SetupPairOfTarget when big cones exist; HandleOnPairConesCompleted indexes it
    /// the same way.
    /// </summary>
    List<PairOfTarget<Transform>> pairOfCones;
    /// <summary>
    /// Looked up in Init and used only as the trail's start point; the trail is skipped while it is
    /// null.
    /// </summary>
    GameObject ball;
    /// <summary>
    /// Set after the first trail attempt in an Init so a second SetupPairOfTarget call does not
    /// draw again; StopComponents clears it.
    /// </summary>
    bool trailActivated = false;
    /// <summary>
    /// Number of pair watchers hooked in this Init, from 0 to 2.
    /// </summary>
    int successNeeded = 0;
    /// <summary>
    /// Counts OnSuccess events from the pole and cone watchers.
    /// </summary>
    int successReceived = 0;
    /// <summary>
    /// Largest priority handed out by the Manage methods, 0 when none; OnSuccess can lower it.
    /// </summary>
    int highPriority = 0;
    /// <summary>
    /// Highest priority completed in unbroken sequence from 1.
    /// </summary>
    int prioritySatisfied = 0;

    public StandardTrainingSetup() : base(SetupsNames.Dummy)
    {}

    public static StandardTrainingSetup Create()
    {
        return new StandardTrainingSetup();
    }
    
    #region phases
    /// <summary>
    /// Each priority group receives highPriority + 1 as it stands at its call, and a group raises
    /// highPriority only when it finds objects, so the groups present are numbered 1, 2, 3 in call
    /// order. Example: ninepins and a cone area but no circle give the ninepins 1; ManageCircle
    /// gets 2 but sets nothing; the cone area gets 2 and highPriority ends at 2. Pole and cone
    /// pairs never change highPriority.
    /// </summary>
    public override void Init()
    {
        // Counters are reset first because the Manage calls below read and raise them;
        // highPriority must start at 0 so the first priority group gets 1.
        successNeeded = 0;
        successReceived = 0;
        trailActivated = false;
        highPriority = 0;
        prioritySatisfied = 0;

        // The lists are only emptied here; SetupPairOfTarget gives them new contents only when
        // matching objects are found.
        if (pairOfPoles != null)
        {
            pairOfPoles.Clear();
        }
        if (pairOfCones != null)
        {
            pairOfCones.Clear();
        }
        ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball.gameObject);

        //Poles exercise
        ManagePoles();

        //Cones exercise
        ManageCones();

        //Small Cones exercise
        ManageSmallCones();

        //Ninepin exercise
        ManageNinePin(highPriority + 1);

        //Trainer circle exercise (goalquad)
        ManageCircle(highPriority + 1);

        //Cone area exercise
        ManageConeArea(highPriority + 1);

        //Goal areas 
        ManageBounceArea();
        
        //PianoPunteggi exercises
        ManageEndurancePointBoards(highPriority + 1);
    }

    /// <summary>
    /// Each call replaces the list passed by ref, hooks the given watcher and adds one to
    /// successNeeded. With both poles and cones present, successNeeded is 2; Clean unhooks both
    /// watchers directly.
    /// </summary>
    void SetupPairOfTarget(ref List<PairOfTarget<Transform>> pairOfTarget, ref List<GameObject> targetList, TrainingWatcher trainingWatcher)
    {
        pairOfTarget = new List<PairOfTarget<Transform>>();
        Training.FillPairOfTarget(targetList, pairOfTarget);

        // Poles are set up before cones, so with both present the trail is built from the pole
        // pairs and the cone call skips this.
        if (!trailActivated)
        {
            ActivateTrajectoryTrail(Training.GetPointsFromTargets(pairOfTarget));
        }

        trainingWatcher.Init(pairOfTarget);
        trainingWatcher.OnSuccess += OnMultipleSuccess;
        trainingWatcher.OnFailure += OnFailure;

        successNeeded++;
    }

    void ActivateTrajectoryTrail(List<PairOfTarget<Vector3>> pairOfTarget)
    {
        // Drawing needs the ball and at least one pair, but the flag below is set even when
        // drawing is skipped, so no later call in the same Init retries.
        if (ball != null && pairOfTarget != null && pairOfTarget.Count > 0)
        {
            TrajectoryCalculator traj = GameplayComponents.Instance.GetObjectComponent<TrajectoryCalculator>(GameComponentsID.TrajectoryTrail);
            traj.CalculateAndDraw(new TrajectoryCalculatorInfo() { startPoint = ball.transform, obstacles = pairOfTarget.ToArray() });
        }
        trailActivated = true;
    }

    /// <summary>
    /// pairNumber is a 1-based pair number; pair 1 maps to pairOfPoles[0].
    /// </summary>
    void HandleOnPairPolesCompleted(int pairNumber)
    {
        
        // Each target of the completed pair lights up only if it carries an InstantHighlight; the
        // sound plays either way.
        if (pairOfPoles[pairNumber - 1].first.GetComponent<InstantHighlight>() != null)
        {
            pairOfPoles[pairNumber - 1].first.GetComponent<InstantHighlight>().Highlight(true);
        }
        if (pairOfPoles[pairNumber - 1].second.GetComponent<InstantHighlight>() != null)
        {
            pairOfPoles[pairNumber - 1].second.GetComponent<InstantHighlight>().Highlight(true);
        }
        TrainAudioDirector.Instance.CorrectTrajectory();
    }

    void HandleOnPairConesCompleted(int pairNumber)
    {
        // Same steps as the pole handler, indexed into pairOfCones.
        if (pairOfCones[pairNumber - 1].first.GetComponent<InstantHighlight>() != null)
        {
            pairOfCones[pairNumber - 1].first.GetComponent<InstantHighlight>().Highlight(true);
        }
        if (pairOfCones[pairNumber - 1].second.GetComponent<InstantHighlight>() != null)
        {
            pairOfCones[pairNumber - 1].second.GetComponent<InstantHighlight>().Highlight(true);
        }
        TrainAudioDirector.Instance.CorrectTrajectory();
    }

    /// <summary>
    /// Resetting trailActivated lets the next Init draw again. Boards are found by tag and their
    /// moving objects turned off, the counterpart of EnableMovingObjects(true) in
    /// ManageEndurancePointBoards.
    /// </summary>
    public override void StopComponents()
    {
        TrajectoryCalculator traj = GameplayComponents.Instance.GetObjectComponent<TrajectoryCalculator>(GameComponentsID.TrajectoryTrail);
        traj.ClearAnsStop();
        trailActivated = false;

        List<GameObject> enduranceGameBoard = MatchResourcesManager.Instance.GetActiveObjectsByTag("EnduranceGameBoard");
        MatchResourcesManager.Instance.ReleaseObject(enduranceGameBoard.ToArray());
        for (int i = 0; i < enduranceGameBoard.Count; i++)
        {
            enduranceGameBoard[i].GetComponent<TrainingManagedPianoPunteggio>().EnableMovingObjects(false);
        }
    }
    #endregion

    #region events
    /// <summary>
    /// A success for the next priority in sequence advances prioritySatisfied; a success for the
    /// current highest priority instead lowers highPriority; any other priority changes neither.
    /// Example with highPriority 2: priority 1 then 2 brings prioritySatisfied to 2 and exits;
    /// priority 2 first drops highPriority to 1, then priority 1 sets prioritySatisfied to 1, which
    /// is enough to exit.
    /// </summary>
    void OnSuccess(int priority)
    {
        if (priority == prioritySatisfied + 1)
        {
            prioritySatisfied = priority;
        }
        else if (priority == highPriority && highPriority > 0)
        {
            highPriority--;
        }

        if (prioritySatisfied >= highPriority)
        {
            TrainAudioDirector.Instance.CorrectTrajectory();
            GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).DisableAll();
            ExitWithSuccess();
        }
    }

    /// <summary>
    /// The pair watchers finish the drill only after each hooked watcher has reported and no
    /// priority group exists; OnSuccess(0) then matches neither branch and exits on 0 &gt;= 0. With
    /// highPriority above 0 these successes are counted but finish nothing.
    /// </summary>
    void OnMultipleSuccess()
    {
        successReceived++;
        if (successReceived >= successNeeded && highPriority == 0)
        {
            OnSuccess(highPriority);
        }
    }

    void OnFailure()
    {
        ExitWithFailure();
    }

    /// <summary>
    /// Adapts the small-cone watcher's pair-completed event; the pair number is ignored because
    /// completing any small-cone pair is a failure.
    /// </summary>
    void OnCoupleFailure(int coupleNum)
    {
        OnFailure();
    }

    void OnCircleSuccess(int priority)
    {
        OnSuccess(priority);
    }
    #endregion

    ~StandardTrainingSetup()
    {
        pairOfPoles = null;
        pairOfCones = null;
        ball = null;
    }

    #region managers
    /// <summary>
    /// With no poles nothing is hooked and successNeeded is unchanged; the pair handler reads
    /// pairOfPoles, which SetupPairOfTarget has just refilled.
    /// </summary>
    void ManagePoles()
    {
        List<GameObject> poles = MatchResourcesManager.Instance.GetActiveObjectsByTag("Pole");
        MatchResourcesManager.Instance.ReleaseObject(poles.ToArray());

        if (poles.Count > 0)
        {
            TrainingWatcher poleWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.polesTrainingWatcher;
            SetupPairOfTarget(ref pairOfPoles, ref poles, poleWatcher);
            poleWatcher.OnPairCompleted += HandleOnPairPolesCompleted;
        }
    }

    /// <summary>
    /// Same steps as ManagePoles, for BigCone objects on the cones watcher.
    /// </summary>
    void ManageCones()
    {
        List<GameObject> cones = MatchResourcesManager.Instance.GetActiveObjectsByTag("BigCone");
        MatchResourcesManager.Instance.ReleaseObject(cones.ToArray());

        if (cones.Count > 0)
        {
            TrainingWatcher conesWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.conesTrainingWatcher;
            SetupPairOfTarget(ref pairOfCones, ref cones, conesWatcher);
            conesWatcher.OnPairCompleted += HandleOnPairConesCompleted;
        }
    }

    /// <summary>
    /// Small cones use the out-of-area watcher and are not counted in successNeeded; its success,
    /// failure and pair events are all routed to failure, so any event from it ends the drill in
    /// failure.
    /// </summary>
    void ManageSmallCones()
    {
        List<GameObject> smallCones = MatchResourcesManager.Instance.GetActiveObjectsByTag("SmallCone");
        MatchResourcesManager.Instance.ReleaseObject(smallCones.ToArray());

        if (smallCones.Count > 0)
        {
            TrainingWatcher conesWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.outOfAreaConesTrainingWatcher;
            List<PairOfTarget<Transform>> smallConesPairOfTarget = new List<PairOfTarget<Transform>>();
            Training.FillPairOfTarget(smallCones, smallConesPairOfTarget);
            conesWatcher.Init(smallConesPairOfTarget);
            conesWatcher.OnSuccess += OnFailure;
            conesWatcher.OnFailure += OnFailure;
            conesWatcher.OnPairCompleted += OnCoupleFailure;
        }
    }

    /// <summary>
    /// Every ninepin gets the same priority and a minPinDown equal to the ninepin count, e.g. three
    /// ninepins each need 3 down; highPriority is set only when at least one exists.
    /// </summary>
    void ManageNinePin(int priority)
    {
        List<GameObject> ninepins = MatchResourcesManager.Instance.GetActiveObjectsByTag("Ninepin");
        MatchResourcesManager.Instance.ReleaseObject(ninepins.ToArray());

        for (int i = 0; i < ninepins.Count; i++)
        {
            ninepins[i].GetComponent<TrainingManagedNinepin>().priority = priority;
            ninepins[i].GetComponent<TrainingManagedNinepin>().minPinDown = ninepins.Count;
            highPriority = priority;
            ninepins[i].GetComponent<TrainingManagedNinepin>().OnSuccess += OnSuccess;

            //select highlight
            AddGraphicSelector(ninepins[i]);
        }
    }

    /// <summary>
    /// Places a selector two units above the object and sets its scale outright to 0.3 on each
    /// axis.
    /// </summary>
    void AddGraphicSelector(GameObject parentGO)
    {
        GameObject selection = MatchResourcesManager.Instance.GetObjectByID("MateSelector", parentGO.transform.position, Quaternion.identity);
        ManagedObject.SetActive(selection, true);
        selection.transform.position += Vector3.up * 2;
        selection.transform.localScale = Vector3.right * 0.3f + Vector3.up * 0.3f + Vector3.forward * 0.3f;
        MatchResourcesManager.Instance.ReleaseObject(selection);
    }

    /// <summary>
    /// Each circle's goal-quad game is initialised before its priority and handlers are set, and
    /// the circle's own Init runs last, after its events are hooked.
    /// </summary>
    void ManageCircle(int priority)
    {
        List<GameObject> circles = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingCircle");
        MatchResourcesManager.Instance.ReleaseObject(circles.ToArray());

        for (int i = 0; i < circles.Count; i++)
        {
            circles[i].GetComponent<TrainingManagedCircle>().trainingTechniqueGoalQuadGame.Init();
            circles[i].GetComponent<TrainingManagedCircle>().priority = priority;
            highPriority = priority;
            circles[i].GetComponent<TrainingManagedCircle>().OnSuccess += OnCircleSuccess;
            circles[i].GetComponent<TrainingManagedCircle>().OnFailure += OnFailure;
            circles[i].GetComponent<TrainingManagedCircle>().Init();
        }
    }

    /// <summary>
    /// Every success area is fitted to all ConeArea objects; highPriority is set inside the
    /// success-area loop, so cones with no success area add no priority.
    /// </summary>
    void ManageConeArea(int priority)
    {
        List<GameObject> cones = MatchResourcesManager.Instance.GetActiveObjectsByTag("ConeArea");
        MatchResourcesManager.Instance.ReleaseObject(cones.ToArray());
        List<GameObject> successAreas = MatchResourcesManager.Instance.GetActiveObjectsByTag("SuccessArea");
        MatchResourcesManager.Instance.ReleaseObject(successAreas.ToArray());

        for (int i = 0; i < successAreas.Count; i++)
        {
            successAreas[i].GetComponent<ConesAreaManager>().AdjustArea(cones.ToArray());
            highPriority = priority;
            successAreas[i].GetComponent<AreaHitChecker>().OnSuccess += OnSuccess;
            successAreas[i].GetComponent<AreaHitChecker>().OnFailure += OnFailure;
            successAreas[i].GetComponent<AreaHitChecker>().priority = priority;
        }
    }

    /// <summary>
    /// Bounce areas only report failure and take no priority.
    /// </summary>
    void ManageBounceArea()
    {
        List<GameObject> areas = MatchResourcesManager.Instance.GetActiveObjectsByTag("BounceArea");
        MatchResourcesManager.Instance.ReleaseObject(areas.ToArray());

        for (int i = 0; i < areas.Count; i++)
        {
            areas[i].GetComponent<BounceAreaHitChecker>().OnFailure += OnFailure;
        }
    }

    /// <summary>
    /// Only a single board is wired; zero or several boards leave highPriority unchanged. The board
    /// feeds points and its end to the shared points watcher, and that watcher, given PointsNeeded
    /// and the priority, raises OnSuccess here. The board's delegates are assigned with =,
    /// replacing any earlier handler.
    /// </summary>
    void ManageEndurancePointBoards(int priority)
    {
        List<GameObject> enduranceGameBoard = MatchResourcesManager.Instance.GetActiveObjectsByTag("EnduranceGameBoard");
        MatchResourcesManager.Instance.ReleaseObject(enduranceGameBoard.ToArray());
        PointsInfo pointsInfo = ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo();

        if (enduranceGameBoard.Count == 1)
        {
            enduranceGameBoard[0].GetComponent<TrainingManagedPianoPunteggio>().priority = priority;
            highPriority = priority;
            enduranceGameBoard[0].GetComponent<TrainingManagedPianoPunteggio>().OnPointsUpdate = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.UpdatePoints;
            enduranceGameBoard[0].GetComponent<TrainingManagedPianoPunteggio>().OnSuccess = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.EndNotified;
            enduranceGameBoard[0].GetComponent<TrainingManagedPianoPunteggio>().OnFailure = OnFailure;
            enduranceGameBoard[0].GetComponent<TrainingManagedPianoPunteggio>().EnableMovingObjects(true);

            GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.OnSuccess += OnSuccess;
            GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.OnFailure += OnFailure;
            GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.PointsNeeded = pointsInfo.NeededPoints;
            GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.priority = priority;

            // The info menu shows the same needed points that the watcher uses.
            UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).NeededPoints = pointsInfo.NeededPoints;
        }
    }
    #endregion

    /// <summary>
    /// Pole and cone watchers are reached directly, while ninepins, circles, success areas and
    /// bounce areas are found again by tag, so only objects still active are unhooked. Removing a
    /// handler that was never added leaves an event unchanged, so groups Init skipped need no
    /// check.
    /// </summary>
    protected override void Clean()
    {
        TrainingWatcher poleWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.polesTrainingWatcher;
        if (poleWatcher != null)
        {
            poleWatcher.OnPairCompleted -= HandleOnPairPolesCompleted;
            poleWatcher.OnSuccess -= OnMultipleSuccess;
            poleWatcher.OnFailure -= OnFailure;
        }

        TrainingWatcher coneWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.conesTrainingWatcher;
        if (coneWatcher != null)
        {
            coneWatcher.OnPairCompleted -= HandleOnPairConesCompleted;
            coneWatcher.OnSuccess -= OnMultipleSuccess;
            coneWatcher.OnFailure -= OnFailure;
        }

        TrainingWatcher outsideConesWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.outOfAreaConesTrainingWatcher;
        if (outsideConesWatcher != null)
        {
            outsideConesWatcher.OnSuccess -= OnFailure;
            outsideConesWatcher.OnFailure -= OnFailure;
            outsideConesWatcher.OnPairCompleted -= OnCoupleFailure;
        }

        List<GameObject> ninepins = MatchResourcesManager.Instance.GetActiveObjectsByTag("Ninepin");
        MatchResourcesManager.Instance.ReleaseObject(ninepins.ToArray());
        for (int i = 0; i < ninepins.Count; i++)
        {
            ninepins[i].GetComponent<TrainingManagedNinepin>().OnSuccess -= OnSuccess;
        }

        List<GameObject> circles = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingCircle");
        MatchResourcesManager.Instance.ReleaseObject(circles.ToArray());
        for (int i = 0; i < circles.Count; i++)
        {
            circles[i].GetComponent<TrainingManagedCircle>().OnSuccess -= OnCircleSuccess;
            circles[i].GetComponent<TrainingManagedCircle>().OnFailure -= OnFailure;
        }

        List<GameObject> successAreas = MatchResourcesManager.Instance.GetActiveObjectsByTag("SuccessArea");
        MatchResourcesManager.Instance.ReleaseObject(successAreas.ToArray());
        for (int i = 0; i < successAreas.Count; i++)
        {
            successAreas[i].GetComponent<AreaHitChecker>().OnSuccess -= OnSuccess;
            successAreas[i].GetComponent<AreaHitChecker>().OnFailure -= OnFailure;
        }

        List<GameObject> badAreas = MatchResourcesManager.Instance.GetActiveObjectsByTag("BounceArea");
        MatchResourcesManager.Instance.ReleaseObject(badAreas.ToArray());
        for (int i = 0; i < badAreas.Count; i++)
        {
            badAreas[i].GetComponent<BounceAreaHitChecker>().OnFailure -= OnFailure;
        }

        // The points watcher is unhooked unconditionally, covering the single-board case in
        // ManageEndurancePointBoards.
        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.OnSuccess -= OnSuccess;
        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.OnFailure -= OnFailure;
    }
}
