/*
 * Animates a set of MeshRenderer lights by switching their enabled flags from coroutines.
 * StartBehaviour stops the running animation, turns the lights off, fills a working buffer and
 * starts the coroutine for the chosen type by name. The buffer is shuffled for RandomSimple,
 * RandomFillEmpty and RandomForwardAndBack. Each coroutine steps every speed seconds while running
 * is true. StopBehaviour clears that flag and stops the coroutines, leaving the lights as they
 * last were.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The script will store a list of lights (non-simulated models, MeshRenderer component only) and can apply some animations to them. (On-Off behaviours)
/// </summary>
public class LightsBehaviour : MonoBehaviour
{
	public enum BehavioutType {
		Simple = 0,
		FillEmpty,
		Split,
		ForwardAndBack,
		OnOff,
		RandomSimple,
		RandomFillEmpty,
		RandomSplit,
		RandomForwardAndBack
	}
	
	/// <summary>
	/// This is the list of the lights that will be managed by this class.
	/// </summary>
	public MeshRenderer[] lights;
	/// <summary>
	/// Working copy that the coroutines iterate; it holds the same renderers, possibly reordered,
	/// and is reallocated only when the light count changes.
	/// </summary>
	private MeshRenderer[] bufferLights;
	
	private BehavioutType type;
	
	private bool running;
	/// <summary>
	/// Each coroutine bakes this into its WaitForSeconds at start, so a new speed only applies
	/// through StartBehaviour.
	/// </summary>
	private float speed = _DEFAULT_SPEED;
	
	public const float _DEFAULT_SPEED = 0.25f;
	
	private void CopyLights(bool shuffle = false) {
		if (bufferLights == null || (lights.Length != bufferLights.Length)) {
			bufferLights = new MeshRenderer[lights.Length];
		}
		
		if (lights != null) {
			lights.CopyTo(bufferLights, 0);
			if (shuffle) {
				Shuffle<MeshRenderer>(bufferLights);
			}
		}
	}
	
	public void StopBehaviour() {
		running = false;
		StopAllCoroutines();
	}

	public void StartBehaviour(BehavioutType behaviour) {
		StartBehaviour(behaviour, _DEFAULT_SPEED);
	}
	
	public void StartBehaviour(BehavioutType behaviour, float behaviourSpeed) {
		running = true;
		speed = behaviourSpeed;
		
		// Starting from all off matters because FillEmpty and ForwardAndBack toggle lights instead
		// of setting them.
		SetActiveAll(false);
		StopAllCoroutines();
		type = behaviour;
		switch (type) {
			case BehavioutType.Simple:
				CopyLights(false);
				StartCoroutine("SimpleAnim");
				break;
			case BehavioutType.FillEmpty:
				CopyLights(false);
				StartCoroutine("FillEmptyAnim");
				break;
			case BehavioutType.Split:
				CopyLights(false);
				StartCoroutine("SplitAnim");
				break;
			case BehavioutType.ForwardAndBack:
				CopyLights(false);
				StartCoroutine("ForwardAndBackAnim");
				break;
			case BehavioutType.OnOff:
				CopyLights(false);
				StartCoroutine("OnOffAnim");
				break;
				
			
			case BehavioutType.RandomSimple:
			CopyLights(true);
				StartCoroutine("SimpleAnim");
				break;
			case BehavioutType.RandomFillEmpty:
				CopyLights(true);
				StartCoroutine("FillEmptyAnim");
				break;
			case BehavioutType.RandomForwardAndBack:
				CopyLights(true);
				StartCoroutine("ForwardAndBackAnim");
				break;
		}
		
	}
	
	private void SetActiveAll(bool active) {
		for (uint i = 0; i < lights.Length; ++i) {
			lights[i].enabled = active;
		}
	}
	
	/// <summary>
	/// Chaser: exactly one buffered light is on per step, wrapping to index 0 after the last.
	/// </summary>
	private IEnumerator SimpleAnim() {
		WaitForSeconds wait = new WaitForSeconds(speed);
		uint indexOn = 0;
		
		while (running) {
			for(uint i = 0; i < bufferLights.Length; ++i) {
				bufferLights[i].enabled = (indexOn == i);
			}
			yield return wait;
			indexOn++;
			indexOn %= (uint) bufferLights.Length;
		}
	}
	
	/// <summary>
	/// Toggles one light per step in order, so the first pass turns every light on and the next
	/// pass turns them off again.
	/// </summary>
	private IEnumerator FillEmptyAnim() {
		WaitForSeconds wait = new WaitForSeconds(speed);
		uint indexOn = 0;
		
		while (running) {
			bufferLights[indexOn].enabled = !bufferLights[indexOn].enabled;
			yield return wait;
			indexOn++;
			indexOn %= (uint) bufferLights.Length;
		}
	}
	
	private IEnumerator SplitAnim() {
		WaitForSeconds wait = new WaitForSeconds(speed);
		yield return wait;
	}
	
	private IEnumerator ForwardAndBackAnim() {
		WaitForSeconds wait = new WaitForSeconds(speed);
		int indexOn = 0;
		bool fwd = true;
		
		while (running) {
			bufferLights[indexOn].enabled = !(bufferLights[indexOn].enabled);
			
			yield return wait;
			// With three lights starting off, the toggled indices run 0,1,2,2,1,0,0,1,…: each end
			// is toggled twice in a row, so the row fills forward and empties backward.
			if (fwd) {
				++indexOn;
				fwd = (indexOn < bufferLights.Length);
				indexOn = (fwd) ? indexOn : (bufferLights.Length - 1);
			} else {
				--indexOn;
				fwd = (indexOn < 0);
				indexOn = (!fwd) ? indexOn : 0;
			}
		}
	}
	
	private IEnumerator OnOffAnim() {
		WaitForSeconds wait = new WaitForSeconds(speed);
		bool active = false;
		
		while (running) {
			active = !active;
			SetActiveAll(active);
			yield return wait;
		}
	}
	
	/// <summary>
	/// Fisher–Yates shuffle in place: each position from the end down to 1 swaps with a random
	/// position at or before it.
	/// </summary>
	public static void Shuffle<T>(T[] array)
	{
	    System.Random random = new System.Random();

	    for(int index = array.Length; index > 1; index--)
	    {
	        // Pick random element to swap.
	        int rnd = random.Next(index); // 0 <= rnd < i
	        // Swap.
	        T tmp = array[rnd];
	        array[rnd] = array[index - 1];
	        array[index - 1] = tmp;
	    }	
	}	
}
