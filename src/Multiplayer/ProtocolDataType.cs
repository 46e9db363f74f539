/*
 * Protocol data kinds; Generic is the zero default.
 */
namespace Multiplayer
{
    public enum ProtocolDataType
    {
        Generic = 0,
        Http,
        HttpJSON,
		Fb
    }
}
