/*
 * Describes an achievement while the connector is disconnected, when GetAchievement returns one
 * carrying only the requested id. Every other property returns a fixed value, and Increment,
 * Unlock and Reset do nothing, so no service call is made.
 */
using System;

public class EmptyAchievementDescriptor : IAchievementDescriptor {

	private string identifier;

	public EmptyAchievementDescriptor(string identifier) {
		this.identifier = identifier;
	}
	
	public string Identifier {
		get { return this.identifier; }
	}
	
	/// <summary>
	/// Reporting Completed makes AchievementManager skip its Increment and Unlock calls.
	/// </summary>
	public bool Completed {
		get { return true; }
	}

	public float Progress {
		get { return 0.0f; }
	}
	
	public string Description {
		get { return string.Empty; }
	}
	
	public string Title {
		get { return string.Empty; }
	}
	
	public bool IsLocked {
		get { return false; }
	}

	public bool IsUpdated {
		get { return true; }
	}

	public bool IsHidden {
		get { return false; }
	}
	
	public string UnachievedDescription {
		get { return string.Empty; }
	}
	
	public int Points {
		get { return 0; }
	}
	
	public int NumberOfSteps {
		get { return 0; }
	}

	public AchievementType TypeOfAchievement {
		get { return AchievementType.Unlock; }
	}

	/// <summary>
	/// Returns the current time on each read.
	/// </summary>
	public DateTime LastUpdate {
		get { return DateTime.Now; }
	}

	public bool Equals(IAchievementDescriptor ach) {
		return (ach != null && ach.Identifier == this.Identifier);
	}

	public void Increment (float amount) {}
	public void Unlock () {}
	public void Reset () {}
}
