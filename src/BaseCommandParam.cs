/*
 * A ScriptableObject carrying an id string and a non-serialized callback. Create builds a bare
 * instance, and Reset is an empty virtual hook.
 */
using UnityEngine;
using System;

[Serializable]
public class BaseCommandParam : ScriptableObject
{
    [NonSerialized]
    public Action actionCallback;
    
    [HideInInspector]
    public string commandParamId = string.Empty;
    
    public static BaseCommandParam Create()
    {
        return CreateInstance<BaseCommandParam>();
    }
    
    public virtual void Reset()
    {
        
    }
}
