/*
 * Holds the current session id in a single process-wide instance and notifies subscribers, such as
 * the service facades, each time the id is set.
 */
using System;

namespace FleetboardSoap.ServiceFacade
{
    public class SessionManager
    {
        private static readonly SessionManager INSTANCE = new SessionManager();

        public static SessionManager Instance
        {
            get { return INSTANCE; }
        }

        private string _sessionId;
        public string SessionId
        {
            get { return _sessionId; }
        }

        public event EventHandler<SessionIdEventArgs> OnSessionIdChanged;

        private SessionManager()
        {
        }

        /// <summary>
        /// Calls rebuild with the owner and each new session id. The owner, a service facade, is
        /// held only weakly, so a facade that is no longer used can be collected and stops
        /// rebuilding its client.
        /// </summary>
        public void Subscribe<T>(T owner, Action<T, string> rebuild) where T : class
        {
            var weakOwner = new WeakReference(owner);
            OnSessionIdChanged += (sender, args) =>
            {
                var target = weakOwner.Target as T;
                if (target != null)
                {
                    rebuild(target, args.SessionId);
                }
            };
        }

        public void UpdateSessionId(string sessionId)
        {
            // The id is stored before the event is raised, so handlers that read SessionId see the
            // new value. The event fires even when the id is unchanged.
            _sessionId = sessionId;
            // Copying the handler first stops a subscriber removed on another thread from causing
            // a null call between the check and the invoke. Handlers run synchronously, so the
            // clients are rebuilt before this method returns.
            var handler = OnSessionIdChanged;
            if (handler != null) handler(this, new SessionIdEventArgs(sessionId));
        }
    }
}
