/*
 * Plain bag of public fields: four transforms, an entry duration, and attacking and defending
 * Stadium.Info.
 */
using UnityEngine;

namespace CameraBehavior
{
	public class CameraInterceptParams{
		public	Transform OppponentReceiver;
		public	Transform OpponentWithBall;
		public	Transform Player;
		public	Transform Ball;
		public	float DurationIn;
		public  Stadium.Info AttackSide;
		public  Stadium.Info DefenseSide;	
	}
}
