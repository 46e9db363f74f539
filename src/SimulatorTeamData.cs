/*
 * Team ratings used by the simulator, supplying the ID, Flags and Performance overrides from
 * BaseActorData. The setters for Midfield, Attack and Defence raise anything below 1 to 1, while
 * Momentum is a plain field with no limit.
 */
using UnityEngine;

public class SimulatorTeamData : MatchSimulator.BaseActorData
{
    private int id;
    private int flags;
    private float performance;
    private string name;

    private float midfield;
    private float attack;
    private float defence;
    public float Momentum;

    public SimulatorTeamData()
    {
    }

    override public int ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    override public int Flags
    {
        get
        {
            return flags;
        }
        set
        {
            flags = value;
        }
    }

    override public float Performance
    {
        get
        {
            return performance;
        }
        set
        {
            performance = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public float Midfield
    {
        get
        {
            return midfield;
        }
        set
        {
            midfield = Mathf.Max(1, value);
        }
    }

    public float Attack
    {
        get
        {
            return attack;
        }
        set
        {
            attack = Mathf.Max(1, value);
        }
    }

    public float Defence
    {
        get
        {
            return defence;
        }
        set
        {
            defence = Mathf.Max(1, value);
        }
    }

    /// <summary>
    /// Copies through the setters, so a team whose Midfield, Attack or Defence was never set clones
    /// with 1 instead of 0. All other values copy as they are.
    /// </summary>
    public override object Clone()
    {
        var clone = new SimulatorTeamData();
        clone.ID = this.id;
        clone.Flags = this.flags;
        clone.Performance = this.performance;
        clone.Name = this.name;
        clone.Midfield = this.midfield;
        clone.Attack = this.attack;
        clone.Defence = this.defence;
        clone.Momentum = this.Momentum;
        return clone;
    }
}
