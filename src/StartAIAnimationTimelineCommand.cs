/*
 * Starts the playing field's timeline-driven AI animations and completes as soon as the call
 * returns; interruption adds nothing to the base behaviour because the command keeps no state.
 */
using UnityEngine;

public class StartAIAnimationTimelineCommand : BaseCommand {

    //Senza CreateAssetMenu
    public static StartAIAnimationTimelineCommand Create()
    {
        return ScriptableObject.CreateInstance<StartAIAnimationTimelineCommand>();
    }

    protected override void Execute_pv()
    {
        SoccerPlayingField s_SoccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
        s_SoccerPlayingField.StartAIAnimationsTimeline();
		
        commandEndCallback();
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
            
        
    }
}
