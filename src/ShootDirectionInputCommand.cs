/*
 * Reads the shot's direction and power from the player through the InputDirectionViewer. Execution
 * places the viewer at the ball and shows the wind panel when the shot has external forces. It
 * scales the viewer's rotation by the Vision skill and its arrow by the Power skill, then shows
 * the power UI. The viewer calls OnInputEnd, which writes the result into the shared ShootParam
 * and ends the command. Reset drops the viewer reference, so the next Execute looks it up again.
 */
using UnityEngine;

public class ShootDirectionInputCommand : BaseCommand 
{
	private ShootParam param;
    [SerializeField]
    private ShootTouchInputParam touchParam;

	protected InputDirectionViewer inputDirectionViewer;

	//Senza CreateAssetMenu
	public static ShootDirectionInputCommand Create()
	{
		return ScriptableObject.CreateInstance<ShootDirectionInputCommand>();
	}


	protected override void Execute_pv()
    {
		inputDirectionViewer = GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection);

		param = (ShootParam)this.parameters;

		GameObject s_ObjBall = MatchResourcesManager.Instance.GetObjectByID("Ball");
		MatchResourcesManager.Instance.ReleaseObject(s_ObjBall);

        if (param.BallExternalForces != Vector3.zero)
        {
            UIController.Menu.GetMenuContent<UIMenu.WindUIContent>("WindUIContent".GetHashCode()).ExternalForces = param.BallExternalForces;
            UIController.Menu.ShowContents("WindUIContent".GetHashCode());
        }

        inputDirectionViewer.Position = s_ObjBall.transform.position;
		
		inputDirectionViewer.ResultDirectionAction = OnInputEnd;

        FootballManagement.FootballSkillsData skillBeingUsed = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
        inputDirectionViewer.RotationFactor = ShootTouchInputParam.getParamInfluncedBySkill(inputDirectionViewer.RotationMinLimitDeg, inputDirectionViewer.RotationMaxLimitDeg, skillBeingUsed.Vision01);
        // This is the skill-scaled force as a fraction of the maximum. For example, min 10, max 20
        // and Power01 0.5 give (10 + 10 × 0.5) / 20 = 0.75.
        inputDirectionViewer.ArrowLengthFactor = (touchParam.minForceValue + (touchParam.maxForceValue - touchParam.minForceValue) * skillBeingUsed.Power01) / touchParam.maxForceValue;

        inputDirectionViewer.enabled = true;

        //UpdatePower action.
        inputDirectionViewer.UpdatePower = UIController.Menu.GetMenuContent<UIMenu.InputDirectionContent>("InputDirectionContent".GetHashCode()).UpdatePowerLabel;

        UIController.Menu.ShowContents("InputDirectionContent".GetHashCode());
    }

	void OnInputEnd(Vector3 direction,float force)
	{
        //Questa funzione è richiamata dall' inputDirectionViewer quando finisce l'input
        param.direction = direction;
        // ShootTouchInputCommand later multiplies out_direction by out_force to build the shot
        // impulse, so the direction must be copied here too.
        param.out_direction = direction; // per il tutorial
		param.force = force;

        End();
	}

	protected void End()
	{
		// The viewer is disabled before the end callback, so it takes no more input once the next
		// command begins.
		Stop ();
        UIController.Menu.HideContents("InputDirectionContent".GetHashCode());
		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
		Stop();
	}

	public override void Reset()
	{
		inputDirectionViewer = null;
	}

	void Stop()
	{
		inputDirectionViewer.enabled = false;
	}
}
