/*
 * Runs the callback set through EndOfFrameCallback once, at the end of the first frame after
 * Start, then disables the component; a null callback is skipped.
 */
using UnityEngine;
using System.Collections;

public class EndOfFrameWaiter : MonoBehaviour {

	private System.Action finishCBK;
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
	
	public System.Action EndOfFrameCallback { set { finishCBK = value; } }

	void Start () {
		
		StartCoroutine(SnapScreenShot());

	}

	private IEnumerator SnapScreenShot()
	{
		yield return waitForEndOfFrame;
		
		if (finishCBK != null) {
			finishCBK();
		}

		enabled = false;
		
	}
	
}
