/*
 * Points training data that also holds a reference to a minigame used for the ball entrance.
 */
using UnityEngine;

public class ControlInfo : PointsInfo
{
    
    public BaseMinigame ballEntranceMinigame;

}
