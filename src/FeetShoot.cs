/// <summary>
/// Shooting foot; Right is zero and therefore the default value.
/// </summary>
public enum FeetShoot
{
	Right,
	Left
}
