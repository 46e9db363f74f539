namespace RL
{
    /// <summary>
    /// The resource manager under the RL name that the stadium loaders use; it is the global
    /// ResourceManager, so its nested UnloadOptions is the very type the loaders receive.
    /// </summary>
    public class ResourceManager : global::ResourceManager
    {
    }
}
