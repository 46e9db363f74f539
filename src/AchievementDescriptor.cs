using System;
using UnityEngine;

/// <summary>
/// Achievement descriptor class. Include all the data necessaries about an achievement to set the user interface.
/// </summary>
public class AchievementDescriptor : IAchievementDescriptor {
	
	// Member variables about the factual and specific data of the achievement
	private string identifier;
	private string title;
	private string description;
	private float percentComplete;
	private bool updated;

	// Member variables about the new/extended information of v1.5.1
	private string revealedIconUrl;
	private string unlockedIconUrl;
	private string formattedCompletedSteps;
	private int completedSteps;
	private string formattedNumberOfSteps;
	private int numberOfSteps;
	private double lastUpdatedTimestamp;
	private int state;
	private int type;

	// Member variables for internal control
	private float overallAmount;
	
	// Epoch to convert times
	private readonly static DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0);
	
	/// <summary>
	/// Built from service metadata; these descriptors always report IsUpdated as true.
	/// </summary>
	public AchievementDescriptor(GPGAchievementMetadata metadata)
	{
		this.identifier = metadata.achievementId;
		this.title = metadata.name;
		this.description = metadata.achievementDescription;
		this.percentComplete = (float) metadata.progress;
		this.updated = true;

		this.revealedIconUrl = metadata.revealedIconUrl;
		this.unlockedIconUrl = metadata.unlockedIconUrl;
		this.formattedCompletedSteps = metadata.formattedCompletedSteps;
		this.completedSteps = metadata.completedSteps;
		this.formattedNumberOfSteps = metadata.formattedNumberOfSteps;
		this.numberOfSteps = metadata.numberOfSteps;
		this.lastUpdatedTimestamp = metadata.lastUpdatedTimestamp;
		this.state = metadata.state;
		this.type = metadata.type;
	}

	// Getter: gets the title
	public string Title {
		get { return this.title; }
	}
	
	// Getter: gets the describing description
	public string Description {
		get { return this.description; }
	}
	
	// Getter: gets the achievement type (standard/incremental)
	public AchievementType TypeOfAchievement {
		get { 
			// A type of 0 is a standard unlock; any other value is treated as incremental.
			return (this.type == 0) ? AchievementType.Unlock : AchievementType.Incremental;
		}
	}
	
	// Getter: gets the progress as a percent
	public float Progress {
		get { 
			float nSteps = this.numberOfSteps;
			float cSteps = this.completedSteps;

			// Percent of steps done: 3 of 10 steps gives 30. With zero steps, float division gives
			// NaN or infinity instead of throwing.
			return ((cSteps / nSteps) * 100); 
		}
	}

	// Getter: gets the number of steps necessaries to unlock
	public int NumberOfSteps {
		get { 
			return this.numberOfSteps; 
		}
	}

	// Getter: checks if the achievement is hidden
	public bool IsHidden {
		get { 
			// State 2 is hidden, 1 is locked, and 0 is unlocked, which Unlock and a finished
			// Increment set.
			return (state == 2) ? true : false;
		}
	}

	// Getter: checks if the achievement is locked
	public bool IsLocked {
		get { 
			return (state == 1) ? true : false;
		}
	}

	// Getter: checks if the achievement is completed
	public bool Completed {
		get { 
			// Manage the incremental achievements loaded using the old achievement file (non complete scheme)
			if(type == 1) {
				// For incremental achievements, completion follows percentComplete reaching 1
				// within epsilon, not the state.
				return Mathf.Abs(this.percentComplete - 1.0f) < MATH_CONSTANT.FLOAT_EPSILON;
			}

			// Unlock (standard) achievements
			return (state == 0) ? true : false;
		}
	}
	
	// Getter: gets the unachieved (hidden) description
	public string UnachievedDescription {
		get { return string.Empty; }
	}
	
	// Getter: gets the achievement score
	public int Points {
		// Always -1 here; the empty descriptor returns 0.
		get { return -1; }
	}

	public DateTime LastUpdate {
		get { return this.ConvertTimestampToDateTime (this.lastUpdatedTimestamp); }
	}

	/************** PRIVATE FUNCTIONS *************** */
	// Private convert from timestamp to time
	private DateTime ConvertTimestampToDateTime(double timestamp) {
		DateTime dt = AchievementDescriptor.Epoch;
		
		// The timestamp is in milliseconds since 1970. Values of -1 or lower return the epoch
		// itself, unconverted.
		if(timestamp > -1.0d) {
			dt = dt.AddMilliseconds(timestamp).ToLocalTime();
		}
		
		return dt;
	}
	
	// Private convert from time to timestamp
	private double ConvertDateTimeToTimestamp(DateTime dateTime) {
		// Milliseconds since the epoch: one day after it gives 86,400,000.
		return (dateTime - AchievementDescriptor.Epoch).TotalMilliseconds;
	}
	
	public string Identifier {
		get { return this.identifier; }
	}

	// Getter: checks if the achievement has been updated its data from Cloud or Game Center
	public bool IsUpdated {
		get { return this.updated; }
	}

	/********** SPECIFIC CONNECTOR FUNCTIONS *********/
	public bool Equals(IAchievementDescriptor ach) {
		return (ach != null && ach.Identifier == this.Identifier);
	}

	// Increments an incremental achievement
	public void Increment (float amount)
	{
		// Sets the incremental unlock: completedSteps, formattedCompletedSteps, (state), (lastUpdatedTimestamp)
		if (this.percentComplete < 1.0f) {
			// Fractional amounts accumulate until they reach one step. The total is then rounded
			// up and sent, and the remainder is dropped: 0.4 three times gives 1.2, which sends 2.
			overallAmount += amount;
			if (overallAmount >= 1) {
				completedSteps += Mathf.CeilToInt (overallAmount);

				// Capped at numberOfSteps, and the achievement is marked unlocked with state 0.
				if (completedSteps >= this.numberOfSteps) {
					completedSteps = this.numberOfSteps;
					formattedCompletedSteps = formattedNumberOfSteps;
					this.percentComplete = 1.0f;
					state = 0;
				} else {
					// percentComplete stays 0 until the last step, so Completed for incremental
					// achievements turns true only once all steps are done.
					this.percentComplete = 0.0f;
					formattedCompletedSteps = completedSteps.ToString ();

				}

				lastUpdatedTimestamp = this.ConvertDateTimeToTimestamp (DateTime.Now);
				PlayGameServices.incrementAchievement (this.identifier, Mathf.CeilToInt (overallAmount));
				overallAmount = 0.0f;
			}
		}
	}
	
	// Unlocks an achievement
	public void Unlock ()
	{
		// Sends the unlock when not complete, or still locked or hidden; a complete and unlocked
		// descriptor is left alone.
		if (this.percentComplete < 1.0f || IsLocked || IsHidden) {
			this.completedSteps = this.numberOfSteps;
			this.formattedCompletedSteps = this.formattedNumberOfSteps;
			this.percentComplete = 1.0f;
			this.state = 0;
			this.lastUpdatedTimestamp = this.ConvertDateTimeToTimestamp (DateTime.Now);
			PlayGameServices.unlockAchievement (this.identifier, true);
		}
	}

	// Reset an achievement (not supported by the service, does nothing)
	public void Reset ()
	{
	}
	
	
	// Overrides object: To string
	public override string ToString()
	{
		return string.Format("<Achievement ID: {0}>\n\tTitle: {1}\n\tDescription: {2}\n\tProgress: {3}\n\tIs hidden: {4}\n\tIs locked: {5}\n\tCompleted: {6}\n\tUnachieved description: {7}\n\tPoints: {8}\n\tLast update: {9}\n</Achievement>",
			Identifier, Title, Description, Progress, IsHidden, IsLocked, Completed, UnachievedDescription, Points, LastUpdate);
	}
}
