/*
 * Reinitialises the training score boards. All active objects tagged EnduranceGameBoard are passed
 * to ReleaseObject in one call, then the TrainingManagedPianoPunteggio component of each is
 * initialised before completion is signalled. Every such object must carry that component.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetupTrainingReplayableObjectsCommand : BaseCommand
{
    public SetupTrainingReplayableObjectsCommand() : base()
    {

    }

    public static SetupTrainingReplayableObjectsCommand Create()
    {
        return ScriptableObject.CreateInstance<SetupTrainingReplayableObjectsCommand>();
    }

    protected override void Execute_pv()
    {
        List<GameObject> trainingObjects = MatchResourcesManager.Instance.GetActiveObjectsByTag("EnduranceGameBoard");
        MatchResourcesManager.Instance.ReleaseObject(trainingObjects.ToArray());
        for (int i = 0; i < trainingObjects.Count; i++)
        {
            trainingObjects[i].GetComponent<TrainingManagedPianoPunteggio>().Init();
        }
        commandEndCallback();
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
