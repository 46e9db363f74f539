using System.Collections.Generic;
using UnityEngine;


namespace FootballManagement
{
	/// <summary> Valores de las habilidades futbolisticas de un jugador. </summary>
	public struct FootballSkillsData
	{
		/// <summary> Powerful ball control at great distance. </summary>	
		public int power;
		
		/// <summary> Good control of the ball. </summary>
		public int control;
		
		/// <summary> Influence in the technique of the ball. </summary>
		public int technique;
		
		/// <summary> Lasting in the fatigue of the entire game. </summary>
		public int endurance;
		
		/// <summary> Spot the best future passenger in a faster and faster way. </summary>
		public int vision;
		
		// Feats
		public int powerFeat;
		public int controlFeat;
		public int techniqueFeat;
		public int enduranceFeat;
		public int visionFeat;
		
		/// <summary>
		/// Skills run from 1 to 100, so these map them to 0..1. Example: 75 gives 0.75.
		/// </summary>
		public float Power01 { get{ return power/100f; } }
		public float Technique01 { get{ return technique/100f; } }
		public float Vision01 { get{ return vision/100f; } }
		public float Control01 { get{ return control/100f; } }
		public float Endurance01 { get{ return endurance/100f; } }

		/// <summary>
		/// Feats use a 0..5 scale. Example: 3 gives 0.6.
		/// </summary>
		public float PowerFeat01 { get{ return this.powerFeat / 5.0f; } }
		public float TechniqueFeat01 { get{ return this.techniqueFeat / 5.0f; } }
		public float VisionFeat01 { get{ return this.visionFeat / 5.0f; } }
		public float ControlFeat01 { get{ return this.controlFeat / 5.0f; } }
		public float EnduranceFeat01 { get{ return this.enduranceFeat / 5.0f; } }

		public float AverageValue
		{
			// Divides by the configured skill count. That count must stay 5 to match the five
			// fields added here.
			get{ return (power + control + technique + endurance + vision) / (float)StaticConf.Management.Player.numFootballSkills; }
		}

		public int MinValue
		{
			get{ return Mathf.Min( power, control, technique, endurance, vision ); }
		}

		/// <summary>
		/// The comparison is strict, so a skill equal to value is not returned. The list follows
		/// field order.
		/// </summary>
		public List<PlayerData.PlayerFootballSkill> GetSkillsBelow( int value )
		{
			List<PlayerData.PlayerFootballSkill> l = new List<PlayerData.PlayerFootballSkill>();
			if (power < value) l.Add( PlayerData.PlayerFootballSkill.Power );
			if (control < value) l.Add( PlayerData.PlayerFootballSkill.Control );
			if (technique < value) l.Add( PlayerData.PlayerFootballSkill.Technique );
			if (endurance < value) l.Add( PlayerData.PlayerFootballSkill.Endurance );
			if (vision < value) l.Add( PlayerData.PlayerFootballSkill.Vision );
			return l;
		}

		/// <summary>
		/// Only the five base skills are added and clamped to 1..100. The feats are kept from sk1.
		/// Example: 95+10 gives 100, and 3-5 gives 1.
		/// </summary>
		public static FootballSkillsData operator +( FootballSkillsData sk1, FootballSkillsData sk2 ) //!< Combina las 2 habilidades en 1 nuevo resultado con todos los valores actualizados segun los mods y topados a 1-100.
		{
			sk1.power = Mathf.Clamp( sk1.power + sk2.power, 1, 100 );
			sk1.control = Mathf.Clamp( sk1.control + sk2.control, 1, 100 );
			sk1.technique = Mathf.Clamp( sk1.technique + sk2.technique, 1, 100 );
			sk1.endurance = Mathf.Clamp( sk1.endurance + sk2.endurance, 1, 100 );
			sk1.vision = Mathf.Clamp( sk1.vision + sk2.vision, 1, 100 );
			return sk1;
		}
	}
}
