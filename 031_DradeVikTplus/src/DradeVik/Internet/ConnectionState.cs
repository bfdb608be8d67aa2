/*
 * Bit flags that combine by OR, so one value can report several states at once: LAN with PROXY
 * gives 0x06.
 */
using System;

namespace DradeVik.Internet
{
    /// <summary> The flags wininet's InternetGetConnectedState returns.</summary>
    [Flags]
    public enum ConnectionState
    {
        INTERNET_CONNECTION_MODEM = 0x01,
        INTERNET_CONNECTION_LAN = 0x02,
        INTERNET_CONNECTION_PROXY = 0x04,
        INTERNET_RAS_INSTALLED = 0x10,
        INTERNET_CONNECTION_OFFLINE = 0x20,
        INTERNET_CONNECTION_CONFIGURED = 0x40,
    }
}
