using UnityEngine;

/// <summary>
/// Replay parameter.
/// </summary>
public class ReplayParam : BaseCommandParam 
{
		/// <summary>
		/// Replay modes use for loop replay.
		/// </summary>
		public enum ReplayMode
		{
				Disabled = 0,
				Loop,
				/// <summary>
				/// Count is the number of modes, not a mode of its own.
				/// </summary>
				Count
		}

		/// <summary>
		/// Replay mode.
		/// </summary>
    public ReplayMode replayMode = ReplayMode.Loop;
    /// <summary>
    /// With Loop mode on by default, cameraCommands are played for the replay, with the transition
    /// commands around them.
    /// </summary>
    public int replayCount;
    public BaseCommand[] cameraCommands;
    public BaseCommand enterTransitionCommand;
    public BaseCommand interludeTransitionCommand;
    public BaseCommand exitTransitionCommand;

		/// <summary>
		/// Creates the new instance.
		/// </summary>
        public static ReplayParam Create()
        {
            return ReplayParam.CreateInstance<ReplayParam>();
        }
}
