/*
 * Schema setup for training: it resets the training watcher's time counter before running the base
 * setup, and turns off quad-tree placement for every area.
 */
using UnityEngine;
using ObjectsPool;
using Schema;

public class SetupTrainingSchemaCommand : SetupSchemaCommand
{
    public SetupTrainingSchemaCommand() : base()
    {

    }

    public static SetupTrainingSchemaCommand Create()
    {
        return ScriptableObject.CreateInstance<SetupTrainingSchemaCommand>();
    }
    

    protected override void Execute_pv()
    {
        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).ResetTimeCounter();
        base.Execute_pv();
    }

    /// <summary>
    /// With this false, every random spawn goes through SpawnObjects, so points may overlap and
    /// free-kick posing applies.
    /// </summary>
    protected override bool QuadTreeAvaibility(FootballArea area)
    {
        return false;
    }
}
