/*
 * Draws editor gizmos that sketch a free-kick aim from this object toward two goalposts in front
 * of it. Lines go to both posts, to the nearer post, and to an aim point halfway between the
 * nearer post and the posts' midpoint. An aim line cut to the distance of one opponent ends in a
 * short red normal. Each gizmo pass also moves every tagged opponent to height 1.
 */
using UnityEngine;

public class SchemaBehaviourDrawFreeKick : MonoBehaviour {

	void OnDrawGizmos(){
		GameObject[] posts = GameObject.FindGameObjectsWithTag("Goalpost");
		

		GameObject thisPlayer = this.gameObject;
        
		//Find the closest two
		GameObject[] closests = new GameObject[2];
		int counter = 0;
		// Takes the first two posts in front, in the order returned rather than by distance; with
		// fewer than two, nothing is drawn.
		for(int i=0; i<posts.Length; i++){
			if(IsInFront(thisPlayer.transform.position,posts[i].transform.position,thisPlayer.transform.forward)){
				closests[counter] = posts[i];
				counter++;
				if(counter == 2)break;
			}
		}


		if(counter < 2) return;

		//Draw
		Vector3 goalLeft = closests[0].transform.position;
		goalLeft.y = 1;
		Vector3 goalRight = closests[1].transform.position;
		goalRight.y = 1;
        
		Vector3 playerPosition = thisPlayer.transform.position;
		playerPosition.y = 1;
        
		
		//Check closer
		float distGoalLeft = Vector3.Distance(playerPosition, goalLeft);
		float distGoalRight = Vector3.Distance(playerPosition, goalRight);
		
		
		Gizmos.color = Color.white;
		Gizmos.DrawLine(playerPosition,goalLeft);
		Gizmos.DrawLine(playerPosition,goalRight);
		
		//Find the shotest.
		Vector3 closestTarget = new Vector3();
		if(distGoalLeft < distGoalRight)
			closestTarget = goalLeft;
		else
			closestTarget = goalRight;
		closestTarget.y = 1;
		
		
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(playerPosition,closestTarget);
		
		Vector3 midpoint = Vector3.Lerp(goalLeft, goalRight, 0.5f);
        midpoint.y = 0;
		
		// Example: a nearer post at x=0 and another at x=8 give a midpoint at x=4 and an aim at
		// x=2.
		Vector3 aimPoint = Vector3.Lerp(closestTarget, midpoint, 0.5f);
		aimPoint.y = 1;
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawLine(playerPosition,aimPoint);

        GameObject [] opponents = GameObject.FindGameObjectsWithTag("Opponent");
        for (int i = 0; i < opponents.Length;i++ )
        {
            Vector3 p = opponents[i].transform.position;
            p.y = 1;
            opponents[i].transform.position = p;
        }
	    if (opponents.Length == 0) return;
	    // Uses the opponent at index Length/2 in the returned order (index 2 of 5), only for the
	    // line length.
	    int idx = opponents.Length / 2;
        float distance = Vector3.Distance(playerPosition, opponents[idx].transform.position);
        Vector3 lineEnd = playerPosition + distance * (aimPoint - playerPosition).normalized;

	    Gizmos.color = Color.black;
        Gizmos.DrawLine(playerPosition, lineEnd);

        /* Normale al percorso */
        Vector3 aimDirection = (aimPoint - playerPosition).normalized;
        // Crossing the aim direction with up gives a horizontal perpendicular to the aim line.
        Vector3 normal = Vector3.Cross(aimDirection, Vector3.up).normalized;

        Gizmos.color = Color.red;
        Gizmos.DrawLine(lineEnd, lineEnd + normal.normalized * 4);
	}
	
	
	bool IsInFront(Vector3 p1, Vector3 p2, Vector3 forward){
		
		/* Dot product */
		float dot = (p2.x - p1.x) * forward.x + (p2.y - p1.y) * forward.y + (p2.z - p1.z) * forward.z;
		return dot > 0;
	}
}
