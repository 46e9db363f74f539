/*
 * Placeholder setup whose Init only logs a warning. It has nothing to stop or clean and never
 * calls an exit, so it does not end the training itself.
 */
using UnityEngine;

public class DummyTrainingSetup : InGameTrainingSetup
{
    public DummyTrainingSetup() : base(StaticConf.Training.SetupsNames.Dummy)
    {
    }
    
    public static DummyTrainingSetup Create()
    {
        return new DummyTrainingSetup();
    }

    public override void Init()
    {
        Debug.LogWarning("DummyTrainingSetup is empty");
    }
    public override void StopComponents()
    {
        
    }

    ~DummyTrainingSetup()
    {
        
    }

    protected override void Clean()
    {
        
    }
}
