using System;

/// <summary>
/// Achievement manager. It manages the callbacks values.
/// </summary>
public sealed class AchievementManager {
	// Achievement manager
	IAchievementDescriptor achievement;
	IAchievementController controller;
	/// <summary>
	/// Ties one controller's callbacks to one descriptor between Start and Stop.
	/// </summary>
	bool isStarted;
	
	// Constructor: Assigns all the elements
	public AchievementManager(IAchievementDescriptor ach, IAchievementController ctrl) {
		this.achievement = ach;
		this.controller = ctrl;
		this.isStarted = false;
	}

	public bool IsStarted {
		get {
			return isStarted;
		}
	}

	// Start the binding for the corresponding achievement
	public void Start() {
		// With a null controller, Start does nothing and IsStarted stays false.
		if(controller != null) {
			isStarted = true;
			controller.SetIncrementAchievementCallback(new Action<float>(IncrementAchievement));
			controller.SetUnlockAchievementCallback(new Action(UnlockAchievement));
			controller.Bind();
		}
	}
	
	// Stop the binding for the corresponding achievement
	public void Stop() {
		if(controller != null) {
			// Unbind runs before the callbacks are cleared, so events raised while unbinding still
			// reach the descriptor.
			controller.Unbind();
			controller.SetUnlockAchievementCallback(null);
			controller.SetIncrementAchievementCallback(null);
			isStarted = false;
		}
	}
	
	/** PRIVATE OPERATIONS **/
	
	// Private: Increment the achievement
	private void IncrementAchievement(float amount) {
		if(achievement != null && !achievement.Completed) {
			// Converts controller units to steps: with TotalAmount 20 and 10 steps, each unit is
			// 0.5, so an amount of 1 adds half a step.
			achievement.Increment(amount / (this.controller.TotalAmount / this.achievement.NumberOfSteps));
		}
	}
	
	// Private: Unlock the achievement
	private void UnlockAchievement() {
		// Completed descriptors, including the empty one, are skipped.
		if(achievement != null && !achievement.Completed) {
			achievement.Unlock();
		}
	}
}
