/*
 * Stores one training's settings as a ScriptableObject asset and exposes each serialized field
 * through a read-only property: wind force, action count, cost, setup name (default
 * StandardTrainingSetup), team level and a first-schema flag.
 */
using UnityEngine;

public class TrainingInfo : ScriptableObject
{

    [SerializeField]
    private Vector3 windForce;
    public Vector3 WindForce
    {
        get
        {
            return windForce;
        }
    }

    /// <summary>
    /// Range only bounds the Inspector slider, and HideInInspector hides the field there, so the 1
    /// to 10 limit is not enforced on stored values.
    /// </summary>
    [Range(1, 10)]
    [HideInInspector]
    [SerializeField]
    private int actionToPlay = 1;
    public int ActionToPlay
    {
        get
        {
            return actionToPlay;
        }
    }

    [SerializeField]
    [Range(1, 3)]
    [HideInInspector]
    private int cost = 1;
    public int Cost
    {
        get
        {
            return cost;
        }
    }

    [SerializeField]
    private string setupName = "StandardTrainingSetup";
    public string SetupName
    {
        get
        {
            return setupName;
        }
    }

    [SerializeField]
    [HideInInspector]
    private int teamLevel;
    public int TeamLevel
    {
        get
        {
            return teamLevel;
        }
    }

    [SerializeField]
    private bool loadFirstSchema;
    public bool LoadFirstSchema
    {
        get
        {
            return loadFirstSchema;
        }
    }
}
