/*
 * A technique variant of EnhancedTrainingInfo that adds no members.
 */
using UnityEngine;
	
public class TechniqueInfo : EnhancedTrainingInfo {

}
