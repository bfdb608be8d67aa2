using System;
using System.Net;
using System.Net.Http;
using DradeVik.Tplus.Logger;
using TachoPlus.Telematics.Settings;

namespace TachoPlus.Telematics
{
    /// <summary>
    /// Proxy for the telematic services: the proxy given in a provider's settings (ProxyHost,
    /// ProxyPort, ProxyUserName, ProxyPassword), else the system proxy when it does not bypass the
    /// service url, else none.
    /// </summary>
    public static class ProxyUtils
    {
        /// <summary>
        /// Returns the proxy for url, or null when the service is reached directly; proxyUsed
        /// names the proxy (host:port), empty when none.
        /// </summary>
        public static IWebProxy GetWebProxy(SettingsBase settings, string url, out string proxyUsed)
        {
            proxyUsed = string.Empty;
            if (settings != null && !string.IsNullOrEmpty(settings.ProxyHost))
            {
                var proxy = settings.ProxyPort > 0 ? new WebProxy(settings.ProxyHost, settings.ProxyPort) : new WebProxy(settings.ProxyHost);
                if (!string.IsNullOrEmpty(settings.ProxyUserName))
                {
                    proxy.Credentials = new NetworkCredential(settings.ProxyUserName, settings.ProxyPassword);
                }
                proxyUsed = proxy.Address.Host + ":" + proxy.Address.Port;
                return proxy;
            }

            Uri address;
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out address))
            {
                return null;
            }
            IWebProxy systemProxy = WebRequest.GetSystemWebProxy();
            if (systemProxy == null || systemProxy.IsBypassed(address))
            {
                return null;
            }
            Uri proxyAddress = systemProxy.GetProxy(address);
            if (proxyAddress == null || Equals(proxyAddress, address))
            {
                return null;
            }
            systemProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            proxyUsed = proxyAddress.Host + ":" + proxyAddress.Port;
            return systemProxy;
        }

        /// <summary>
        /// Makes the proxy for url the default proxy of all web requests (for clients that take no
        /// proxy of their own, such as WCF clients).
        /// </summary>
        public static void SetDefaultProxy(SettingsBase settings, string url, Log log)
        {
            var proxy = GetWebProxy(settings, url, out string proxyUsed);
            if (proxy != null)
            {
                WebRequest.DefaultWebProxy = proxy;
                log?.Debug("Proxy is used: " + proxyUsed);
            }
        }

        /// <summary>
        /// HttpClient handler going through the proxy for url, or directly when there is none.
        /// </summary>
        public static HttpClientHandler GetHttpClientHandler(SettingsBase settings, string url, Log log)
        {
            var handler = new HttpClientHandler();
            var proxy = GetWebProxy(settings, url, out string proxyUsed);
            if (proxy != null)
            {
                handler.Proxy = proxy;
                handler.UseProxy = true;
                log?.Debug("Proxy is used: " + proxyUsed);
            }
            return handler;
        }
    }
}
