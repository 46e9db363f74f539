using System;

/// <summary>
/// Achievement controller. Generic achievement controller class used to get a feedback about achievement status.
/// </summary>
public class AchievementController : IAchievementController {
	// Completed callback
	public event Action UnlockAchievementCallback;
	public event Action<float> IncrementAchievementCallback;

	// User: sets the achievement increment callback (incremental)
	public void SetIncrementAchievementCallback(Action<float> callback) {
		// Assignment replaces any earlier subscriber rather than adding one; the manager passes
		// null on Stop to detach.
		this.IncrementAchievementCallback = callback;
	}

	// User: sets the achievement completed callback
	public void SetUnlockAchievementCallback(Action callback) {
		this.UnlockAchievementCallback = callback;
	}

	// Getter: gets the total amount to achieve a goal
	public float TotalAmount {
		get {
			return this.totAmount;
		}
	}
	
	// The total amount to achieve a goal
	protected float totAmount;
	
	// Constructor
	public AchievementController() {}
	
	public virtual void Bind() {}
	public virtual void Unbind() {}
	
	public void Initialize() {
	}
	
	public void SetTotalAmount(float totalAmount = 0) {
		this.totAmount = totalAmount;
	}
	
	/// <summary>
	/// Increment and Unlock do nothing when no manager is started, so milestones outside Start and
	/// Stop are dropped.
	/// </summary>
	public void Increment(float amount) {
		if(this.IncrementAchievementCallback != null) {
			this.IncrementAchievementCallback(amount);
		}
	}
	
	public void Unlock() {
		if(this.UnlockAchievementCallback != null) {
			this.UnlockAchievementCallback();
		}
	}
}
