using System;

namespace DradeVik.Patterns
{
    public delegate void StateChangedHandler(Observable observer);

    public class Observable
    {
        private StateChangedHandler eHandler;

        public void Register(IStateObserver anObserver, Delegate handler)
        {
            // The cast throws InvalidCastException unless handler is a StateChangedHandler;
            // anObserver is not used.
            eHandler += (StateChangedHandler)handler;
        }

        public void NotifyObservers()
        {
            // The null check guards the call; a non-null multicast delegate always has at least
            // one target.
            if (eHandler != null && eHandler.GetInvocationList().Length>0) eHandler(this);
        }
    }
    /// <summary>
    /// Describes methods to be implemented by objects that can notify observers of state change
    /// </summary>
    public interface IStateObserver
    {
        event StateChangedHandler ObservableChanged;
    }

    public interface IProgressable
    {
        double Progress { get;}
        string TaskMessage { get; }
        int TaskSize { get; }
    }
}
