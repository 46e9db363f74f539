/*
 * Transport and protocol error kinds, with NoError at zero.
 */
namespace Multiplayer
{
    public  enum ProtocolTransportError
    {
        NoError = 0,
        TransportError,
        ProtocolError,
        MalformedResponse
    }
}
