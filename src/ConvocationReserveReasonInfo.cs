/*
 * Serializable record pairing a player reserve reason with a text field.
 */
using FootballManagement;
[System.Serializable]
public class ConvocationReserveReasonInfo
{
    public PlayerReserveReason reserveConvocatinVerdict;
    public string iInfo;
}
