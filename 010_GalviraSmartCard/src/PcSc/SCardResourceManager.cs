using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Galvira.SmartCard.PcSc
{
    /// <summary>
    /// One PC/SC resource manager context: lists the readers and waits for changes of their
    /// state. PC/SC failures are thrown as COMException carrying the SCARD_* code.
    /// </summary>
    public class SCardResourceManager : IDisposable
    {
        public nint Context
        {
            get { return m_hContext; }
        }

        public bool IsEstablished
        {
            get { return m_hContext != IntPtr.Zero; }
        }

        /// <summary>
        /// Returns the PC/SC result: 0, or e.g. SCARD_E_NO_SERVICE when the smart card service
        /// does not run (Windows stops it while no reader is attached).
        /// </summary>
        public int EstablishContext()
        {
            if (m_hContext != IntPtr.Zero)
                throw new InvalidOperationException();
            IntPtr hContext;
            int nError = SCardDll.SCardEstablishContext(SCardDll.SCARD_SCOPE_USER, IntPtr.Zero, IntPtr.Zero, out hContext);
            if (SCardDll.SCARD_S_SUCCESS == nError)
                m_hContext = hContext;
            return nError;
        }

        public void ReleaseContext()
        {
            if (m_hContext == IntPtr.Zero)
                return;
            SCardDll.SCardReleaseContext(m_hContext);
            m_hContext = IntPtr.Zero;
        }

        /// <summary>
        /// The names of all readers; empty when none is attached.
        /// </summary>
        public string[] ListReaders()
        {
            int cch = 0;
            int nError = SCardDll.SCardListReaders(m_hContext, null, null, ref cch);
            if (SCardDll.SCARD_E_NO_READERS_AVAILABLE == nError)
                return new string[0];
            ThrowOnError(nError);
            char[] vchReaders = new char[cch];
            nError = SCardDll.SCardListReaders(m_hContext, null, vchReaders, ref cch);
            if (SCardDll.SCARD_E_NO_READERS_AVAILABLE == nError)
                return new string[0];
            ThrowOnError(nError);
            return ParseMultiString(vchReaders, cch);
        }

        /// <summary>
        /// Splits a PC/SC multi-string ("A\0B\0\0") into its names.
        /// </summary>
        internal static string[] ParseMultiString(char[] vch, int cch)
        {
            List<string> aNames = new List<string>();
            int iStart = 0;
            for (int i = 0; i < cch && i < vch.Length; i++)
            {
                if (vch[i] == '\0')
                {
                    if (i > iStart)
                        aNames.Add(new string(vch, iStart, i - iStart));
                    iStart = i + 1;
                }
            }
            return aNames.ToArray();
        }

        internal int GetStatusChange(int nTimeout, SCardDll.SCARD_READERSTATE[] vStates)
        {
            return SCardDll.SCardGetStatusChange(m_hContext, nTimeout, vStates, vStates.Length);
        }

        /// <summary>
        /// Ends a GetStatusChange that is waiting in another thread.
        /// </summary>
        public void Cancel()
        {
            if (m_hContext != IntPtr.Zero)
                SCardDll.SCardCancel(m_hContext);
        }

        internal static void ThrowOnError(int nError)
        {
            if (SCardDll.SCARD_S_SUCCESS != nError)
                throw new COMException(string.Format("PC/SC error 0x{0:X8}", nError), nError);
        }

        public void Dispose()
        {
            ReleaseContext();
        }

        private nint m_hContext;
    }
}
