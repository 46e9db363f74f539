using System;

/// <summary>
/// Interface for plugins attached to the GameControllerPluginSystem component.
/// </summary>
public interface IGameControllerPlugin : IObservable<IGameControllerPlugin>
{
	/// <summary>
	/// Plugins report an id and a status. Observers are notified with the plugin itself as the
	/// value.
	/// </summary>
	int GetPluginId();
	GameControllerPluginStatus GetPluginStatus();
}
