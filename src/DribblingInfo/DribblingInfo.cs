/*
 * Dribbling enums for action timing, correct direction and phase; each begins with UNKNOWN, its
 * zero default.
 */
namespace DribblingInfo
{
	public enum DRIBBLING_ACTION_STATE
	{
		UNKNOWN,
		CORRECT,
		LATE,
		EARLY
	}

	public enum DRIBBLING_CORRECT_DIRECTION
	{
		UNKNOWN,
		LEFT,
		RIGHT
	}

	public enum DRIBBLING_PHASE
	{
		UNKNOWN,
		RUNNING,
		START_DRIBBLING,
		SUCCESS,
		FALL,
		FALL_END,
		CHOOSE,
		SUCCESS_CONTINUE,
		RUNNING_SHOOT,
		SHOOT_ACTION
	}
}
