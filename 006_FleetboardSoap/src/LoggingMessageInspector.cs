/*
 * One shared instance, reachable only through Instance because the constructor is private, is what
 * ClientFactory adds to every proxy. Both callbacks are no-ops.
 */
using System.ServiceModel;
using System.ServiceModel.Dispatcher;

namespace FleetboardSoap
{
    /// <summary>
    /// Client message inspector hooked into every client endpoint; it currently leaves the messages untouched.
    /// </summary>
    public class LoggingMessageInspector : IClientMessageInspector
    {
        private static readonly LoggingMessageInspector INSTANCE = new LoggingMessageInspector();

        public static LoggingMessageInspector Instance => INSTANCE;

        private LoggingMessageInspector()
        {
        }

        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
        {
            // The null returned here is the correlationState that AfterReceiveReply later
            // receives.
            return null;
        }
    }
}
