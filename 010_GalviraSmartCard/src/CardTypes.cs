using System;

namespace Galvira.SmartCard
{
    /// <summary>
    /// The kinds of card a slot is asked to activate. Processor (microcontroller) cards are run
    /// over PC/SC; memory cards go through the MCard driver and carry their MCard type in the
    /// upper 16 bits (see MCardCardTerminal).
    /// </summary>
    [Flags]
    public enum CardTypes
    {
        None = 0,
        ProcessorCard = 0x0001,
        MemoryCards = 0x0002,
    }

    /// <summary>
    /// Outcome of activating (connecting) a card in a slot.
    /// </summary>
    public enum CardActivationResult
    {
        Success,
        NoCard,
        UnresponsiveCard,
        UnsupportedCard,
        InUse,
        CommunicationError,
    }

    /// <summary>
    /// How a PIN is put into a command. The values up to Binary are the coding nibble of a
    /// CT-BCS PERFORM VERIFICATION control byte.
    /// </summary>
    public enum CardPinEncoding
    {
        BCD = 0,
        Ascii = 1,
        Format2PinBlock = 2,
        Binary = 3,
        Unicode = 4,
        EMVCo = 5,
    }

    public enum CardDataObjectEncoding
    {
        BER,
    }

    public enum CardTerminalExceptionCode
    {
        DriverException,
        CardWithdrawn,
        CardNotConnected,
    }

    /// <summary>
    /// A card terminal (reader) failure. Derives from ApplicationException like the other
    /// exceptions of this library, so card readers that catch ApplicationException see it.
    /// </summary>
    public class CardTerminalException : ApplicationException
    {
        public CardTerminalException(CardTerminalExceptionCode nCode)
            : base(nCode.ToString())
        {
            m_nCode = nCode;
        }

        public CardTerminalException(CardTerminalExceptionCode nCode, Exception aInnerException)
            : base(nCode.ToString() + ": " + aInnerException.Message, aInnerException)
        {
            m_nCode = nCode;
        }

        public CardTerminalExceptionCode Code
        {
            get { return m_nCode; }
        }

        private CardTerminalExceptionCode m_nCode;
    }
}
