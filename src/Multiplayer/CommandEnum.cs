/*
 * Command options are bit values 1 and 2 that can be combined with bitwise OR; converter and
 * command errors use zero for NoError.
 */
namespace Multiplayer
{
    public enum CommandOpt
    {
        BaseCallbackDisabled = 0x001,
        MultiplayerCmdAutoDispose = 0x002
    }

    public enum ConverterError
    {
        NoError = 0,
        CannotConvert
    }

    public enum MultiplayerCommandError
    {
        NoError = 0,
        TransportError,
        ProtocolError,
        MalformedResponse,
        EncodingError,
        DecodingError
    }
}
