/*
 * Drives FTP downloads and uploads through WinINet by platform invoke, keeping the session handle
 * and the server connection handle in fields that all methods share. Connect first reads the
 * machine's connection state. It then tries a direct session and, only if that state reports a
 * proxy, three proxy-based session types in turn; every failed attempt closes its handles before
 * the next one overwrites them. DoDownload and DoUpload connect when no connection handle exists
 * yet and transfer only when no proxy is reported. Callers end the session with CloseConnection,
 * and the property setters filter the values they accept.
 */
using System;

namespace Tplus.FTP
{
    /// <summary>
    /// Client class of WinINet.dll, which helps you to control FTP Operations
    /// with Proxy support, i.e. in intranetcomps.
    /// </summary>
    public class Client
    {
        #region INTERNET_OPEN_TYPE_...


        /// <summary>
        /// Access types passed to InternetOpen: direct, the system's preconfigured settings, the
        /// same settings without automatic proxy discovery, and an explicitly named proxy.
        /// </summary>
        private const int INTERNET_OPEN_TYPE_DIRECT = 1;
        private const int INTERNET_OPEN_TYPE_PRECONFIG = 0;
        private const int INTERNET_OPEN_TYPE_PRECONFIG_WITH_NO_AUTOPROXY = 4;
        private const int INTERNET_OPEN_TYPE_PROXY = 3;
        #endregion
        /// <summary>
        /// Service value passed to InternetConnect so that it opens an FTP connection.
        /// </summary>
        private const int INTERNET_SERVICE_FTP = 1;
        private const int FTP_TRANSFER_TYPE_UNKNOWN = 0;
        /// <summary>
        /// Binary transfer flag, passed by DoUpload to FtpPutFile.
        /// </summary>
        private const int INTERNET_FLAG_TRANSFER_BINARY = 2;

        #region INTERNET_CONNECTION_...
        /// <summary>
        /// Bit flags returned by InternetGetConnectedState and decoded in getConnectionInfos.
        /// </summary>
        private const int INTERNET_CONNECTION_MODEM = 1;
        private const int INTERNET_CONNECTION_LAN = 2;
        private const int INTERNET_CONNECTION_PROXY = 4;
        private const int INTERNET_CONNECTION_CONFIGURED = 64; 
        #endregion


        /// <summary>
        /// Session handle from InternetOpen; it is the parent of _hFTP.
        /// </summary>
        private int _hConnection;
        /// <summary>
        /// Connection handle from InternetConnect; 0 means no connection, and the transfer methods
        /// test for it to decide whether to call Connect.
        /// </summary>
        private int _hFTP;
        private int _port;
        private string _host;
        private string _user;
        private string _password;
        /// <summary>
        /// Cached results of the most recent getConnectionInfos call.
        /// </summary>
        private bool _isConfigured;
        private bool _useLAN;
        private bool _useModem;
        private bool _useProxy;
        private bool _isConnected;

        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern int InternetCloseHandle(int hInet);

        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern int InternetConnect(int hInternetSession, string sServerName, int nServerPort, string sUserName, string sPassword, int lService, int lFlags, int lContext);

        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern int InternetOpen(string sAgent, int lAccessType, string sProxyName, string sProxyBypass, int lFlags);

        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern bool FtpGetFile(int hConnect, string lpszRemoteFile, string lpszNewFile, int fFailIfExists, int dwFlagsAndAttributes, int dwFlags, int dwContext);

        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern bool FtpPutFile(int hConnect, string lpszLocalFile, string lpszNewRemoteFile, int dwFlags, int dwContext);

        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetGetConnectedState(ref int lpdwFlags, int dwReserver);

        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(int hConnect, int dwOption, object lpBuffer, int dwBufferLength);

        /// <summary>
        /// Initialize Param
        /// </summary>
        public Client()
        {
            // Defaults log in anonymously on the standard FTP port 21 with no host set, so Host
            // must be assigned before Connect.
            _port = 21;
            _host = "";
            _user = "anonymous";
            _password = "";
        }

        /// <summary>
        /// Construct Client Object
        /// </summary>
        /// <param name="User">name of user</param>
        /// <param name="Password">password of user</param>
        /// <param name="Host">hostname of ftp-server</param>
        /// <param name="Port">port of ftp-server</param>
        public Client(string User, string Password, string Host, int Port)
        {
            // Values are stored as given; the null and empty filtering of the property setters
            // does not apply here.
            _port = Port;
            _host = Host;
            _user = User;
            _password = Password;
        }

        private void getConnectionInfos()
        {
            int iReturn = 0;
            int miConfigured, miLan, miModem, miProxy;

            // The flags are decoded the same way whether or not the call succeeds, and only
            // _isConnected records its result; e.g. a state of 66 (64 | 2) gives configured and
            // LAN true, modem and proxy false.
            if (InternetGetConnectedState(ref iReturn, 0))
            {
                miConfigured = iReturn & (INTERNET_CONNECTION_CONFIGURED);
                miLan = iReturn & (INTERNET_CONNECTION_LAN);
                miModem = iReturn & (INTERNET_CONNECTION_MODEM);
                miProxy = iReturn & (INTERNET_CONNECTION_PROXY);

                if (miConfigured > 0) { _isConfigured = true; } else { _isConfigured = false; }
                if (miLan > 0) { _useLAN = true; } else { _useLAN = false; }
                if (miModem > 0) { _useModem = true; } else { _useModem = false; }
                if (miProxy > 0) { _useProxy = true; } else { _useProxy = false; }

                _isConnected = true;

            }
            else
            {
                miConfigured = iReturn & (INTERNET_CONNECTION_CONFIGURED);
                miLan = iReturn & (INTERNET_CONNECTION_LAN);
                miModem = iReturn & (INTERNET_CONNECTION_MODEM);
                miProxy = iReturn & (INTERNET_CONNECTION_PROXY);

                if (miConfigured > 0) { _isConfigured = true; } else { _isConfigured = false; }
                if (miLan > 0) { _useLAN = true; } else { _useLAN = false; }
                if (miModem > 0) { _useModem = true; } else { _useModem = false; }
                if (miProxy > 0) { _useProxy = true; } else { _useProxy = false; }

                _isConnected = false;
            }
        }

        /// <summary>
        /// Try/Catch of Open and Connect Session
        /// see ConnectDirect, ConnectPreConfigProxy, ConnectPreNoAutoProxy, ConnectManualProxy
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // Must run first, because it sets _useProxy, which decides whether the proxy attempts
            // after a failed direct attempt are made at all.
            getConnectionInfos();
            if (_hConnection != 0) { CloseConnection(); }
            // connect directly
            if ((ConnectDirect()) == true)
            {
                return true;
            }
            // try to use proxy configs
            else if (_useProxy == true)
            {
                // initialize connection via proxy
                if ((ConnectPreConfigProxy()) == true)
                {
                    // Proxy variants are tried in a fixed order: system settings, system settings
                    // without auto-discovery, then an explicitly named proxy; the first success
                    // wins.
                    return true;
                }
                else if ((ConnectPreNoAutoProxy()) == true)
                {
                    return true;
                }
                else if ((ConnectManualProxy()) == true)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        // ---> Proxy <---
        #region Proxy

        /// <summary>
        /// Connect to Server, DirectWay
        /// </summary>
        /// <returns></returns>
        private bool ConnectDirect()
        {
            // INTERNET_OPEN_TYPE_DIRECT makes this session bypass any configured proxy.
            _hConnection = InternetOpen("Microsoft Internet Explorer", INTERNET_OPEN_TYPE_DIRECT, null, null, 0);
            // InternetConnect returns 0 on failure, and that is the only failure signal checked
            // here and in the proxy attempts.
            _hFTP = InternetConnect(_hConnection, _host, _port, _user, _password, INTERNET_SERVICE_FTP, 0, 0);
            if (_hFTP == 0)
            {
                // close already established session
                CloseConnection();
                // CloseConnection has already released both handles, so the next attempt in
                // Connect starts from a fresh session.
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Connect to Server, Proxy.PreConfig Way
        /// </summary>
        /// <returns></returns>
        private bool ConnectPreConfigProxy()
        {
            // Uses the proxy settings stored in the system configuration.
            _hConnection = InternetOpen("Microsoft Internet Explorer", INTERNET_OPEN_TYPE_PRECONFIG, null, null, 0);
            _hFTP = InternetConnect(_hConnection, _host, _port, _user, _password, INTERNET_SERVICE_FTP, 0, 0);

            if (_hFTP == 0)
            {
                // close already established session
                CloseConnection();
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Connect to Server, Proxy.PreConfigNoAutoProxy
        /// </summary>
        /// <returns></returns>
        private bool ConnectPreNoAutoProxy()
        {
            // Same as the preconfigured attempt, but without automatic proxy discovery.
            _hConnection = InternetOpen("Microsoft Internet Explorer", INTERNET_OPEN_TYPE_PRECONFIG_WITH_NO_AUTOPROXY, null, null, 0);
            _hFTP = InternetConnect(_hConnection, _host, _port, _user, _password, INTERNET_SERVICE_FTP, 0, 0);
            if (_hFTP == 0)
            {
                // close already established session
                CloseConnection();
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Connect to Server, Proxy.Manual Way
        /// </summary>
        /// <returns></returns>
        private bool ConnectManualProxy()
        {
            // Unlike the other attempts, the proxy name and the bypass list are given directly in
            // this call.
            _hConnection = InternetOpen("Microsoft Internet Explorer", INTERNET_OPEN_TYPE_PROXY, "proxyname", "proxybypass", 0);
            _hFTP = InternetConnect(_hConnection, _host, _port, _user, _password, INTERNET_SERVICE_FTP, 0, 0);
            if (_hFTP == 0)
            {
                // close already established session
                CloseConnection();
                return false;
            }
            else
                return true;
        }

        private bool ConnectManualProxyWithAuth()
        {
            return false;
        }





        #endregion

        // ---> Up-/Download functions <---

        public bool DoDownload(string remotePath, string localPath)
        {
            // Returns false without any network call when the cached state reports a proxy.
            bool status = false;
            // doenload., only direct way
            if (!_useProxy)
            {
                // A missing connection handle triggers Connect, which also refreshes _useProxy.
                if (_hFTP == 0) { status = Connect(); }
                // The reported status is that of FtpGetFile; fFailIfExists 0 lets it overwrite an
                // existing local file, and flags 0 equal FTP_TRANSFER_TYPE_UNKNOWN.
                status = FtpGetFile(_hFTP, remotePath, localPath, 0, 0, 0, 0);
            }
            return status;
        }

        public bool DoUpload(string localPath, string remotePath)
        {
            // Unlike DoDownload, the proxy check here reads the useProxy property, which queries
            // the connection state again before deciding.
            bool status = false;
            // Upload., only direct way
            if (!useProxy)
            {
                if (_hFTP == 0) { status = Connect(); }
                // Sends the local file in binary mode; the reported status is that of FtpPutFile.
                status = FtpPutFile(_hFTP, localPath, remotePath, INTERNET_FLAG_TRANSFER_BINARY, 0);
            }
            return status;
        }

        public void CloseConnection()
        {
            // The connection handle is closed before its parent session handle, and both fields
            // are reset to 0 afterwards.
            InternetCloseHandle(_hFTP);
            InternetCloseHandle(_hConnection);
            _hFTP = 0;
            _hConnection = 0;
        }


        #region Attributes

        public string User
        {
            set
            {
                // Null and empty values are ignored and the previous value is kept; the same
                // filter guards Password and Host.
                if ((!("".Equals(value))) && (value != null))
                { _user = value; }
            }
            get { return _user; }
        }

        public string Password
        {
            set
            {
                if ((!("".Equals(value))) && (value != null))
                { _password = value; }
            }
            get { return _password; }
        }

        public string Host
        {
            set
            {
                if ((!("".Equals(value))) && (value != null))
                { _host = value; }
            }
            get { return _host; }
        }

        public int Port
        {
            set
            {
                // Only values from 1 to 65535 are stored; any other value leaves the
                // previous port unchanged.
                if ((value < 65536) && (value > 0)) { _port = value; }
            }
            get { return _port; }
        }

        public bool isConnected
        {
            get
            {
                // Each read queries WinINet again and also refreshes the other cached flags,
                // including _useProxy, which DoDownload reads.
                getConnectionInfos();
                return _isConnected;
            }
        }

        public bool isConfigured
        {
            get
            {
                getConnectionInfos();
                return _isConfigured;
            }
        }

        public bool useProxy
        {
            get
            {
                getConnectionInfos();
                return _useProxy;
            }
        }
        #endregion
    }
}
