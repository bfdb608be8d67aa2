using System;
using System.Collections.Generic;
using System.Threading;

using Galvira.SmartCard.PcSc;

namespace Galvira.SmartCard
{
    public delegate void CardTerminalEventHandler(object aSender, CardTerminalEventArgs aEventArgs);

    public class CardTerminalEventArgs : EventArgs
    {
        public CardTerminalEventArgs(CardTerminalSlot aSlot)
        {
            m_aSlot = aSlot;
        }

        public CardTerminalSlot Slot
        {
            get { return m_aSlot; }
        }

        private CardTerminalSlot m_aSlot;
    }

    /// <summary>
    /// The process-wide list of card terminal slots (one per PC/SC reader). Startup takes the
    /// readers present, then a monitor thread waits on their state and raises CardInsertedEvent
    /// and CardRemovedEvent. A card already in a reader at startup is reported as inserted.
    /// </summary>
    public sealed class CardTerminalManager
    {
        private static readonly CardTerminalManager s_aSingleton = new CardTerminalManager();

        private CardTerminalManager()
        {
        }

        public static CardTerminalManager Singleton
        {
            get { return s_aSingleton; }
        }

        public event CardTerminalEventHandler CardInsertedEvent;

        public event CardTerminalEventHandler CardRemovedEvent;

        public bool StartedUp
        {
            get { return m_fStartedUp; }
        }

        public int SlotCount
        {
            get { lock (m_aLock) return m_aSlots.Count; }
        }

        public CardTerminalSlot GetSlot(int nSlot)
        {
            lock (m_aLock) return m_aSlots[nSlot];
        }

        /// <summary>
        /// Starts the manager with every PC/SC reader present (fAutoRegister; there is no
        /// registry of other terminals) and returns the number of slots. With no smart card
        /// service or no reader it returns 0; the manager then counts as started only when the
        /// service answered.
        /// </summary>
        public int Startup(bool fAutoRegister)
        {
            lock (m_aLock)
            {
                if (m_fStartedUp)
                    throw new InvalidOperationException();

                SCardResourceManager aResourceManager = new SCardResourceManager();
                int nError = aResourceManager.EstablishContext();
                if (SCardDll.SCARD_E_NO_SERVICE == nError || SCardDll.SCARD_E_SERVICE_STOPPED == nError)
                    return 0;
                SCardResourceManager.ThrowOnError(nError);
                CardResourceManager.ResourceManager = aResourceManager;

                if (fAutoRegister)
                {
                    foreach (string sReader in aResourceManager.ListReaders())
                    {
                        CardPcScTerminal aTerminal = new CardPcScTerminal();
                        aTerminal.Open(sReader);
                        m_aSlots.Add(new CardTerminalSlot(aTerminal, m_aSlots.Count));
                    }
                }

                m_aMonitorContext = new SCardResourceManager();
                SCardResourceManager.ThrowOnError(m_aMonitorContext.EstablishContext());
                m_fStartedUp = true;
                if (m_aSlots.Count > 0)
                {
                    m_aMonitorThread = new Thread(_Monitor);
                    m_aMonitorThread.IsBackground = true;
                    m_aMonitorThread.Name = "CardTerminalManager";
                    m_aMonitorThread.Start(m_aSlots.ToArray());
                }
                return m_aSlots.Count;
            }
        }

        public void Shutdown()
        {
            Thread aMonitorThread;
            lock (m_aLock)
            {
                if (!m_fStartedUp)
                    return;
                m_fStartedUp = false;
                aMonitorThread = m_aMonitorThread;
                m_aMonitorThread = null;
                m_aMonitorContext.Cancel();
            }
            if (null != aMonitorThread && aMonitorThread != Thread.CurrentThread)
                aMonitorThread.Join(2000);
            lock (m_aLock)
            {
                foreach (CardTerminalSlot aSlot in m_aSlots)
                    aSlot.Close();
                m_aSlots.Clear();
                m_aMonitorContext.Dispose();
                m_aMonitorContext = null;
                CardResourceManager.ResourceManager.Dispose();
                CardResourceManager.ResourceManager = null;
            }
        }

        /// <summary>
        /// Waits for state changes of all readers; the first round starts unaware, so cards
        /// present at startup are reported as inserted.
        /// </summary>
        private void _Monitor(object aParameter)
        {
            CardTerminalSlot[] vSlots = (CardTerminalSlot[])aParameter;
            SCardResourceManager aContext = m_aMonitorContext;
            SCardDll.SCARD_READERSTATE[] vStates = new SCardDll.SCARD_READERSTATE[vSlots.Length];
            bool[] vfPresent = new bool[vSlots.Length];
            for (int i = 0; i < vSlots.Length; i++)
            {
                vStates[i].szReader = vSlots[i].CardTerminalName;
                vStates[i].dwCurrentState = SCardDll.SCARD_STATE_UNAWARE;
            }

            while (m_fStartedUp)
            {
                int nError = aContext.GetStatusChange(SCardDll.INFINITE, vStates);
                if (SCardDll.SCARD_E_TIMEOUT == nError)
                    continue;
                if (SCardDll.SCARD_S_SUCCESS != nError || !m_fStartedUp)
                    break;   // cancelled by Shutdown, reader gone or service stopped

                for (int i = 0; i < vStates.Length; i++)
                {
                    int nState = vStates[i].dwEventState;
                    vStates[i].dwCurrentState = nState & ~SCardDll.SCARD_STATE_CHANGED;
                    bool fPresent = (nState & SCardDll.SCARD_STATE_PRESENT) != 0;
                    if (fPresent == vfPresent[i])
                        continue;
                    vfPresent[i] = fPresent;
                    CardTerminalEventArgs aEventArgs = new CardTerminalEventArgs(vSlots[i]);
                    if (fPresent)
                    {
                        CardInsertedEvent?.Invoke(this, aEventArgs);
                    }
                    else
                    {
                        // The handle stays valid: a removal is no error (a transmit to the gone
                        // card is, and invalidates it).
                        CardRemovedEvent?.Invoke(this, aEventArgs);
                    }
                }
            }
        }

        private readonly object m_aLock = new object();
        private readonly List<CardTerminalSlot> m_aSlots = new List<CardTerminalSlot>();
        private SCardResourceManager m_aMonitorContext;
        private Thread m_aMonitorThread;
        private volatile bool m_fStartedUp;
    }

    /// <summary>
    /// One card slot of a terminal; a PC/SC reader has one.
    /// </summary>
    public sealed class CardTerminalSlot
    {
        internal CardTerminalSlot(CardPcScTerminal aTerminal, int nSlotNumber)
        {
            m_aTerminal = aTerminal;
            m_nSlotNumber = nSlotNumber;
        }

        public CardPcScTerminal CardTerminal
        {
            get { return m_aTerminal; }
        }

        public string CardTerminalName
        {
            get { return m_aTerminal.InternalName; }
        }

        /// <summary>
        /// Number of the slot in the CardTerminalManager.
        /// </summary>
        public int SlotNumber
        {
            get { return m_nSlotNumber; }
        }

        public bool IsCardPresent
        {
            get { return m_aTerminal.IsCardPresent(0); }
        }

        /// <summary>
        /// Connects the card in the slot; null with the reason in nResult when that fails.
        /// </summary>
        public CardHandle AcquireCard(CardTypes nCardTypes, out CardActivationResult nResult)
        {
            lock (this)
            {
                if (null != m_aCard && !m_aCard.IsInvalid)
                {
                    nResult = CardActivationResult.InUse;
                    return null;
                }
                byte[] vbATR;
                nResult = m_aTerminal.ConnectCard(0, nCardTypes, out vbATR);
                if (CardActivationResult.Success != nResult)
                    return null;
                m_aCard = new CardHandle(this, vbATR);
                return m_aCard;
            }
        }

        internal CardResponseAPDU SendCommand(CardCommandAPDU aCommand)
        {
            lock (this)
                return m_aTerminal.SendCardCommand(0, aCommand);
        }

        internal bool Reset()
        {
            lock (this)
                return CardActivationResult.Success == m_aTerminal.ReconnectCard(0);
        }

        internal void Disconnect()
        {
            lock (this)
                m_aTerminal.DisconnectCard(0);
        }

        internal void Release(CardHandle aCard)
        {
            lock (this)
            {
                if (m_aCard == aCard)
                    m_aCard = null;
            }
        }

        /// <summary>
        /// The manager shuts down: a held handle becomes invalid.
        /// </summary>
        internal void Close()
        {
            CardHandle aCard = m_aCard;
            if (null != aCard)
                aCard.Invalidate();
            m_aTerminal.Dispose();
        }

        private CardPcScTerminal m_aTerminal;
        private int m_nSlotNumber;
        private CardHandle m_aCard;
    }

    /// <summary>
    /// A connected card. It becomes invalid when a command finds the card withdrawn or reset
    /// under it, when the manager shuts down, or when it is disposed; Disconnect alone and the
    /// removal event leave it valid.
    /// </summary>
    public sealed class CardHandle : IDisposable
    {
        internal CardHandle(CardTerminalSlot aSlot, byte[] vbATR)
        {
            m_aSlot = aSlot;
            m_vbATR = vbATR;
        }

        public CardTerminalSlot Slot
        {
            get { return m_aSlot; }
        }

        public byte[] GetATR()
        {
            return m_vbATR;
        }

        public bool IsInvalid
        {
            get { return m_fInvalid; }
        }

        public CardResponseAPDU SendCommand(CardCommandAPDU aCommand)
        {
            if (m_fInvalid)
                throw new CardTerminalException(CardTerminalExceptionCode.CardWithdrawn);
            try
            {
                return m_aSlot.SendCommand(aCommand);
            }
            catch (CardTerminalException e)
            {
                if (CardTerminalExceptionCode.CardWithdrawn == e.Code)
                    m_fInvalid = true;
                throw;
            }
        }

        /// <summary>
        /// Resets the card (warm reset); false when it could not be reconnected.
        /// </summary>
        public bool Reset()
        {
            if (m_fInvalid)
                return false;
            return m_aSlot.Reset();
        }

        public void Disconnect()
        {
            m_aSlot.Disconnect();
        }

        internal void Invalidate()
        {
            m_fInvalid = true;
        }

        public void Dispose()
        {
            if (m_fDisposed)
                return;
            m_fDisposed = true;
            m_fInvalid = true;
            m_aSlot.Disconnect();
            m_aSlot.Release(this);
        }

        private CardTerminalSlot m_aSlot;
        private byte[] m_vbATR;
        private volatile bool m_fInvalid;
        private bool m_fDisposed;
    }
}
