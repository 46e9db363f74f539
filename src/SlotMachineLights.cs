/*
 * Switches light animations to follow a slot machine's state. Awake subscribes one handler per
 * machine event, and each handler stops every configured light set before starting the set for the
 * new state, so lights from an earlier state never keep running. Start shows the idle set before
 * any event arrives, and a close event only stops everything.
 */
using UnityEngine;

public class SlotMachineLights : MonoBehaviour {

    [System.Serializable]
	public class LightsBehaviourDefinition{
		public LightsBehaviour.BehavioutType behaviourType;
		public LightsBehaviour behaviour;
		public float behaviourSpeed = 0.1f;
	}

	[SerializeField]
	private SlotMachineProgram slotMachine = null;
	[SerializeField]
	private LightsBehaviourDefinition[] idleLights = null;
	[SerializeField]
	private LightsBehaviourDefinition[] rollingLights = null;
	[SerializeField]
	private LightsBehaviourDefinition[] jackpotLights = null;
	[SerializeField]
	private LightsBehaviourDefinition[] doubleStrikeLights = null;
	[SerializeField]
	private LightsBehaviourDefinition[] loseLights = null;

	private void Awake(){
		// With no machine assigned nothing is subscribed, so the lights stay on the idle set
		// started in Start.
		if(slotMachine != null){
			slotMachine.OnClose += HandleOnClose;
			slotMachine.OnIdle += HandleOnIdle;
			slotMachine.OnRolling += HandleOnRolling;
			slotMachine.OnJackpot += HandleOnJackpot;
			slotMachine.OnDoubleStrike += HandleOnDoubleStrike;
			slotMachine.OnLose += HandleOnLose;
		}
	}

	private void Start(){
		HandleOnIdle();
	}

	private void HandleOnClose ()
	{
		StopAllBehaviours();
	}

	private void HandleOnLose ()
	{
		StopAllBehaviours();
		StartBehaviours(loseLights);
	}

	private void HandleOnDoubleStrike ()
	{
		StopAllBehaviours();
		StartBehaviours(doubleStrikeLights);
	}

	/// <summary>
	/// The prize is not read, so every jackpot starts the same set.
	/// </summary>
	private void HandleOnJackpot (SlotMachinePrize prize)
	{
		StopAllBehaviours();
		StartBehaviours(jackpotLights);
	}

	private void HandleOnRolling ()
	{
		StopAllBehaviours();
		StartBehaviours(rollingLights);
	}

	private void HandleOnIdle ()
	{
		StopAllBehaviours();
		StartBehaviours(idleLights);
	}

	/// <summary>
	/// All five sets are stopped because the handlers do not record which set is running.
	/// </summary>
	private void StopAllBehaviours(){
		StopBehaviours(idleLights);
		StopBehaviours(rollingLights);
		StopBehaviours(jackpotLights);
		StopBehaviours(doubleStrikeLights);
		StopBehaviours(loseLights);
	}

	private void StartBehaviours(LightsBehaviourDefinition[] behaviours){
		for(int i = 0; i < behaviours.Length; i++){
			behaviours[i].behaviour.StartBehaviour(behaviours[i].behaviourType, behaviours[i].behaviourSpeed);
		}
	}

	private void StopBehaviours(LightsBehaviourDefinition[] behaviours){
		for(int i = 0; i < behaviours.Length; i++){
			behaviours[i].behaviour.StopBehaviour();
		}
	}
}
