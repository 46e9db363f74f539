/// <summary>
/// Returned by NewController when disconnected; its Bind and Unbind hook no game events.
/// </summary>
public class EmptyController: AchievementController {
	public EmptyController() {}
	public override void Bind() {}
	public override void Unbind() {}
}
