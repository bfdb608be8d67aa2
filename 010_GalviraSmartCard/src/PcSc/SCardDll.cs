using System;
using System.Runtime.InteropServices;

namespace Galvira.SmartCard.PcSc
{
    /// <summary>
    /// The PC/SC resource manager API of winscard.dll (Windows signatures: DWORD is 32 bits,
    /// SCARDCONTEXT and SCARDHANDLE are pointer-sized).
    /// </summary>
    internal static class SCardDll
    {
        private const string DLL = "winscard.dll";

        internal const int SCARD_S_SUCCESS = 0;
        internal const int SCARD_E_CANCELLED = unchecked((int)0x80100002);
        internal const int SCARD_E_TIMEOUT = unchecked((int)0x8010000A);
        internal const int SCARD_E_SHARING_VIOLATION = unchecked((int)0x8010000B);
        internal const int SCARD_E_NO_SMARTCARD = unchecked((int)0x8010000C);
        internal const int SCARD_E_PROTO_MISMATCH = unchecked((int)0x8010000F);
        internal const int SCARD_E_READER_UNAVAILABLE = unchecked((int)0x80100017);
        internal const int SCARD_E_NO_SERVICE = unchecked((int)0x8010001D);
        internal const int SCARD_E_SERVICE_STOPPED = unchecked((int)0x8010001E);
        internal const int SCARD_E_NO_READERS_AVAILABLE = unchecked((int)0x8010002E);
        internal const int SCARD_W_UNSUPPORTED_CARD = unchecked((int)0x80100065);
        internal const int SCARD_W_UNRESPONSIVE_CARD = unchecked((int)0x80100066);
        internal const int SCARD_W_UNPOWERED_CARD = unchecked((int)0x80100067);
        internal const int SCARD_W_RESET_CARD = unchecked((int)0x80100068);
        internal const int SCARD_W_REMOVED_CARD = unchecked((int)0x80100069);

        internal const int SCARD_SCOPE_USER = 0;
        internal const int SCARD_SHARE_SHARED = 2;
        internal const int SCARD_LEAVE_CARD = 0;
        internal const int SCARD_RESET_CARD = 1;

        internal const int SCARD_STATE_UNAWARE = 0x0000;
        internal const int SCARD_STATE_CHANGED = 0x0002;
        internal const int SCARD_STATE_EMPTY = 0x0010;
        internal const int SCARD_STATE_PRESENT = 0x0020;
        internal const int SCARD_STATE_MUTE = 0x0200;

        internal const int INFINITE = -1;

        /// <summary>
        /// SCARD_CTL_CODE(3400): CM_IOCTL_GET_FEATURE_REQUEST of PC/SC part 10.
        /// </summary>
        internal static int SCARD_CTL_CODE(int nCode)
        {
            return (0x31 << 16) | (nCode << 2);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SCARD_READERSTATE
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string szReader;
            public IntPtr pvUserData;
            public int dwCurrentState;
            public int dwEventState;
            public int cbAtr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            public byte[] rgbAtr;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct SCARD_IO_REQUEST
        {
            public int dwProtocol;
            public int cbPciLength;
        }

        [DllImport(DLL)]
        internal static extern int SCardEstablishContext(int dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext);

        [DllImport(DLL)]
        internal static extern int SCardReleaseContext(IntPtr hContext);

        [DllImport(DLL)]
        internal static extern int SCardCancel(IntPtr hContext);

        [DllImport(DLL, EntryPoint = "SCardListReadersW", CharSet = CharSet.Unicode)]
        internal static extern int SCardListReaders(IntPtr hContext, string mszGroups, [Out] char[] mszReaders, ref int pcchReaders);

        [DllImport(DLL, EntryPoint = "SCardGetStatusChangeW", CharSet = CharSet.Unicode)]
        internal static extern int SCardGetStatusChange(IntPtr hContext, int dwTimeout, [In, Out] SCARD_READERSTATE[] rgReaderStates, int cReaders);

        [DllImport(DLL, EntryPoint = "SCardConnectW", CharSet = CharSet.Unicode)]
        internal static extern int SCardConnect(IntPtr hContext, string szReader, int dwShareMode, int dwPreferredProtocols, out IntPtr phCard, out int pdwActiveProtocol);

        [DllImport(DLL)]
        internal static extern int SCardReconnect(IntPtr hCard, int dwShareMode, int dwPreferredProtocols, int dwInitialization, out int pdwActiveProtocol);

        [DllImport(DLL)]
        internal static extern int SCardDisconnect(IntPtr hCard, int dwDisposition);

        [DllImport(DLL, EntryPoint = "SCardStatusW", CharSet = CharSet.Unicode)]
        internal static extern int SCardStatus(IntPtr hCard, [Out] char[] szReaderName, ref int pcchReaderLen, out int pdwState, out int pdwProtocol, byte[] pbAtr, ref int pcbAtrLen);

        [DllImport(DLL)]
        internal static extern int SCardTransmit(IntPtr hCard, ref SCARD_IO_REQUEST pioSendPci, byte[] pbSendBuffer, int cbSendLength, IntPtr pioRecvPci, byte[] pbRecvBuffer, ref int pcbRecvLength);

        [DllImport(DLL)]
        internal static extern int SCardControl(IntPtr hCard, int dwControlCode, byte[] lpInBuffer, int nInBufferSize, byte[] lpOutBuffer, int nOutBufferSize, out int lpBytesReturned);
    }

    /// <summary>
    /// Protocols as PC/SC numbers them (SCARD_PROTOCOL_*).
    /// </summary>
    [Flags]
    public enum SCardProtocolIdentifiers
    {
        Undefined = 0,
        T0 = 1,
        T1 = 2,
        Raw = 0x10000,
    }

    /// <summary>
    /// PIN block attributes of a secure PIN entry (see SCardPinBlock.GetPinFormatString).
    /// </summary>
    [Flags]
    public enum SCardPinAttributes
    {
        None = 0,
        BCD = 1,
        Ascii = 2,
        Numeric = 4,
        RightJustified = 8,
    }
}
