/*
 * Defines an observer contract: handlers of the ParseEventHandler shape are registered or removed,
 * and NotifyObservers passes event args that carry a message and one of four event kinds.
 */
namespace Tplus.Reader
{
    public enum ObserverEvent
    {
        Unknown,
        PleaseInsert,
        RemoveDetected,
        DataReady
    }

    public class ParseEventArgs
    {
        public string Message { get; set; }
        public ObserverEvent ObserverEvent { get; set; }
    }

    public delegate void ParseEventHandler(object sender, ParseEventArgs evntArgs);

    public interface IObservable
    {
        void Register(ParseEventHandler handler);
        void UnRegister(ParseEventHandler handler);
        void NotifyObservers(ParseEventArgs evntArgs);
    }
}
