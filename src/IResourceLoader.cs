/*
 * Creates and destroys resource instances, reporting completion through callbacks instead of
 * return values.
 */
using System;

public interface IResourceLoader
{
    void Create(BaseResourceParams baseParams, Action<object> onCreateComplete);
    void Destroy(BaseResourceParams baseParams, object instance, ResourceManager.UnloadOptions unloadOption, Action onDestroyComplete);
}
