/*
 * Process-wide holder of the current session id, a singleton behind a private constructor.
 * UpdateSessionId stores the id and then notifies subscribers on the caller's thread. The basic
 * facade subscribes so that it can rebuild its proxy.
 */
using System;
using System.Threading;

namespace FleetboardSoap
{
#if FLEETBOARD_ROOT_SESSIONMANAGER // older copy of ServiceFacade.SessionManager, which the facades use; built once (see part.props)
    /// <summary>
    /// Stores the SessionId.
    /// </summary>
    public class SessionManager
    {
        public static SessionManager Instance => INSTANCE;

        private static readonly SessionManager INSTANCE = new SessionManager();

        private string _sessionId;

        public string SessionId => _sessionId;

        public event EventHandler<SessionIdEventArgs> OnSessionIdChanged;

        private SessionManager()
        {

        }

        public void UpdateSessionId(string sessionId)
        {
            // A full fence comes before the write. The handlers then run synchronously, so they
            // finish before UpdateSessionId returns.
            Thread.MemoryBarrier();
            _sessionId = sessionId;
            OnSessionIdChanged?.Invoke(this, new SessionIdEventArgs(sessionId));
        }
    }
#endif

    public class SessionIdEventArgs : EventArgs
    {
        public string SessionId { get; set; }

        public SessionIdEventArgs(string sessionid)
        {
            this.SessionId = sessionid;
        }
    }
}
