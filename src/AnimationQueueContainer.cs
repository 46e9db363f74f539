/*
 * Copies an AnimationQueue's five lists, path lock and start pose, and later writes them back or
 * splices them in front of another queue's path. CloneQueue must run first: the lists start null,
 * and RestoreQueue and MergeQueue read them. The path lists are parallel, so index i of position,
 * rotation, time and tag describes one path point.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationQueueContainer
{
	public List<AnimationQueue.QueueData> queueData ;
	public List<Vector3> queuePath ;
	public List<Quaternion> queuePathRotation ;
	public List<float> queuePathTime;
	public List<int> queuePathTag;//mark sth. ex: to play a sound.
	private int lockIndex;
	
	private Vector3 startPosition ;
	private Quaternion startRotation ;
	
	public AnimationQueueContainer()
	{		
	}
	
	public void CloneQueue(AnimationQueue animationQueue)
	{
		startPosition=animationQueue.startPosition;
		startRotation=animationQueue.startRotation;
		lockIndex=animationQueue.pathLock;
		queueData=new List<AnimationQueue.QueueData>(animationQueue.queueData);
		queuePath=new List<Vector3>(animationQueue.queuePath);
		queuePathRotation=new List<Quaternion>(animationQueue.queuePathRotation);
		queuePathTime=new List<float>(animationQueue.queuePathTime);
		queuePathTag=new List<int>(animationQueue.queuePathTag);
	}
	
	public void RestoreQueue(AnimationQueue animationQueue)
	{
		animationQueue.queueData.Clear();
		animationQueue.queuePath.Clear();
		animationQueue.queuePathRotation.Clear();
		animationQueue.queuePathTime.Clear();
		animationQueue.queuePathTag.Clear();
		
		for (int i=0;i<queueData.Count;i++)
		{
			animationQueue.queueData.Add(queueData[i]);
		}
		
		// The loop runs to queuePath's count, so the rotation, time and tag lists must hold at
		// least that many entries.
		for (int i=0;i<queuePath.Count;i++)
		{
			animationQueue.queuePath.Add(queuePath[i]);
			animationQueue.queuePathRotation.Add(queuePathRotation[i]);
			animationQueue.queuePathTime.Add(queuePathTime[i]);
			animationQueue.queuePathTag.Add(queuePathTag[i]);
		}
		
		animationQueue.pathLock=lockIndex;
		animationQueue.startPosition=startPosition;
		animationQueue.startRotation=startRotation;
	}
	
	public void MergeQueue(AnimationQueue animationQueue)//merge alternative queue to the head of main queue.
	{
		if (animationQueue.queueData.Count<=0)
			return;
		
		
		AnimationQueue.QueueData headData=animationQueue.queueData[0];
		animationQueue.queueData[0]=headData;
		
		// Container points keep their own times and the target's times are shifted by the
		// container's last time, so both run on one clock: container times 0,1,2 and target times
		// 0,0.5 merge into 0,1,2,2.5.
		float delayTime=0;
		if (queuePathTime.Count>0)
			delayTime=queuePathTime[queuePathTime.Count-1];
		
		for (int i=queueData.Count-1;i>=0;i--)
		{
			animationQueue.queueData.Insert(0,queueData[i]);
		}
		
		for (int i=0;i<animationQueue.queuePathTime.Count;i++)
		{
			animationQueue.queuePathTime[i]+=delayTime;
		}
		
		// Starting at Count-2 leaves out the container's last point, because the target's shifted
		// first point takes that time. Inserting backwards at index 0 keeps the container's order.
		for (int i=queuePath.Count-2;i>=0;i--)
		{
			animationQueue.queuePath.Insert(0,queuePath[i]);
			animationQueue.queuePathRotation.Insert(0,queuePathRotation[i]);
			animationQueue.queuePathTime.Insert(0,queuePathTime[i]);
			animationQueue.queuePathTag.Insert(0,queuePathTag[i]);
		}

		animationQueue.setCurrentTransformPathStart(animationQueue.queuePath[0],animationQueue.queuePathRotation[0]);
	}
	
}
