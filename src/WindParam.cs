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
        WindParam result = ScriptableObject.CreateInstance<WindParam>();
        
        return result;
    }

}
