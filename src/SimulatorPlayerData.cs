/*
 * Mutable per-player state for the match simulator, supplying the ID, Flags and Performance
 * overrides from BaseActorData. Most properties store values exactly as given. Inactivity,
 * YellowCard, RedCard and PlayFactor instead raise negative input to 0, so repeated subtraction
 * cannot push them below zero. Clone produces a separate object with the same values.
 */
using UnityEngine;

public class SimulatorPlayerData : MatchSimulator.BaseActorData
{
    private int id;
    private int flags;
    private float performance;
    private string name;

    /// <summary>
    /// These are the only non-zero starting values: Pacing 0.5 and DeltaPitch 1, plus PlayFactor 1
    /// below. Every other field starts at its type default.
    /// </summary>
    private float pacing = 0.5f;
    private float deltaPacing;
    private float deltaPitch = 1.0f;

    private float teamRelation;
    private float inactivity;

    private int yellowCard;
    private int redCard;

    private bool injured;
    private int injuryBonus;

    private float playFactor = 1.0f;

    public SimulatorPlayerData()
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

    public float Pacing
    {
        get
        {
            return pacing;
        }
        set
        {
            pacing = value;
        }
    }

    public float DeltaPacing
    {
        get
        {
            return deltaPacing;
        }
        set
        {
            deltaPacing = value;
        }
    }

    public float DeltaPitch
    {
        get
        {
            return deltaPitch;
        }
        set
        {
            deltaPitch = value;
        }
    }

    public float TeamRelation
    {
        get
        {
            return teamRelation;
        }
        set
        {
            teamRelation = value;
        }
    }

    public float Inactivity
    {
        get
        {
            return inactivity;
        }
        set
        {
            // A negative value, for example -0.5 after a decrement, is stored as 0.
            inactivity = Mathf.Max(0, value);
        }
    }

    public int YellowCard
    {
        get
        {
            return yellowCard;
        }
        set
        {
            // Card counts share the same floor, so setting -1 stores 0.
            yellowCard = Mathf.Max(0, value);
        }
    }

    public int RedCard
    {
        get
        {
            return redCard;
        }
        set
        {
            redCard = Mathf.Max(0, value);
        }
    }

    public bool Injured
    {
        get
        {
            return injured;
        }
        set
        {
            injured = value;
        }
    }

    public int InjuryBonus
    {
        get
        {
            return injuryBonus;
        }
        set
        {
            injuryBonus = value;
        }
    }

    public float PlayFactor
    {
        get
        {
            return playFactor;
        }
        set
        {
            // Zero is allowed here, so only negative factors are cut.
            playFactor = Mathf.Max(0, value);
        }
    }

    /// <summary>
    /// Copies every field through the public setters. The stored values already passed those floors
    /// or are initial defaults, so the clone matches the source exactly. Name refers to the same
    /// immutable string, and callers must cast the returned object.
    /// </summary>
    public override object Clone()
    {
        var clone = new SimulatorPlayerData();
        clone.ID = this.id;
        clone.Flags = this.flags;
        clone.Performance = this.performance;
        clone.Name = this.name;
        clone.Pacing = this.pacing;
        clone.TeamRelation = this.teamRelation;
        clone.Inactivity = this.inactivity;
        clone.YellowCard = this.yellowCard;
        clone.RedCard = this.redCard;
        clone.PlayFactor = this.playFactor;
        clone.Injured = this.injured;
        clone.InjuryBonus = this.injuryBonus;
        clone.DeltaPacing = this.deltaPacing;
        clone.DeltaPitch = this.deltaPitch;
        return clone;
    }
}
