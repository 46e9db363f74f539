using System;

/// <summary>
/// Interface of achievement descriptor data unit.
/// </summary>
public interface IAchievementDescriptor
{
    /// <summary>
    /// Gets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    string Identifier { get; }
    
    /// <summary>
    /// Gets the title.
    /// </summary>
    /// <value>The title.</value>
    string Title { get; }
    
    /// <summary>
    /// Gets a value indicating whether this <see cref="IAchievementDescriptor"/> is completed.
    /// </summary>
    /// <value><c>true</c> if completed; otherwise, <c>false</c>.</value>
    bool Completed { get; }
    
    /// <summary>
    /// Gets a value indicating whether this <see cref="IAchievementDescriptor"/> is locked.
    /// </summary>
    /// <value><c>true</c> if is locked; otherwise, <c>false</c>.</value>
    bool IsLocked { get; }
    
    /// <summary>
    /// Gets a value indicating whether this <see cref="IAchievementDescriptor"/> is
    /// was updated.
    /// </summary>
    /// <value><c>true</c> if is updated; otherwise, <c>false</c>.</value>
    bool IsUpdated { get; }
    
    /// <summary>
    /// Gets a value indicating whether this <see cref="IAchievementDescriptor"/> is hidden.
    /// </summary>
    /// <value><c>true</c> if is hidden; otherwise, <c>false</c>.</value>
    bool IsHidden { get; }
    
    /// <summary>
    /// Gets the description.
    /// </summary>
    /// <value>The description.</value>
    string Description { get; }
    
    /// <summary>
    /// Gets the description unit.
    /// </summary>
    /// <value>The description unit.</value>
    string UnachievedDescription { get; }
    
    /// <summary>
    /// Gets the progress.
    /// </summary>
    /// <value>The progress.</value>
    float Progress { get; }
    
    /// <summary>
    /// Gets the points.
    /// </summary>
    /// <value>The points.</value>
    int Points { get; }
    
    /// <summary>
    /// Gets the number of steps.
    /// </summary>
    /// <value>The number of steps.</value>
    int NumberOfSteps { get; }
    
    /// <summary>
    /// Gets the type of the achievement.
    /// </summary>
    /// <value>The type of the achievement.</value>
    AchievementType TypeOfAchievement { get; }
    
    /// <summary>
    /// Gets the last update.
    /// </summary>
    /// <value>The last update.</value>
    DateTime LastUpdate { get; }
    
    /// <summary>
    /// Determines whether an achievement is equal to another achievement descriptor
    /// based on the achievement identifier field.
    /// </summary>
    /// <param name="ach">Achievement descriptor.</param>
    /// <returns><c>true</c> if both achievements has the same value; otherwise <c>false</c>.</returns>
    bool Equals(IAchievementDescriptor ach);
    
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
    /// Reset the achievement to initial steps.
    /// </summary>
    void Reset();
}
