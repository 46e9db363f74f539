/*
 * Crossbar training: Init subscribes to the crossbar's hit checker and starts its glow, and a hit
 * stops the glow and ends the training with success. StopComponents and Clean both detach the hit
 * handler, and the two OnFailure methods do nothing.
 */
using UnityEngine;

public class CrossbarTrainingSetup : InGameTrainingSetup
{
    private GameObject crossbar;


    public CrossbarTrainingSetup() : base(StaticConf.Training.SetupsNames.Dummy)
    {
    }

    public static CrossbarTrainingSetup Create()
    {
        return new CrossbarTrainingSetup();
    }

    public override void Init()
    {
        crossbar = MatchResourcesManager.Instance.GetObjectByID("Crossbar");
        crossbar.GetComponent<CrossbarHitChecker>().OnSuccess += OnSuccess;
        crossbar.GetComponent<GlowScript>().PlayGlowAnimation();
        MatchResourcesManager.Instance.ReleaseObject(crossbar);
    }
    public override void StopComponents()
    {
        Clean();
    }

    private void OnSuccess(int priority)
    {
        crossbar.GetComponent<GlowScript>().StopGlowAnimation();
        ExitWithSuccess();
    }
    private void OnFailure(int priority)
    {
        
    }
    private void OnFailure()
    {
        
    }

    ~CrossbarTrainingSetup()
    {

    }

    protected override void Clean()
    {
        // The crossbar is null until Init has run, and StopComponents can reach Clean before that.
        if (crossbar != null)
            crossbar.GetComponent<CrossbarHitChecker>().OnSuccess -= OnSuccess;
        
    }
}
