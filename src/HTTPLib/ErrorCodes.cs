/*
 * Network error categories; Unknown is 0, distinct from None at 1, so a zero value does not mean
 * no error.
 */
namespace HTTPLib
{
    /// <summary>
    /// _labels: Generic_Error_Labels
    /// </summary>
    public enum ErrorCodes
    {
        Unknown = 0,
        None = 1,
        Generic = 2,
        NoNetwork = 3,
        NoDNS = 4,
        InvalidCertificate = 5
    };
}
