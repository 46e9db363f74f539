/*
 * Overrides the position-controller step of SetupGameActionCommand. When an enhanced training is
 * scheduled, it checks the current training type against excludeList and returns without enabling
 * the controller if the type is listed. Otherwise the base step runs.
 */
using UnityEngine;
using System.Collections.Generic;
using Utils;

public class SetupTrainingGameActionCommand : SetupGameActionCommand
{
    private List<SkillType> excludeList;

    public SetupTrainingGameActionCommand() : base()
    {

    }

    public static SetupTrainingGameActionCommand Create()
    {
        return ScriptableObject.CreateInstance<SetupTrainingGameActionCommand>();
    }

    protected override void EnablePositionController()
    {

        if (ScheduledEnhancedTraining.Instance.IsScheduled)
        {
            excludeList = new List<SkillType>();
            if (excludeList.Contains(ScheduledEnhancedTraining.Instance.CurrentData.type))
            {
                return;
            }
        }

        base.EnablePositionController();

    }


}
