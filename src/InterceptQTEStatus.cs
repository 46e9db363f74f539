/// <summary>
/// Intercept QTE states; Started is zero, so it is the default.
/// </summary>
public enum InterceptQTEStatus
{
	Started,
	Intercepted,
	Missed
}
