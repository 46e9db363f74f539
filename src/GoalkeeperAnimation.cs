/*
 * Bends a goalkeeper rig held by an AnimationQueue toward a ball point: it tests whether the point
 * is in reach, lowers and leans the body with foot IK, and reaches both arms toward the point. The
 * weights footIkWeight and bodyW carry over between calls, and ResetIK zeroes them. Init must run
 * first, because every other method reads aq.
 */
using UnityEngine;

public class GoalkeeperAnimation
{
	AnimationQueue aq;
	float radiusLimit=2.0f;
	float forwardLimit ;
	float tryRange=2.0f;
	float smoothWeight;
	float footIkWeight;
	float armRW;
	float armLW;
	float switchArmSpeed=4.0f;

	
	float bodyW;

	public void Init( AnimationQueue animationQueue,SoccerPlayerAnimation soccerPlayerAnimation )
	{
		aq=animationQueue;
	}

	/// <summary>
	/// Gives 1 when the point is both near enough and in front, fading to 0 over gradient metres.
	/// With radiusLimit 2, offset 0 and gradient 0.5, distances of 1.5, 1.75 and 2 give 1, 0.5 and
	/// 0. The forward term rises from 0 at forwardLimit to 1 at forwardLimit plus gradient.
	/// Gradient must be positive.
	/// </summary>
	public float ballInsideIKRangeWeight(Vector3 point,float radiusOffset,float gradient)
	{
		Vector3 direction=aq.rigRoot.forward;
		direction=direction.normalized;
		float disToForward=Vector3.Dot(point-aq.rigRoot.position,direction);
		float radiusDistance=Vector3.Magnitude(point-aq.rigRoot.position);
		
		float radiusWeight=(radiusDistance-(radiusLimit+radiusOffset-gradient))*(1.0f/gradient);
		float forwardWeight=(disToForward-(forwardLimit-gradient+gradient))*(1.0f/gradient);
		
		radiusWeight=Mathf.Clamp(1-radiusWeight,0,1);
		forwardWeight=Mathf.Clamp(forwardWeight,0,1);
		return Mathf.Min(radiusWeight,forwardWeight);
	}
	
	/// <summary>
	/// Yes/no test: the point must not lie behind forwardLimit along the rig's forward, and its 3D
	/// distance, height included, must be within tryRange plus radiusOffset.
	/// </summary>
	public bool ballInsideSingleTryRange(Vector3 point,float radiusOffset)
	{
		Vector3 direction=aq.rigRoot.forward;
		direction=direction.normalized;
		float disToForward = Vector3.Dot(point-aq.rigRoot.position,direction);
		float radiusDistance=Vector3.Magnitude(point-aq.rigRoot.position);

		if (disToForward<forwardLimit||radiusDistance>(tryRange+radiusOffset))
			return false;
		
		return true;
	}
			
	public void ResetIK()
	{
		smoothWeight=0;
		footIkWeight=0;
		switchArmSpeed=4.0f;
		armRW=0;
		armLW=0;
		bodyW=0;
	}

	public void IKCover(Vector3 point,bool footIk,float weight)
	{
		smoothWeight=Mathf.Clamp(weight,0,1);
		// Every bone edit below must stay between SaveFirstRig and SaveSecondRig, or the final
		// interpolation by smoothWeight won't blend it.
		aq.SaveFirstRig();
		
		float distance=Vector3.Dot(point-aq.rigRoot.position,aq.rigRoot.right);
		float bodyRotateAmount=0.0f;
		float agentMoveAmount=0.0f;
		float footMoveSpeed=8.0f;
		
		if(footIk)
		{
			footIkWeight+=Time.deltaTime*footMoveSpeed;
			footIkWeight=Mathf.Min(footIkWeight,1);
		}
		else
		{
			footIkWeight-=Time.deltaTime*footMoveSpeed;
			footIkWeight=Mathf.Max(footIkWeight,0);
		}
			
		if (footIkWeight>0)
		{			
			float footWorldHeight=0.1f;
			Vector3 ankleTargetR=aq.rightFoot.position;
			ankleTargetR.y=footWorldHeight;
			
			Vector3 ankleTargetL=aq.leftFoot.position;
			ankleTargetL.y=footWorldHeight;

			float bodyMoveLimit=0.3f;

			float bodyMoveFactor=0.1f;
			//rigRoot horizontal position.
			float bodyOffset=distance*bodyMoveFactor;
			// The sideways shift is a tenth of the ball's lateral distance, capped at 0.3: a ball
			// 2 m to the side gives 0.2, and one 5 m away gives only 0.3.
			bodyOffset=Mathf.Clamp(bodyOffset,-bodyMoveLimit,bodyMoveLimit);

			float ballHeight=point.y;
			ballHeight=Mathf.Clamp(ballHeight,0.25f,0.72f);
			// The target height is the ball height clamped to 0.25–0.72, then eased 10% per call
			// so the body doesn't jump.
			bodyW+=(ballHeight-bodyW)*0.1f;
			ballHeight=bodyW;
			//rigRoot vertical position.
			bodyRotateAmount=(ballHeight-aq.rigRoot.position.y)*-500.0f;
			
			//spine rotate, when ball too high
			if (ballHeight>aq.rigRoot.position.y)
			{
				// If the eased height is 0.1 above the root, bodyRotateAmount is -50, so root and
				// spine tilt -40 degrees scaled by footIkWeight and the head turns back +40.
				float spineRatio=0.8f;
				aq.rigRoot.Rotate(bodyRotateAmount*spineRatio*footIkWeight,0,0);
				aq.spine.Rotate(bodyRotateAmount*spineRatio*footIkWeight,0,0);
				aq.head.Rotate(bodyRotateAmount*-spineRatio*footIkWeight,0,0);
			}
			
			agentMoveAmount=(ballHeight-aq.rigRoot.position.y)*4.0f;
			
			if (ballHeight>aq.rigRoot.position.y)
			{
				aq.rigRoot.Translate(0,0,agentMoveAmount*footIkWeight);
			}
			
			aq.rigRoot.Translate(bodyOffset*footIkWeight,0,0);
								
			aq.rigRoot.position=new Vector3(aq.rigRoot.position.x,ballHeight*footIkWeight+aq.rigRoot.position.y*(1-footIkWeight),aq.rigRoot.position.z);
			
			Vector3 kneeTargetR= aq.rigRoot.forward+aq.rigRoot.up+aq.rigRoot.right*0.3f;
	

			aq.ApplyInverseKinematics(aq.rightAnkle,aq.rightKnee,aq.rightFoot,ankleTargetR,kneeTargetR,footIkWeight);
			Vector3 kneeTargetL= aq.rigRoot.forward+aq.rigRoot.up-aq.rigRoot.right*0.3f;
			aq.ApplyInverseKinematics(aq.leftAnkle,aq.leftKnee,aq.leftFoot,ankleTargetL,kneeTargetL,footIkWeight);
		}
		
		float forwardMargin=0.1f;
		// For each shoulder: how far the point lies behind it along the rig's forward, plus 0.1,
		// floored at 0. The larger value pushes the point forward so the hands reach in front of
		// the body.
		float distanceLeft=Mathf.Max(Vector3.Dot(point-aq.leftShoulder.position,-aq.rigRoot.forward)+forwardMargin,0);
		float distanceRight=Mathf.Max(Vector3.Dot(point-aq.rightShoulder.position,-aq.rigRoot.forward)+forwardMargin,0);
		
		float distanceBack=Mathf.Max(distanceLeft,distanceRight);
		point=point+aq.rigRoot.forward*distanceBack;
		
		if (distanceRight<=0)
			armRW+=Time.deltaTime*switchArmSpeed;
		else
			armRW-=Time.deltaTime*switchArmSpeed;
		
		if (distanceLeft<=0)
			armLW+=Time.deltaTime*switchArmSpeed;
		else
			armLW-=Time.deltaTime*switchArmSpeed;
		
		armRW=Mathf.Clamp(armRW,0,1);
		armLW=Mathf.Clamp(armLW,0,1);
		
		armRW=smoothWeight;
		armLW=smoothWeight;
		
		float distanceDownR=Mathf.Max(point.y-aq.rightShoulder.position.y,0);
		float distanceDownL=Mathf.Max(point.y-aq.leftShoulder.position.y,0);
		
		float minArmW=Mathf.Min(armRW,armLW);
		
		Vector3 middleTargetPosition=point-aq.rigRoot.forward*0.15f-aq.rigRoot.up*0.05f
			-aq.rigRoot.right*0.0f+distanceBack*aq.rigRoot.forward*0;

		Vector3 leftTargetPosition=point+aq.rigRoot.right*0.15f+aq.rigRoot.forward*0;
		
		Vector3 rightTargetPosition=point-aq.rigRoot.right*0.15f+aq.rigRoot.forward*0;
		
		// As the weight rises, the right-hand target slides from the middle target (0.15 back and
		// 0.05 down from the point) toward the point moved 0.15 to the rig's right. The left hand
		// mirrors this.
		Vector3 targetPosition=Vector3.Lerp(middleTargetPosition,leftTargetPosition,minArmW);

		Vector3 kneePositionR= -aq.rigRoot.forward*2+distanceDownR*aq.rigRoot.forward*16+aq.rigRoot.right*2.0f+aq.rigRoot.right*-agentMoveAmount*3.0f-aq.rigRoot.up-distanceDownR*aq.rigRoot.up*3;
		aq.ApplyInverseKinematics(aq.rightShoulder,aq.rightElbow,aq.rightHand,targetPosition,kneePositionR,armRW);
		
		
		targetPosition=Vector3.Lerp(middleTargetPosition,rightTargetPosition,minArmW);

		
		Vector3 kneePositionL=-aq.rigRoot.forward*2+distanceDownL*aq.rigRoot.forward*16-aq.rigRoot.right*2.0f-aq.rigRoot.right*-agentMoveAmount*3.0f-aq.rigRoot.up-distanceDownL*aq.rigRoot.up*3;
		
		aq.ApplyInverseKinematics(aq.leftShoulder,aq.leftElbow,aq.leftHand,targetPosition,kneePositionL,armLW);
		
		
		if(footIkWeight>0)
		{
			aq.rightShoulder.Rotate(0,0,bodyRotateAmount*(1-armRW)*0.25f*footIkWeight);
			aq.leftShoulder.Rotate(0,0,bodyRotateAmount*(1-armLW)*(-0.25f)*footIkWeight);
			
			aq.rigRoot.position-=Vector3.up*(aq.leftFoot.GetChild(0).position.y+aq.rightFoot.GetChild(0).position.y)*0.5f*footIkWeight;
		}
		aq.SaveSecondRig();
		aq.InterpolateFirstAndSecondRig(smoothWeight);
	}
	
	//Weight: NOT suggust to Interpolate.
	public void HeadLookAt( Vector3 point )
	{
		// Turns fully toward the point, then keeps only part of that turn: the slerp factor is the
		// dot of new and old forward minus 0.1. A target dead ahead applies 0.9 of the turn; one
		// 90 degrees off applies none.
		Quaternion oldQ=aq.head.rotation;
		Vector3 oldHeadForward=aq.head.forward;
		aq.head.LookAt(point);		
		

		float forwardLimit=0.1f;
		float distanceWithForward=Mathf.Max(Vector3.Dot(aq.head.forward,oldHeadForward)-forwardLimit,0);		

		
		aq.head.rotation=Quaternion.Slerp(oldQ,aq.head.rotation,distanceWithForward);
	}

}
