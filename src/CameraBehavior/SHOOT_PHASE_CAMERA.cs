/*
 * Two shot-camera phase values: INITIAL is zero, MOVE is one.
 */
namespace CameraBehavior
{
	public enum SHOOT_PHASE_CAMERA
	{
		INITIAL,
		MOVE
	}
}
