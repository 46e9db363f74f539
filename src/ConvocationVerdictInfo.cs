/// <summary>
/// Serializable record pairing a player convocability verdict with a text field.
/// </summary>
[System.Serializable]
public class ConvocationVerdictInfo
{
    public FootballManagement.PlayerConvocability verdict;
    public string iInfo;
}
