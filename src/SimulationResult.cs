/*
 * Holds one player's predicted reaction to a ball trajectory: the player, the intercept point, the
 * action direction, spin, action type, time and velocity. Ordering, equality and hashing look only
 * at playerRef, so two results for the same player are equal even when their points differ.
 * SoccerTeam queries fill one of these by ref, and SimulationResultOut groups results into
 * attacker and defender lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Comparer = System.Collections.Generic.IComparer<SimulationResult>;

[Serializable]
public class SimulationResult : ICloneable, IComparable, IEquatable<SimulationResult>, IComparable<SimulationResult>
{
    public AI.Player playerRef;
    public Vector3 interceptPoint;
    public Vector3 actionDirection;
    public Vector2 actionSpin;
    public ActionType action;
    public float time;
    public Vector3 velocity;


    #region implement comparable
    public int Compare(object x, object y)
    {
        // The casts throw InvalidCastException for arguments of any other type.
        return Compare((SimulationResult)x,(SimulationResult)y);
    }
    public int Compare (SimulationResult x, SimulationResult y)
    {
        return x.CompareTo(y);
    }
    public int CompareTo(SimulationResult other)
    {
        // Ordering follows Entity.CompareTo, which compares the players' name-hash IDs.
        return playerRef.CompareTo (other.playerRef);
    }
    public int CompareTo(object obj)
    {
        return CompareTo((SimulationResult)obj);
    }
    #endregion 

    #region implement equatable
    public override bool Equals(object obj)
    {
        // A null or non-SimulationResult argument is never equal.
        SimulationResult other = obj as SimulationResult;
        return other != null && Equals(other);
    }
    public bool Equals(SimulationResult other)
    {
        // Compares players by name-hash ID only; every other field is ignored.
        return playerRef.Equals(other.playerRef);
    }
    public override int GetHashCode()
    {
        return playerRef.GetHashCode();
    }
    #endregion

    #region implement cloneable 

    /// <summary>
    /// Copies a template into this existing instance instead of allocating a new one.
    /// </summary>
    public void Clone(SimulationResult template)
    {
        playerRef = template.playerRef;
        interceptPoint =template.interceptPoint;
        actionDirection = template.actionDirection;
        actionSpin = template.actionSpin;
        action = template.action;
        time = template.time;
        velocity = template.velocity;
    }

    /// <summary>
    /// A shallow copy: the vectors are structs and are copied, while playerRef still points to the
    /// same player.
    /// </summary>
    public object Clone()
    {
        return new SimulationResult()
        {      
            playerRef = this.playerRef,
            interceptPoint = this.interceptPoint,
            actionDirection = this.actionDirection,
            actionSpin = this.actionSpin,
            action = this.action,
            time = this.time,
            velocity = this.velocity,
        };
    }
    #endregion
}

[Serializable]
public class SimulationResultOut
{
    /// <summary>
    /// Filled by callers; the class itself only starts both lists empty.
    /// </summary>
    public List<SimulationResult> Attacker = new List<SimulationResult>();
    public List<SimulationResult> Defender = new List<SimulationResult>();
}
