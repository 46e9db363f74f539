using UnityEngine;

public class TackleQTEParam : BaseCommandParam
{
    public GameObject player;
    public GameObject ball;
    public TackleQTEStatus status;
    public Vector3 originalPelvisPos;

	/// <summary>
    /// Parametro utilizado para o encosto das mãos de quem intercepta com a bola
    /// </summary>
    public Vector3 animationDisplace;

    //Preencher aqui pelo web
    public string interceptAnimName = "interceptAnimName";
    /// <summary>
    /// These defaults repeat the field names until real clip names are filled in.
    /// </summary>
    public string ballAnimName = "ballAnimName";
    public string fallAnimName = "fallAnimName";
    public string injuriesAnimName = "injuriesAnimName";

    public TackleQTEParam()
    {
        
    }

    /// <summary>
    /// Build with CreateInstance, since ScriptableObject types are not made with new.
    /// </summary>
    public static TackleQTEParam Create()
    {
        return ScriptableObject.CreateInstance<TackleQTEParam>();
    }

}
