/*
 * Serializable record pairing a player unconvocability reason with a text field.
 */
using FootballManagement;
[System.Serializable]
public class ConvocationUnconvocabilityReasonInfo
{
    public PlayerUnconvocabilityReason unConvocationVerdict;
    public string iInfo;
}
