/*
 * Defines the actor data contract: ID, Flags, Performance and a Clone that Actor relies on to keep
 * its original and working copies apart. DefaultActorData is the plain field-backed
 * implementation. The director and match data bases hold no members except Status.
 */
using UnityEngine;
using System;

namespace MatchSimulator
{
public abstract class BaseActorData : ICloneable {
	
	public abstract int ID {get; set;}
	public abstract int Flags {get; set;}
	public abstract float Performance {get; set;}
	
	/// <summary>
	/// Actor casts the result to BaseActorData, so Clone must return a BaseActorData or that cast
	/// throws.
	/// </summary>
	public abstract object Clone();
}

public class DefaultActorData : BaseActorData {
	
	private int   id;
	private int   flags;
	private float performance;
	
	public DefaultActorData() {}
	
	public override int ID {
		get { return id; }
		set { id = value; }
	}
	
	public override int Flags {
		get { return flags; }
		set { flags = value; }
	}

	public override float Performance {
		get { return performance; }
		set { performance = value; }
	}
	
	/// <summary>
	/// Copies the three values into a new object, so changing the clone never reaches the original.
	/// </summary>
	public override object Clone() {
		return new DefaultActorData() { ID = id, Flags = flags, Performance = performance };
	}
}

public class BaseDirectorData {
	public BaseDirectorData() {}
	~BaseDirectorData() {}
}

public class BaseMatchData {
	public int    Status;
	public BaseMatchData() { }
	~BaseMatchData() { }
}
}
