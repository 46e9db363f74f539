/*
 * Declares a distinct type whose data and behaviour all come from EnhancedTrainingInfo.
 */
using UnityEngine;

public class PowerInfo : EnhancedTrainingInfo
{
}
