/*
 * Builds WCF channel proxies for any service contract over HTTPS transport security. Cookies are
 * off, replies are capped at 10 MB, and the shared message inspector is attached to every
 * endpoint. The session-aware overload puts the session id into the address as a ";jsessionid="
 * segment instead of a cookie, and then builds the proxy the same way. Every call also resets the
 * process-wide TLS setting.
 */
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace FleetboardSoap
{
    public static class ClientFactory
    {
        /// <summary>
        /// creates a proxy for the service on the url
        /// </summary>
        /// <typeparam name="T">any service</typeparam>
        /// <param name="url">any webservice url to fleetboard</param>
        /// <returns></returns>
        public static T CreateClient<T>(string url)
        {
            var myBinding = new BasicHttpsBinding(BasicHttpsSecurityMode.Transport);
            myBinding.AllowCookies = false;
            // 10 * 1024 * 1024 = 10,485,760 bytes; a larger reply fails instead of being read.
            myBinding.MaxReceivedMessageSize = 10 * 1024 * 1024;
            var bindingChannel = new ChannelFactory<T>(myBinding, new EndpointAddress(url));
            // Mono's WCF has no logged-on Windows user to offer and sends nothing without a user name in ClientCredentials;
            // there the transport goes without credentials (.NET Framework sends the Windows ones only when the server asks).
            if (System.Type.GetType("Mono.Runtime") == null)
            myBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;

            // ServicePointManager.SecurityProtocol is static, so this assignment affects every
            // HTTP connection in the process. It replaces the earlier protocol set rather than
            // adding to it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            bindingChannel.Endpoint.Behaviors.Add(new EndpointBehavior());

            return bindingChannel.CreateChannel();
        }

        /// <summary>
        /// Create client with a given session id
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public static T CreateClient<T>(string url, string sessionId)
        {
            return CreateClient<T>($"{url};jsessionid={sessionId}");
        }

        /// <summary>
        /// Add the logging inspector to enable logging
        /// </summary>
        private class EndpointBehavior : IEndpointBehavior
        {
            public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
            {
                // Only the client side needs a hook, so the other members are empty. The same
                // singleton inspector is registered on every proxy's client runtime.
                clientRuntime.MessageInspectors.Add(LoggingMessageInspector.Instance);
            }

            public void ApplyDispatchBehavior(
                ServiceEndpoint endpoint,
                System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
            {
            }

            public void Validate(ServiceEndpoint endpoint)
            {
            }
        }
    }
}
