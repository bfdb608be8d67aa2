/*
 * Probes whether the machine can reach the internet by combining the wininet connection-state
 * bitmask, a direct HTTP request and a request through the system proxy. Construction and Refresh
 * both run check_conn, which reads the state and then detects the proxy. Each step is skipped if
 * it ran on this instance within the last 5 or 10 seconds. The bitmask lives in a static field
 * shared by every instance, while the timestamps and results belong to each instance. IsConnected
 * ends true if either the direct request or the proxied request succeeded.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;

namespace DradeVik.Internet
{

    public class InternetConnection
    {
        /// <summary>
        /// Static, so every instance reads and overwrites the same bitmask; the flag properties
        /// below each test one bit of it.
        /// </summary>
        private static ConnectionState flags = 0;
        [DllImport("wininet.dll", CharSet = CharSet.Auto)]
        private extern static bool InternetGetConnectedState(ref ConnectionState lpdwFlags, int dwReserved);
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetCheckConnection(string lpszUrl, int dwFlags, int dwReserved);

        public ConnectionState ConnectionState { get { return InternetConnection.flags; } set { InternetConnection.flags = value; } }
        private bool _isConnected = false;
        private bool _proxyAuthenticationNeeded = false;
        private System.Diagnostics.Stopwatch stop = new System.Diagnostics.Stopwatch();

        public bool IsConnected { get { return _isConnected; } }
        public bool IsProxyUsed { get; private set; }
        public bool IsConnectedUsingLAN { get { return (flags & ConnectionState.INTERNET_CONNECTION_LAN) != 0; } }
        public bool IsOffline { get { return (flags & ConnectionState.INTERNET_CONNECTION_OFFLINE) != 0; } }
        public bool IsConfigured { get { return (flags & ConnectionState.INTERNET_CONNECTION_CONFIGURED) != 0; } }
        public bool IsConnectedUsingModem { get { return (flags & ConnectionState.INTERNET_CONNECTION_MODEM) != 0; } }
        public bool IsRasEnabled { get { return (flags & ConnectionState.INTERNET_RAS_INSTALLED) != 0; } }
        public bool ProxyAuthenticationNeeded { get { return _proxyAuthenticationNeeded; } private set { _proxyAuthenticationNeeded = value; } }

        public IWebProxy Proxy { get; private set; }
        public Uri ProxyURI { get; private set; }
        public string ProxyAddress { get; private set; }
        public int ProxyPort { get; private set; }


        #region constructor

        public InternetConnection()
        {
            check_conn();
        }
        public void Refresh()
        {
            check_conn();
        }
        public static InternetConnection Get()
        {
            return new InternetConnection();
        }
        #endregion


        #region methods
        private void check_conn()
        {
            GetInternetConnectionState();
            proxy_detection();
            stop.Stop();
        }
        //the internet connection state are found by  InternetGetConnectedState and make a lis
        private void GetInternetConnectionState()
        {
            // A new instance starts with MinValue, so its first check always runs; a Refresh
            // within 5 seconds of the last check keeps the previous results.
            if (LastConnectionCheck == DateTime.MinValue || DateTime.Now.Subtract(LastConnectionCheck).TotalSeconds > 5)
            {
                // Cleared first so bits and a result from an earlier check don't survive; the
                // wininet call's return value is ignored and only the bits it writes are used.
                flags = 0;
                _isConnected = false;
                stop.Restart();
                InternetGetConnectedState(ref flags, 0);

                #region connection test2
                Uri address = new Uri("http://www.example.com");
                try
                {
                    System.Net.WebRequest webrequest = System.Net.WebRequest.Create(address);
                    webrequest.Timeout = 5 * 1000;
                    // A null proxy forces a direct connection, so this probe tests reachability
                    // apart from the proxy path checked later.
                    webrequest.Proxy = null;
                    // GetResponse throws WebException on timeout, an unreachable host or an error
                    // status, which skips setting _isConnected; other exception types propagate to
                    // the caller.
                    webrequest.GetResponse().Close();
                    _isConnected = true;
                }
                catch (WebException ex)
                {
                    // The probe failed, so _isConnected stays false.
                }
                #endregion


                // Stamped only after the probe, so the 5-second interval counts from the end of a
                // request that may itself take up to 5 seconds.
                LastConnectionCheck = DateTime.Now;
            }

        }
        //the internet connection proxy states are found and set to Proxy variable
        private void proxy_detection()
        {

            if (LastProxyCheck == DateTime.MinValue || DateTime.Now.Subtract(LastProxyCheck).TotalSeconds > 10)
            {

                stop.Restart();
                Uri address = new Uri("http://www.example.com");
                IWebProxy proxy = WebRequest.GetSystemWebProxy();
                // Set before the early returns below, so a no-proxy result is also held for 10
                // seconds.
                LastProxyCheck = DateTime.Now;
                if (proxy != null)
                {
                    Console.WriteLine("Proxy: {0}", proxy.GetProxy(address));
                    // The system proxy returns the destination itself when the request would
                    // bypass it, so an unequal result means a proxy is in the path.
                    if (!Object.Equals(proxy.GetProxy(address), address))
                    {
                        IsProxyUsed = true;
                    }
                    else
                    {
                        IsProxyUsed = false;
                        return;
                    }
                }
                else
                {
                    IsProxyUsed = false;
                    return;
                }

                proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                ProxyURI = proxy.GetProxy(address);
                ProxyPort = proxy.GetProxy(address).Port;
                ProxyAddress = proxy.GetProxy(address).Host;
                ProxyAuthenticationNeeded = false;
                // A test request through the detected proxy with the default credentials decides
                // whether the proxy path works.
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(address);
                httpWebRequest.Timeout = 5 * 1000;
                httpWebRequest.Proxy = proxy;
                httpWebRequest.Credentials = CredentialCache.DefaultNetworkCredentials;

                HttpWebResponse response = null;
                try
                {
                    response = (HttpWebResponse)httpWebRequest.GetResponse();
                }
                catch (WebException wex)

                {
                    // A 407 reply means the proxy is reachable but wants credentials beyond the
                    // default ones; Proxy is still recorded so callers can use it.
                    if (wex.Response != null && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        ProxyAuthenticationNeeded = true;
                        Proxy = proxy;
                    }
                    if (wex.Response != null)
                        wex.Response.Close();
                }
                // Only an OK reply through the proxy marks the machine connected here, and it does
                // so even if the direct probe failed earlier.
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine("Proxy Connection: " + response.StatusCode.ToString());
                    _isConnected = true;
                    Proxy = proxy;
                }
                if (response != null)
                    response.Close();
            }

        }

        #endregion
        #region Properties

        /// <summary>
        /// Held per instance and starting at MinValue, so these intervals apply only across Refresh
        /// calls on the same object.
        /// </summary>
        private DateTime LastProxyCheck { get; set; }
        private DateTime LastConnectionCheck { get; set; }


        #endregion
    }
}
