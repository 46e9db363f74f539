/*
 * Serializable per-team settings (name, stadium side and borders, player objects, movement tuning,
 * skills); fields marked HideInInspector stay hidden in the Unity inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TeamInfo
{
    public string name;
    
    [HideInInspector]
    public Stadium.Info stadiumSide;

    [HideInInspector]
    public StadiumBorders stadiumBorders;

    [HideInInspector]
    public GameObject[] playerGameObject;

    [HideInInspector]
    public GameObject goalkeeper;

    public GameObject humanPlayer;
    public AnimationCurve accelerationCurve;

    public MatchDataConverter.FootballTeamSkillData skills;
    public float moveDelay;
    public float goalSizeReduction;
    public float maxSpeedReduction = 1f;

    [HideInInspector]
    public SkillAdequacy skillAdequacy;

    /// <summary>
    /// Null until a worst skill is assigned.
    /// </summary>
    public FootballManagement.PlayerData.PlayerFootballSkill? worstSkill = null;

}
