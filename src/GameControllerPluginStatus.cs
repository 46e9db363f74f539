/// <summary>
/// Plugin progress: PluginBusy is zero, so the default reads as busy.
/// </summary>
public enum GameControllerPluginStatus
{
	PluginBusy,
	PluginFinished
}
