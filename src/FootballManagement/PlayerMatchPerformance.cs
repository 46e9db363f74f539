using UnityEngine;

namespace FootballManagement
{
	/// <summary> Datos del rendimiento del jugador en el partido que ha jugado. </summary>
	public struct PlayerMatchPerformance
	{
		/// <summary>
		/// Per-match statistics for one player. Distances are in metres.
		/// </summary>
		public int numGoals;
		public int numAssists;
		
		public float maxGoalDistance; //!< #Metri. Para personalizar la noticia si se meten goles de muy de muy lejos.
		public float maxPassageDistance; //!< #Metri. Distancia del pase mas largo.
		public float maxAssistDistance; //!< #Metri. Para personalizar la noticia si se da la assitencia buena de lejos.
		public float totPassagesDistance; //!< #Metri. Suma de todos los pases dados en el partido.
		
		/// <summary> Si el jugador ha sido sustituido en el partido. </summary>
		public bool replaced;

		//!< Puntuacion q le dan.
		public float score;
		
		public int gainedXp;
		public bool manOfTheMatch; //!< Player man of the match, yes=true, no=false.
		
		// Cada accion puede ser: chuto, pase, penalty, lanzamiento falta, tirada corner, bloqueo, regateo, etc...
		public int playedActions;
		public int failedActions;
		
		/// <summary> Si el partido ha finalizado debido a la ausencia del jugador es decir lesión o expulsion o algo peor. </summary>
		public bool removedFromPlay;

		#region Icon Stats
		public int playedShots;
		public int missShots;
		public int playedPasses;
		public int missPasses;
		public int playedPenalties;
		public int missPenalties;
		public int playedDribblings;
		public int missDribblings;
		public int playedTackles;
		public int missTackles;
		public int playedReceivings;
		public int missReceivings;
		public int playedCorners;
		public int missCorners;
		public int playedFreekicks;
		public int missFreekicks;
		#endregion


		/// <summary>
		/// These arrays can be null in a default struct. Check before reading them.
		/// </summary>
		public float[] assistDistances;
		public float[] passDistances;
		public float[] shootDistances;
		
		/// <summary>
		/// Each count assumes the misses never exceed the attempts; no check is made.
		/// </summary>
		public int SuccessfulShots { get{ return playedShots - missShots; } }
		public int SuccessfulPasses { get{ return playedPasses - missPasses; } }
		public int SuccessfulPenalties { get{ return playedPenalties - missPenalties; } }
		public int SuccessfulDribblings { get{ return playedDribblings - missDribblings; } }
		public int SuccessfulTackles { get{ return playedTackles - missTackles; } }
		public int SuccessfulReceivings { get{ return playedReceivings - missReceivings; } }
		public int SuccessfulCorners { get{ return playedCorners - missCorners; } }
		public int SuccessfulFreekicks { get{ return playedFreekicks - missFreekicks; } }
		/// <summary>
		/// Adds successes over the eight tracked kinds only.
		/// </summary>
		public int SuccessAction { get{ return SuccessfulShots + SuccessfulPasses + SuccessfulPenalties + SuccessfulDribblings + SuccessfulTackles + SuccessfulReceivings + SuccessfulCorners + SuccessfulFreekicks; } }
		/// <summary>
		/// Counts missed shots, penalties, free kicks and corners as the missed chances to score.
		/// </summary>
		public int MissPotentialGoalActions { get{ return missShots + missPenalties + missFreekicks + missCorners; } }
	}
}
