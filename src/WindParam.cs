/*
 * Command parameter holding a required level and minimum and maximum force vectors, created
 * through ScriptableObject.CreateInstance.
 */
using UnityEngine;

public class WindParam : BaseCommandParam
{
    public int levelRequired;

    public Vector3 minForce;
    public Vector3 maxForce;

    public WindParam()
    {
        
    }

    public static WindParam Create()
    {
        return ScriptableObject.CreateInstance<WindParam>();
    }

}
