/*
 * Request source: Local at zero, or Bundle.
 */
namespace RL
{
    public enum ReqType
    {
        Local,
		Bundle
    }

}
