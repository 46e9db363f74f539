/*
 * Wraps a Transform so callers can read its world position, local position, Euler rotation and
 * scale through one object. The base reads fall back to zero, or to unit scale, while no anchor is
 * set. GroundedAnchorToObj keeps the anchor's x and z but pins the height to a stored ground
 * level. AnchorToPlayer anchors the same way to a player configuration's center target.
 */
using UnityEngine;

//GENERICO
public class AnchorToObj {
	
	protected Transform mAnchorTransf;
	
	public void Init(Transform nAnchorTransf) {

		mAnchorTransf = nAnchorTransf;
	}
	
	public virtual Vector3 GetPosition() {

		if(mAnchorTransf == null)
			return Vector3.zero;
		return  mAnchorTransf.position;
	}
	
	public virtual Vector3 GetLocalPosition() {
		
		if(mAnchorTransf == null)
			return Vector3.zero;
		return  mAnchorTransf.localPosition;
	}
	
	public Vector3 GetRotation() {

		if(mAnchorTransf == null)
			return Vector3.zero;
		return mAnchorTransf.rotation.eulerAngles;
	}
	
	public Vector3 GetLocalScale() {

		if(mAnchorTransf == null)
			return Vector3.one;
		return mAnchorTransf.localScale;
	}

}

//CLASSI DELLA TelraNors//

public class GroundedAnchorToObj : AnchorToObj {
	
	protected Vector3 mCurrPos;
	protected Vector3 mGroundPos;
	protected readonly float Y_CONST = 0.06f;

	public void Init(Transform nAnchorTransf, Vector3 nGroundPosition) {
		
		Vector3 newPos = nAnchorTransf.position;

		mGroundPos = nGroundPosition;
		mCurrPos = new Vector3(newPos.x, nGroundPosition.y, newPos.z);
		
		// Calls the single-argument base overload, which stores the transform.
		Init(nAnchorTransf);
	}

	/// <summary>
	/// Reads the live anchor each call, so the result follows the anchor's x and z at ground height
	/// plus 0.06. The returned vector is reused between calls.
	/// </summary>
	public override Vector3 GetPosition() {
		
		Vector3 aPos = mAnchorTransf.position;
		mCurrPos.x = aPos.x;
		mCurrPos.y = mGroundPos.y + Y_CONST; //per il tuning v. documentazione
		mCurrPos.z = aPos.z;
		
		return mCurrPos;
	}
}

public class AnchorToPlayer : GroundedAnchorToObj {
	
	public void Init(PlayerConfiguration nPlayerConf, Vector3 nGroundPosition) {
		
		Init(nPlayerConf.centerTarget, nGroundPosition);
	}
}
