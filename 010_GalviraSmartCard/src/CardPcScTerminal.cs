/*
 * Keeps the PC/SC context that all readers share, and drives one reader through it.
 * CardResourceManager holds the context, which CardTerminalManager.Startup stores and Shutdown
 * disposes and clears. CardPcScTerminal's internal methods are the entry points that
 * CardTerminalSlot calls. Each one hands off to a protected virtual Internal* method, so a
 * subclass can replace any step on its own. PC/SC error codes are turned into CardActivationResult
 * values or into CardTerminalException codes.
 */
using System;
using System.Runtime.InteropServices;

using Galvira.SmartCard.PcSc;

namespace Galvira.SmartCard
{
    /// <summary>
    /// The PC/SC resource manager context the card terminals of this process share; set while
    /// the CardTerminalManager is started up.
    /// </summary>
    public static class CardResourceManager
    {
        /// <summary>
        /// Null before Startup has set it and again after Shutdown.
        /// </summary>
        internal static SCardResourceManager ResourceManager { get; set; }

        public static nint Context
        {
            // Reads 0 while no context is held, so callers need no null check.
            get { return (null == ResourceManager) ? 0 : ResourceManager.Context; }
        }
    }

    /// <summary>
    /// A PC/SC card reader with one slot. Subclasses change how a card is connected and talked to
    /// through the Internal* methods (see MCardCardTerminal). A class 2 terminal: secure PIN entry
    /// where the reader has a PIN pad (CardPcScTerminalBase.VerifyPinSecure).
    /// </summary>
    public class CardPcScTerminal : CardPcScTerminalBase, ICardTerminalClass2
    {
        /// <summary>
        /// Gets whatever context is stored when it is constructed, so create terminals only after
        /// Startup has set one.
        /// </summary>
        public CardPcScTerminal()
            : base(CardResourceManager.ResourceManager)
        {
        }

        internal void Open(string sReaderName)
        {
            // Only records the reader name; the reader is first used on a presence check or a
            // connect.
            m_sInternalName = sReaderName;
        }

        /// <summary>
        /// The PC/SC name of the reader.
        /// </summary>
        public string InternalName
        {
            get { return m_sInternalName; }
        }

        internal bool IsCardPresent(int nSlot)
        {
            return InternalIsCardPresent(nSlot);
        }

        internal CardActivationResult ConnectCard(int nSlot, CardTypes nCardType, out byte[] vbATR)
        {
            // Must be stored before InternalConnectCard runs, because that method reads it to
            // refuse card types it can't handle.
            m_nCardType = nCardType;
            return InternalConnectCard(nSlot, out vbATR);
        }

        internal CardActivationResult ReconnectCard(int nSlot)
        {
            return InternalReconnectCard(nSlot);
        }

        internal CardResponseAPDU SendCardCommand(int nSlot, CardCommandAPDU aCommand)
        {
            return InternalSendCommand(nSlot, aCommand);
        }

        internal void DisconnectCard(int nSlot)
        {
            InternalDisconnectCard(nSlot);
        }

        protected virtual bool InternalIsCardPresent(int nSlot)
        {
            // One reader state with current state UNAWARE and a timeout of 0 makes GetStatusChange
            // report the reader's present state at once instead of waiting for a change.
            SCardDll.SCARD_READERSTATE[] vStates = new SCardDll.SCARD_READERSTATE[1];
            vStates[0].szReader = m_sInternalName;
            vStates[0].dwCurrentState = SCardDll.SCARD_STATE_UNAWARE;
            int nError = CardResourceManager.ResourceManager.GetStatusChange(0, vStates);
            // A timeout on this zero-wait poll is read as no card present.
            if (SCardDll.SCARD_E_TIMEOUT == nError)
                return false;
            SCardResourceManager.ThrowOnError(nError);
            return (vStates[0].dwEventState & SCardDll.SCARD_STATE_PRESENT) != 0;
        }

        protected virtual CardActivationResult InternalConnectCard(int nSlot, out byte[] vbATR)
        {
            vbATR = null;
            // Without the ProcessorCard flag the result is UnsupportedCard and the reader is never
            // touched; vbATR stays null.
            if ((m_nCardType & CardTypes.ProcessorCard) == 0)
                return CardActivationResult.UnsupportedCard;

            int nError = Connect(m_sInternalName);
            CardActivationResult nResult = _ToActivationResult(nError);
            if (CardActivationResult.Success == nResult)
                vbATR = GetATR();
            return nResult;
        }

        protected virtual CardActivationResult InternalReconnectCard(int nSlot)
        {
            return _ToActivationResult(Reconnect());
        }

        /// <summary>
        /// A card that was pulled or reset under the connection gives CardWithdrawn; any other
        /// PC/SC failure a DriverException.
        /// </summary>
        protected virtual CardResponseAPDU InternalSendCommand(int nSlot, CardCommandAPDU aCommand)
        {
            // Checked first so that an unconnected terminal gives CardNotConnected rather than a
            // PC/SC error.
            if (!IsConnected)
                throw new CardTerminalException(CardTerminalExceptionCode.CardNotConnected);
            try
            {
                return SendCommand(aCommand);
            }
            catch (COMException e)
            {
                switch (e.ErrorCode)
                {
                    case SCardDll.SCARD_W_REMOVED_CARD:
                    case SCardDll.SCARD_W_RESET_CARD:
                    case SCardDll.SCARD_E_NO_SMARTCARD:
                        // CardHandle.SendCommand marks itself invalid when it sees this code, so
                        // later commands on that handle fail at once.
                        throw new CardTerminalException(CardTerminalExceptionCode.CardWithdrawn, e);
                    default:
                        throw new CardTerminalException(CardTerminalExceptionCode.DriverException, e);
                }
            }
        }

        protected virtual void InternalDisconnectCard(int nSlot)
        {
            Disconnect();
        }

        /// <summary>
        /// The usual activation failures become results; any other PC/SC failure (e.g.
        /// SCARD_E_NOT_TRANSACTED) is thrown as COMException.
        /// </summary>
        private static CardActivationResult _ToActivationResult(int nError)
        {
            switch (nError)
            {
                case SCardDll.SCARD_S_SUCCESS:
                    return CardActivationResult.Success;
                case SCardDll.SCARD_E_NO_SMARTCARD:
                case SCardDll.SCARD_W_REMOVED_CARD:
                    return CardActivationResult.NoCard;
                case SCardDll.SCARD_W_UNRESPONSIVE_CARD:
                case SCardDll.SCARD_W_UNPOWERED_CARD:
                    return CardActivationResult.UnresponsiveCard;
                case SCardDll.SCARD_W_UNSUPPORTED_CARD:
                case SCardDll.SCARD_E_PROTO_MISMATCH:
                    return CardActivationResult.UnsupportedCard;
                case SCardDll.SCARD_E_SHARING_VIOLATION:
                    return CardActivationResult.InUse;
                default:
                    SCardResourceManager.ThrowOnError(nError);
                    return CardActivationResult.CommunicationError;
            }
        }

        protected override void Dispose(bool fDisposing)
        {
            // The flag makes a second Dispose call do nothing.
            if (m_fDisposed == false)
            {
                try
                {
                    base.Dispose(fDisposing);
                }
                finally
                {
                    // Set in finally, so a base Dispose that throws is still not run again by a
                    // later call.
                    m_fDisposed = true;
                }
            }
        }

        protected bool m_fDisposed;
        protected CardTypes m_nCardType;
        protected string m_sInternalName;
    }
}
