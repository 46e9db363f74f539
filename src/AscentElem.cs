using UnityEngine;

/// <summary>
/// Classe che definisce un elemento di ascesa
/// </summary>
[System.Serializable]
public class AscentElem 
{
    /// <summary>
    /// Flag che indica se è stato raggiunta il punteggio per poter acceedere a questo traguardo
    /// </summary>
    bool reached;
    /// <summary>
    /// Identificativo univoco legato a questo valore
    /// </summary>
    [SerializeField]
    private int id;
    /// <summary>
    /// Nome dell'icona che sarà presentata sul menu
    /// </summary>
    [SerializeField]
    private string iconName;
    /// <summary>
    /// Chiave da associare alla label a scopo di decodifica. Per evitare di codificare in modo fisso questo parametro in fase di creazione
    /// </summary>
    [SerializeField]
    private string labelKey;
    /// <summary>
    ///L'effettivo punteggio corrispondente ad un MAP
    /// </summary>
    [SerializeField]
    private float valueForUnlock;
    
    #region Acceessor

    /// <summary>
    /// Runtime state only: the field is not serialized, so it is recomputed on every update and
    /// never saved with the asset.
    /// </summary>
    public bool Reached
    {
        get { return reached; }
        set { reached = value; }
    }

    public int ID
    {
        get { return id; }
    }

    /// <summary>
    /// Threshold compared with the ratio of earned to total achievement points, so values run from
    /// 0 to 1.
    /// </summary>
    public float ValueForUnlock
    {
        get { return valueForUnlock; }
    }

    public string IconName
    {
        get { return iconName; }
    }

    public string LabelKey
    {
        get { return labelKey; }
    }
    #endregion
}
