/*
 * Holds an inspector-edited list of ID-to-GameObject bindings and per-ID error texts. In Awake it
 * copies them into the shared GameplayComponents registry, keyed by each ID string's GetHashCode,
 * so they match the hashed constants in StaticConf.GameComponentsID. It then disables itself, and
 * when destroyed it calls RemoveAll on the registry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameComponentRef
{
    public string id;
    public GameObject reference;
}

[System.Serializable]
public class GameComponentCustomError
{
    public string id;
    public string error;
}

public class GameComponentsConfigurator : MonoBehaviour
{
    [SerializeField]
    public List<GameComponentRef> components = new List<GameComponentRef>();
    [SerializeField]
    public List<GameComponentCustomError> customErrors = new List<GameComponentCustomError>();

    public bool ComponentEntryExists(string componentID)
    {
        for (int i = 0; i < components.Count; i++)
        {
            if (componentID == components[i].id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Duplicate IDs are ignored, so the first binding is kept; adding or removing after Awake
    /// changes only this list, not the registry.
    /// </summary>
    public void AddGameComponent(string componentID, GameObject gameComponent)
    {
        if (!ComponentEntryExists(componentID))
        {
            GameComponentRef gameComponentRef = new GameComponentRef();
            gameComponentRef.id = componentID;
            gameComponentRef.reference = gameComponent;
            components.Add(gameComponentRef);
        }
    }

    /// <summary>
    /// Returns the component from the first binding with this ID, or null when the ID is unknown.
    /// </summary>
    public TComponent GetGameComponent<TComponent>(string componentID) where TComponent : Component
    {
        for (int i = 0; i < components.Count; i++)
        {
            if (componentID == components[i].id)
            {
                return components[i].reference.GetComponent<TComponent>();
            }
        }

        return null;
    }

    public GameObject GetGameComponent(string componentID)
    {
        for (int i = 0; i < components.Count; i++)
        {
            if (componentID == components[i].id)
            {
                return components[i].reference;
            }
        }

        return null;
    }

    public void RemoveGameComponent(string componentID)
    {
        int bindIndex = GetBindIndexByComponentID(componentID);
        if (bindIndex != -1)
        {
            components.RemoveAt(bindIndex);
        }
    }

    private int GetBindIndexByComponentID(string componentID)
    {
        for (int i = 0; i < components.Count; i++)
        {
            if (componentID == components[i].id)
            {
                return i;
            }
        }
         
        return -1;
    }

    public void InitGameplayComponents()
    {
        for (int i = 0; i < components.Count; i++)
        {
            // Each string ID is hashed with GetHashCode, so an entry can only be found through a
            // key hashed from exactly the same string.
            GameplayComponents.Instance.AddComponent(components[i].id.GetHashCode(), components[i].reference);
        }

        for (int i = 0; i < customErrors.Count; i++)
        {
            GameplayComponents.Instance.SetComponentCustomError(customErrors[i].id.GetHashCode(), customErrors[i].error);
        }
    }

    public void ClearGameplayComponents()
    {
        // Calls RemoveAll on the shared registry rather than removing this configurator's own IDs
        // one at a time.
        GameplayComponents.Instance.RemoveAll();
    }

    void Awake()
    {
        InitGameplayComponents();
        // Once disabled, Unity no longer calls per-frame methods on this component; OnDestroy is
        // still called.
        enabled = false;
    }

    void OnDestroy()
    {
        ClearGameplayComponents();
    }
}
