/*
 * Shoe models numbered 1 to 5, leaving zero unnamed.
 */
using UnityEngine;

public enum SoccerShoesStyle {
	Model1 = 1,
	Model2,
	Model3,
	Model4,
	Model5,
}
