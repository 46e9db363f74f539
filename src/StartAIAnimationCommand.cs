/*
 * Starts the AI animations on the soccer playing field and ends at once, without waiting for them
 * to play; interruption adds nothing to the base behaviour.
 */
using UnityEngine;

public class StartAIAnimationCommand: BaseCommand {

    //Senza CreateAssetMenu
    public static StartAIAnimationCommand Create()
    {
        return ScriptableObject.CreateInstance<StartAIAnimationCommand>();
    }

    protected override void Execute_pv()
    {
        SoccerPlayingField s_SoccerPlayingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
        s_SoccerPlayingField.StartAIAnimations();
		
        commandEndCallback();
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
            
        
    }
}
