/*
 * Holds the name, shirt number, country id, height and appearance choices (eye and hair colours,
 * skin, eyes, jaw, nose, hair style, muscles) for creating the main player.
 */
using FootballManagement;
using UnityEngine;
using MiniJSON;

namespace FootballManagement
{
	public class MainPlayerCreationData
	{
		public string name;
		public string surname;
		public int shirtNum;
		public int countryId;
		public Color eyesColor;
		public Color hairColor;
		public string skinColor;
		public string eyesType;
		public string jawType;
		public string noseType;
		public string hairStyle;
		public int height;
		public string muscles;
	}
}
