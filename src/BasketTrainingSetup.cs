/*
 * Basket training: Init fetches the ball, the active fall areas and the basket from the match
 * resources, arms the basket to watch the ball, and wires every fall area's events to the failure
 * check. A basket trigger sets notSuccess to false and ends the training with success, so
 * fall-area events that come afterwards are ignored. A fall-area event before that ends the
 * training with failure. Clean detaches the fall-area handlers again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasketTrainingSetup : InGameTrainingSetup
{

    private GameObject ball;
    private List<GameObject> fallArea;
    private Basket basket;
    /// <summary>
    /// Keeps a fall-area event that arrives after a basket from turning the result into a failure;
    /// Init resets it to true.
    /// </summary>
    private bool notSuccess = true;


    public BasketTrainingSetup() : base(StaticConf.Training.SetupsNames.Dummy)
    {
    }
    
    public static BasketTrainingSetup Create()
    {
        return new BasketTrainingSetup();
    }

    public override void Init()
    {
        notSuccess = true;
        ManageBasket();
    }
    /// <summary>
    /// Disables the shared hit-area watcher so that it stops counting bounces.
    /// </summary>
    public override void StopComponents()
    {
        HitAreaWatcher hitAreaWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                                                                   .trainingWatcherComponents
                                                                   .hitAreaWatcher;
        if(hitAreaWatcher!= null)
            hitAreaWatcher.enabled = false;
    }
    #region Events
    private void OnSuccess(int priority)
    {
        notSuccess = false;
        // Collision is turned off and the callback cleared before exiting, so the basket cannot
        // report the ball a second time.
        basket.EnableCollision = false;
        basket.OnTriggerBall = null;
        ExitWithSuccess();
    }
    /// <summary>
    /// Adapts the fall areas' int-taking OnSuccess event to the parameterless failure check.
    /// </summary>
    private void OnFailure(int priority)
    {
        OnFailure();
    }
    private void OnFailure()
    {
        if(notSuccess)
            ExitWithFailure();
    }
    #endregion

    ~BasketTrainingSetup()
    {
        ball = null;
        for (int i = 0; i < fallArea.Count; i++)
        {
            fallArea[i] = null;
        }
        basket = null;
    }
    private void ManageBasket()
    {
        ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(ball.gameObject);
        fallArea = MatchResourcesManager.Instance.GetActiveObjectsByTag("FallArea");
        MatchResourcesManager.Instance.ReleaseObject(fallArea.ToArray());
        basket = MatchResourcesManager.Instance.GetObjectByID("Basket").GetComponent<Basket>();
        MatchResourcesManager.Instance.ReleaseObject(basket.gameObject);

        basket.OnTriggerBall = OnSuccess;
        basket.EnableCollision = true;
        basket.ObjectToCheck = ball.transform;
        for (int i = 0; i < fallArea.Count; i++)
        {
            // Both events of each fall area lead to the failure check. Clean removes the same
            // handlers, so a second Init without a Clean in between would attach them twice.
            fallArea[i].GetComponent<BounceAreaHitChecker>().OnSuccess += OnFailure;
            fallArea[i].GetComponent<BounceAreaHitChecker>().OnFailure += OnFailure;
        }
    }
    protected override void Clean()
    {        
        for (int i = 0; i < fallArea.Count; i++)
        {
            fallArea[i].GetComponent<BounceAreaHitChecker>().OnSuccess -= OnFailure;
            fallArea[i].GetComponent<BounceAreaHitChecker>().OnFailure -= OnFailure;
        }
    } 
}
