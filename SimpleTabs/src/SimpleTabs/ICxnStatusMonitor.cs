using System;

namespace SimpleTabs
{
    /// <summary>
    /// The session states DorraNoNews moves through. RetryFailed is only reported, never held.
    /// </summary>
    public enum CxnStates
    {
        Stopped, LoggingIn, Authenticated, ProfilesRetrieving, ProfilesCleaning, Connected, Disconnected, RetryFailed
    }

    public interface ICxnStatusMonitor
    {
        event EventHandler<CxnStatusEventArgs> CxnStatusChanged;
    }
}
