using System;

/// <summary>
/// Interface of achievements controllers.
/// </summary>
public interface IAchievementController
{
    /// <summary>
    /// Gets the total amount for the achievement progress values.
    /// </summary>
    /// <returns>The amount.</returns>
    float TotalAmount{ get; }

    /// <summary>
    /// Allows subscribing to the achievement increment event.
    /// </summary>
    /// <param name="callback">Function to be invoked on achievement increment.</param>
    void SetIncrementAchievementCallback(Action<float> callback);

    /// <summary>
    /// Allows subscribing to the achievement unlocked event.
    /// </summary>
    /// <param name="callback">Function to be invoked when achievement is unlocked.</param>
    void SetUnlockAchievementCallback(Action callback);

    /// <summary>
    /// Allows subscribing to the achievement increment event.
    /// </summary>
    event Action<float> IncrementAchievementCallback;
    
    /// <summary>
    /// Allows subscribing to the achievement unlocked event.
    /// </summary>
    event Action UnlockAchievementCallback;

    /// <summary>
    /// Initialize achievement, usually it is associated with GameSystem events,
    /// so call it after its instantiation.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Bind achievement events.
    /// </summary>
    void Bind();

    /// <summary>
    /// Unbind achievement events.
    /// </summary>
    void Unbind();

    /// <summary>
    /// Increment achievement for incremental achievement type.
    /// </summary>
    /// <param name="amount">The increment amount.</param>
    void Increment(float amount);

    /// <summary>
    /// Unlocks achievement for unlock achievement type.
    /// </summary>
    void Unlock();
    
    /// <summary>
    /// Define the total amount for incremental achievements.
    /// </summary>
    /// <param name="totalAmount">The total amount of the achievement.</param>
    void SetTotalAmount(float totalAmount);
}
