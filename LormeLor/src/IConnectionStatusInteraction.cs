/*
 * Declares four parameterless void methods for connection status events: cancel, connected,
 * disconnected and exit.
 */
namespace LormeLor
{
    public interface IConnectionStatusInteraction
    {
        void CxnStatusCancel();
        void CxnStatusConnected();
        void CxnStatusDisconnected();
        void CxnStatusExit();
    }
}
