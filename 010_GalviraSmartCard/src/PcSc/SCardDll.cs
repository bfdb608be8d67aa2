/*
 * Gives the rest of the library one set of PC/SC calls with Windows-shaped signatures (32-bit ints
 * for DWORD and LONG, UTF-16 strings) and routes each call to one of two P/Invoke declaration
 * sets, chosen once from the platform. On Windows each wrapper passes its arguments straight to
 * Win. On Unix it widens the ints to IntPtr, calls Lite and narrows the results back with _Long or
 * a cast. On that path it also converts reader names between UTF-8 bytes and chars, and copies
 * reader states into the wider pcsc-lite struct and back. Callers compare every return value
 * against the SCARD_* constants here without knowing which library ran, but control codes must
 * come from SCARD_CTL_CODE because the two libraries number them differently.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Galvira.SmartCard.PcSc
{
    /// <summary>
    /// The PC/SC resource manager API of winscard.dll (Windows: DWORD is 32 bits, SCARDCONTEXT and
    /// SCARDHANDLE are pointer-sized) or of pcsc-lite (below).
    /// </summary>
    internal static class SCardDll
    {
        /// <summary>
        /// Both Win and Lite import from this one name, so no code chooses a library file; the
        /// platform switch happens only in which declaration set a wrapper calls.
        /// </summary>
        private const string DLL = "winscard.dll";

        /// <summary>
        /// These are the return codes of the wrappers below. Values above int.MaxValue need
        /// unchecked so they equal the negative ints that Windows returns and that _Long makes from
        /// pcsc-lite results.
        /// </summary>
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

        /// <summary>
        /// Scope, share mode and disposition arguments; they are passed unchanged on Windows and
        /// widened to IntPtr for pcsc-lite.
        /// </summary>
        internal const int SCARD_SCOPE_USER = 0;
        internal const int SCARD_SHARE_SHARED = 2;
        internal const int SCARD_LEAVE_CARD = 0;
        internal const int SCARD_RESET_CARD = 1;

        /// <summary>
        /// These are bit flags, not single values: one state word can hold several at once, e.g.
        /// PRESENT | CHANGED = 0x0022.
        /// </summary>
        internal const int SCARD_STATE_UNAWARE = 0x0000;
        internal const int SCARD_STATE_CHANGED = 0x0002;
        internal const int SCARD_STATE_EMPTY = 0x0010;
        internal const int SCARD_STATE_PRESENT = 0x0020;
        internal const int SCARD_STATE_MUTE = 0x0200;

        /// <summary>
        /// As a timeout this is 0xFFFFFFFF once read as an unsigned DWORD; the pcsc-lite path of
        /// SCardGetStatusChange keeps it that way by going through uint.
        /// </summary>
        internal const int INFINITE = -1;

        /// <summary>
        /// SCARD_CTL_CODE(3400): CM_IOCTL_GET_FEATURE_REQUEST of PC/SC part 10 (pcsc-lite numbers it 0x42000000 + code).
        /// </summary>
        internal static int SCARD_CTL_CODE(int nCode)
        {
            // Worked for nCode 3400: pcsc-lite gives 0x42000000 + 0xD48 = 0x42000D48, while
            // Windows gives (0x31 << 16) | (3400 << 2) = 0x310000 | 0x3520 = 0x313520.
            if (s_fPcscLite)
                return 0x42000000 + nCode;
            return (0x31 << 16) | (nCode << 2);
        }

        /// <summary>
        /// Field order and widths mirror the Windows reader state: 32-bit state words, a 36-byte
        /// ATR buffer and a UTF-16 name pointer. On pcsc-lite this struct is only a carrier that
        /// SCardGetStatusChange copies to and from SCARD_READERSTATE_LITE.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SCARD_READERSTATE
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string szReader;
            /// <summary>
            /// pvUserData is never copied into the pcsc-lite struct, so it reaches the native side
            /// only on Windows.
            /// </summary>
            public IntPtr pvUserData;
            public int dwCurrentState;
            public int dwEventState;
            public int cbAtr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            public byte[] rgbAtr;
        }

        /// <summary>
        /// Two 32-bit words, the Windows size of a protocol control block; the pcsc-lite path
        /// rebuilds it as SCARD_IO_REQUEST_LITE with its own length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct SCARD_IO_REQUEST
        {
            public int dwProtocol;
            public int cbPciLength;
        }

        //
        // The calls, to winscard.dll (Windows) or to pcsc-lite (Mono: the exe's dllmap sends winscard.dll to
        // libpcsclite.so.1). pcsc-lite's DWORD and LONG are C longs (64 bits on 64-bit Linux), its strings are
        // UTF-8 (no ...W entry points) and its SCARD_READERSTATE holds a 33-byte ATR.
        //
        private static readonly bool s_fPcscLite = Environment.OSVersion.Platform == PlatformID.Unix;

        internal static int SCardEstablishContext(int dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext)
        {
            // pcsc-lite takes the scope as a C long, so it is widened; the context handle is
            // pointer-sized on both sides and comes back unchanged.
            return s_fPcscLite ? _Long(Lite.SCardEstablishContext((IntPtr)dwScope, pvReserved1, pvReserved2, out phContext))
                : Win.SCardEstablishContext(dwScope, pvReserved1, pvReserved2, out phContext);
        }

        internal static int SCardReleaseContext(IntPtr hContext)
        {
            return s_fPcscLite ? _Long(Lite.SCardReleaseContext(hContext)) : Win.SCardReleaseContext(hContext);
        }

        internal static int SCardCancel(IntPtr hContext)
        {
            return s_fPcscLite ? _Long(Lite.SCardCancel(hContext)) : Win.SCardCancel(hContext);
        }

        internal static int SCardListReaders(IntPtr hContext, string mszGroups, char[] mszReaders, ref int pcchReaders)
        {
            if (!s_fPcscLite)
                return Win.SCardListReaders(hContext, mszGroups, mszReaders, ref pcchReaders);
            // A null mszReaders is the size query: a null byte buffer is passed, and pcsc-lite
            // reports the length in bytes of the UTF-8 multi-string.
            byte[] vbReaders = (null == mszReaders) ? null : new byte[pcchReaders];
            IntPtr cb = (IntPtr)pcchReaders;
            int nError = _Long(Lite.SCardListReaders(hContext, mszGroups, vbReaders, ref cb));
            // After a size query or a failure, the native count is returned as it is; after
            // success it becomes the number of chars decoded. A UTF-8 byte count is never smaller
            // than its char count (a name with "ü" takes one char fewer than its bytes), so a char
            // array sized from the query has room for the text.
            pcchReaders = (null == vbReaders || SCARD_S_SUCCESS != nError) ? (int)cb
                : Encoding.UTF8.GetChars(vbReaders, 0, (int)cb, mszReaders, 0);
            return nError;
        }

        internal static int SCardGetStatusChange(IntPtr hContext, int dwTimeout, SCARD_READERSTATE[] rgReaderStates, int cReaders)
        {
            if (!s_fPcscLite)
                return Win.SCardGetStatusChange(hContext, dwTimeout, rgReaderStates, cReaders);
            // A fresh pcsc-lite array is built for each call. Only the reader name and current
            // state go in; the event state and ATR come back out.
            SCARD_READERSTATE_LITE[] vStates = new SCARD_READERSTATE_LITE[cReaders];
            for (int i = 0; i < cReaders; i++)
            {
                vStates[i].szReader = rgReaderStates[i].szReader;
                // The uint step zero-extends, so a state with bit 31 set stays positive in the
                // 64-bit field instead of being sign-extended.
                vStates[i].dwCurrentState = (IntPtr)(long)(uint)rgReaderStates[i].dwCurrentState;
            }
            // The timeout is zero-extended the same way: INFINITE (-1) becomes 0xFFFFFFFF rather
            // than 0xFFFFFFFFFFFFFFFF on 64-bit Unix.
            int nError = _Long(Lite.SCardGetStatusChange(hContext, (IntPtr)(long)(uint)dwTimeout, vStates, (IntPtr)cReaders));
            for (int i = 0; i < cReaders; i++)
            {
                // The results are copied back even when nError is a failure, so callers must check
                // the return value before reading them.
                rgReaderStates[i].dwEventState = _Long(vStates[i].dwEventState);
                rgReaderStates[i].cbAtr = (int)vStates[i].cbAtr;
                // The ATR array is now the 33-byte pcsc-lite buffer rather than a 36-byte one;
                // only its first cbAtr bytes are meaningful.
                rgReaderStates[i].rgbAtr = vStates[i].rgbAtr;
            }
            return nError;
        }

        internal static int SCardConnect(IntPtr hContext, string szReader, int dwShareMode, int dwPreferredProtocols, out IntPtr phCard, out int pdwActiveProtocol)
        {
            if (!s_fPcscLite)
                return Win.SCardConnect(hContext, szReader, dwShareMode, dwPreferredProtocols, out phCard, out pdwActiveProtocol);
            IntPtr nProtocol;
            // Share mode and preferred protocols are widened. The active protocol comes back as a
            // C long and is narrowed with a plain cast, which keeps the small protocol bit values
            // intact.
            int nError = _Long(Lite.SCardConnect(hContext, szReader, (IntPtr)dwShareMode, (IntPtr)dwPreferredProtocols, out phCard, out nProtocol));
            pdwActiveProtocol = (int)nProtocol;
            return nError;
        }

        internal static int SCardReconnect(IntPtr hCard, int dwShareMode, int dwPreferredProtocols, int dwInitialization, out int pdwActiveProtocol)
        {
            if (!s_fPcscLite)
                return Win.SCardReconnect(hCard, dwShareMode, dwPreferredProtocols, dwInitialization, out pdwActiveProtocol);
            IntPtr nProtocol;
            // This uses the same widening as SCardConnect, plus the initialization action such as
            // SCARD_RESET_CARD.
            int nError = _Long(Lite.SCardReconnect(hCard, (IntPtr)dwShareMode, (IntPtr)dwPreferredProtocols, (IntPtr)dwInitialization, out nProtocol));
            pdwActiveProtocol = (int)nProtocol;
            return nError;
        }

        internal static int SCardDisconnect(IntPtr hCard, int dwDisposition)
        {
            // The disposition (SCARD_LEAVE_CARD or SCARD_RESET_CARD) is widened the same way.
            return s_fPcscLite ? _Long(Lite.SCardDisconnect(hCard, (IntPtr)dwDisposition)) : Win.SCardDisconnect(hCard, dwDisposition);
        }

        internal static int SCardStatus(IntPtr hCard, char[] szReaderName, ref int pcchReaderLen, out int pdwState, out int pdwProtocol, byte[] pbAtr, ref int pcbAtrLen)
        {
            if (!s_fPcscLite)
                return Win.SCardStatus(hCard, szReaderName, ref pcchReaderLen, out pdwState, out pdwProtocol, pbAtr, ref pcbAtrLen);
            // As in SCardListReaders, a null szReaderName asks only for the length; otherwise the
            // UTF-8 byte buffer is sized by the char count the caller passed in.
            byte[] vbReader = (null == szReaderName) ? null : new byte[pcchReaderLen];
            IntPtr cchReader = (IntPtr)pcchReaderLen, nState, nProtocol, cbAtr = (IntPtr)pcbAtrLen;
            int nError = _Long(Lite.SCardStatus(hCard, vbReader, ref cchReader, out nState, out nProtocol, pbAtr, ref cbAtr));
            // On success the count becomes the decoded char count; otherwise the native count
            // passes through unchanged.
            pcchReaderLen = (null == vbReader || SCARD_S_SUCCESS != nError) ? (int)cchReader
                : Encoding.UTF8.GetChars(vbReader, 0, (int)cchReader, szReaderName, 0);
            // The state word goes through _Long like the error codes. pbAtr is the caller's own
            // array on both paths, so the ATR needs no copy and only its length is narrowed.
            pdwState = _Long(nState);
            pdwProtocol = (int)nProtocol;
            pcbAtrLen = (int)cbAtr;
            return nError;
        }

        internal static int SCardTransmit(IntPtr hCard, ref SCARD_IO_REQUEST pioSendPci, byte[] pbSendBuffer, int cbSendLength, IntPtr pioRecvPci, byte[] pbRecvBuffer, ref int pcbRecvLength)
        {
            if (!s_fPcscLite)
                return Win.SCardTransmit(hCard, ref pioSendPci, pbSendBuffer, cbSendLength, pioRecvPci, pbRecvBuffer, ref pcbRecvLength);
            SCARD_IO_REQUEST_LITE aSendPci = new SCARD_IO_REQUEST_LITE();
            aSendPci.dwProtocol = (IntPtr)pioSendPci.dwProtocol;
            // The caller's cbPciLength is sized for the 8-byte Windows struct, so pcsc-lite gets
            // the size of its own struct instead (16 bytes on 64-bit Unix).
            aSendPci.cbPciLength = (IntPtr)Marshal.SizeOf(typeof(SCARD_IO_REQUEST_LITE));
            IntPtr cbRecv = (IntPtr)pcbRecvLength;
            int nError = _Long(Lite.SCardTransmit(hCard, ref aSendPci, pbSendBuffer, (IntPtr)cbSendLength, pioRecvPci, pbRecvBuffer, ref cbRecv));
            // pcbRecvLength goes in as the receive buffer's capacity and comes back as the number
            // of bytes received.
            pcbRecvLength = (int)cbRecv;
            return nError;
        }

        internal static int SCardControl(IntPtr hCard, int dwControlCode, byte[] lpInBuffer, int nInBufferSize, byte[] lpOutBuffer, int nOutBufferSize, out int lpBytesReturned)
        {
            if (!s_fPcscLite)
                return Win.SCardControl(hCard, dwControlCode, lpInBuffer, nInBufferSize, lpOutBuffer, nOutBufferSize, out lpBytesReturned);
            IntPtr cbReturned;
            // dwControlCode must already be in the numbering of the running library, as built by
            // SCARD_CTL_CODE; this wrapper does not translate it.
            int nError = _Long(Lite.SCardControl(hCard, (IntPtr)dwControlCode, lpInBuffer, (IntPtr)nInBufferSize, lpOutBuffer, (IntPtr)nOutBufferSize, out cbReturned));
            lpBytesReturned = (int)cbReturned;
            return nError;
        }

        /// <summary>
        /// A pcsc-lite LONG or DWORD as the 32-bit number Windows has (e.g. 0x80100017 as the negative int).
        /// </summary>
        private static int _Long(IntPtr n)
        {
            // ToInt64 gives the full C long, and the unchecked cast keeps its low 32 bits. So
            // 0x0000000080100017 from 64-bit pcsc-lite becomes the same int as
            // SCARD_E_READER_UNAVAILABLE, and in a 32-bit process the value round-trips unchanged.
            return unchecked((int)n.ToInt64());
        }

        /// <summary>
        /// These are the Windows declarations with 32-bit ints. The string calls bind the ...W
        /// entry points explicitly, so names marshal as UTF-16 to match CharSet.Unicode.
        /// </summary>
        private static class Win
        {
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
        /// This has the same field order as SCARD_READERSTATE, but each DWORD is an IntPtr so it is
        /// as wide as a C long, and the name is marshalled as a narrow string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct SCARD_READERSTATE_LITE
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string szReader;
            public IntPtr pvUserData;
            public IntPtr dwCurrentState;
            public IntPtr dwEventState;
            public IntPtr cbAtr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] rgbAtr;
        }

        /// <summary>
        /// Both fields are C longs, which gives 16 bytes on 64-bit Unix and 8 on 32-bit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SCARD_IO_REQUEST_LITE
        {
            public IntPtr dwProtocol;
            public IntPtr cbPciLength;
        }

        /// <summary>
        /// Return values and every DWORD or LONG parameter are IntPtr, matching C long on 32- and
        /// 64-bit Unix. Byte arrays take the string outputs so that SCardListReaders and
        /// SCardStatus can decode UTF-8 themselves.
        /// </summary>
        private static class Lite
        {
            [DllImport(DLL)]
            internal static extern IntPtr SCardEstablishContext(IntPtr dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext);

            [DllImport(DLL)]
            internal static extern IntPtr SCardReleaseContext(IntPtr hContext);

            [DllImport(DLL)]
            internal static extern IntPtr SCardCancel(IntPtr hContext);

            [DllImport(DLL, CharSet = CharSet.Ansi)]
            internal static extern IntPtr SCardListReaders(IntPtr hContext, string mszGroups, [Out] byte[] mszReaders, ref IntPtr pcchReaders);

            [DllImport(DLL)]
            internal static extern IntPtr SCardGetStatusChange(IntPtr hContext, IntPtr dwTimeout, [In, Out] SCARD_READERSTATE_LITE[] rgReaderStates, IntPtr cReaders);

            [DllImport(DLL, CharSet = CharSet.Ansi)]
            internal static extern IntPtr SCardConnect(IntPtr hContext, string szReader, IntPtr dwShareMode, IntPtr dwPreferredProtocols, out IntPtr phCard, out IntPtr pdwActiveProtocol);

            [DllImport(DLL)]
            internal static extern IntPtr SCardReconnect(IntPtr hCard, IntPtr dwShareMode, IntPtr dwPreferredProtocols, IntPtr dwInitialization, out IntPtr pdwActiveProtocol);

            [DllImport(DLL)]
            internal static extern IntPtr SCardDisconnect(IntPtr hCard, IntPtr dwDisposition);

            [DllImport(DLL)]
            internal static extern IntPtr SCardStatus(IntPtr hCard, [Out] byte[] szReaderName, ref IntPtr pcchReaderLen, out IntPtr pdwState, out IntPtr pdwProtocol, [Out] byte[] pbAtr, ref IntPtr pcbAtrLen);

            [DllImport(DLL)]
            internal static extern IntPtr SCardTransmit(IntPtr hCard, ref SCARD_IO_REQUEST_LITE pioSendPci, byte[] pbSendBuffer, IntPtr cbSendLength, IntPtr pioRecvPci, [Out] byte[] pbRecvBuffer, ref IntPtr pcbRecvLength);

            [DllImport(DLL)]
            internal static extern IntPtr SCardControl(IntPtr hCard, IntPtr dwControlCode, byte[] lpInBuffer, IntPtr nInBufferSize, [Out] byte[] lpOutBuffer, IntPtr nOutBufferSize, out IntPtr lpBytesReturned);
        }
    }

    /// <summary>
    /// Protocols as PC/SC numbers them (SCARD_PROTOCOL_*).
    /// </summary>
    [Flags]
    public enum SCardProtocolIdentifiers
    {
        /// <summary>
        /// These are bit flags, so preferred protocols can be combined: T0 | T1 = 3 accepts either.
        /// </summary>
        Undefined = 0,
        T0 = 1,
        T1 = 2,
        /// <summary>
        /// Raw lies far above the T0 and T1 bits, so it never overlaps them in a combination.
        /// </summary>
        Raw = 0x10000,
    }

    /// <summary>
    /// PIN block attributes of a secure PIN entry (see SCardPinBlock.GetPinFormatString).
    /// </summary>
    [Flags]
    public enum SCardPinAttributes
    {
        /// <summary>
        /// These are bit flags that combine, e.g. Ascii | RightJustified = 10.
        /// </summary>
        None = 0,
        BCD = 1,
        Ascii = 2,
        Numeric = 4,
        RightJustified = 8,
    }
}
