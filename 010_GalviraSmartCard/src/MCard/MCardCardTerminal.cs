/*
 * Extends the PC/SC terminal so that a card type with memory-card bits is driven through an MCard
 * context and handle instead of the base PC/SC path. Connecting initializes the context from the
 * resource manager's context and this reader's internal name, connects the handle, and turns on
 * memory-card mode. Presence, reconnect, command and disconnect calls then take the memory-card
 * branch until disconnect clears that mode. Commands are emulated: the instruction byte of each
 * short APDU picks a handler that maps select, read, update, verify and change-PIN onto handle
 * calls and turns driver errors into ISO 7816 status words or terminal exceptions.
 */
using System;
using System.Security.Permissions;

namespace Galvira.SmartCard.MCard
{
/// <summary>
/// Summary description for MCardCardTerminal.
/// </summary>

public sealed class
MCardCardTerminal : CardPcScTerminal
{
	/// <summary>
	/// Shared with m_aMCard, which is built on it in the constructor, so the context must be
	/// initialized before the handle can connect.
	/// </summary>
	private MCardContext
		m_aMCardContext;

	private MCardHandle
		m_aMCard;

	/// <summary>
	/// True only between a successful _ConnectMemoryCard and _DisconnectMemoryCard; every override
	/// except connect branches on it.
	/// </summary>
	private bool
		m_fMemoryCardMode;

	/// <summary>
	/// Added to every read and write address; set to 0 on connect and when 3F00 is selected.
	/// </summary>
	private int
		m_nSelectionOffset;

	private int
		m_nSelectionLength;

	/// <summary>
	/// Card capacity in bytes from the card-type table at connect; reads and writes past it are
	/// refused.
	/// </summary>
	private int
		m_nMemorySize;


	public
	MCardCardTerminal()
	{
		m_aMCardContext = new MCardContext();

		m_aMCard = new MCardHandle( m_aMCardContext );
	}

	/// <summary>
	/// The handle is disposed before the context it was built on, and base.Dispose runs in finally
	/// so base cleanup happens even if either throws.
	/// </summary>
	protected override void
	Dispose( bool fDisposing )
	{
		if (m_fDisposed == false)
		{
			try
			{
				if (fDisposing == true)
				{
					m_aMCard.Dispose();

					m_aMCardContext.Dispose();
				}

				m_aMCard         = null;
				m_aMCardContext  = null;
			}
			finally
			{
				base.Dispose( fDisposing );
			}
		}
	}

	public MCardHandle
	MCard
	{
		get
		{
			return m_aMCard;
		}
	}

	/// <summary>
	/// Timeout 0 makes this a poll; the boolean result of WaitForCardState is ignored and only the
	/// Present bit of the state it writes out decides.
	/// </summary>
	protected override bool
	InternalIsCardPresent( int nSlot )
	{
		if (m_fMemoryCardMode == true)
		{
			bool
				fPresent;

			try
			{
				MCardTrackStates
					nState;

				m_aMCardContext.WaitForCardState( MCardTrackStates.Present, 0, out nState );

				fPresent = ((nState & MCardTrackStates.Present) != 0);
			}
			catch (MCardException e)
			{
				throw new CardTerminalException( CardTerminalExceptionCode.DriverException, e );
			}

			return fPresent;
		}
		else
		{
			return base.InternalIsCardPresent( nSlot );
		}
	}

	/// <summary>
	/// Memory cards yield no ATR, so vbATR stays null on that path. The branch tests the configured
	/// card type, not the mode flag, because the mode is set only once connected.
	/// </summary>
	protected override CardActivationResult
	InternalConnectCard( int nSlot, out Byte[] vbATR )
	{
		vbATR = null;

		if ((m_nCardType & CardTypes.MemoryCards) != 0)
		{
			return _ConnectMemoryCard();
		}
		else
		{
			return base.InternalConnectCard( nSlot, out vbATR );
		}
	}

	/// <summary>
	/// A memory-card reconnect is a full disconnect and fresh connect, which reinitializes the
	/// context and resets the selection.
	/// </summary>
	protected override CardActivationResult
	InternalReconnectCard( int nSlot )
	{
		if (m_fMemoryCardMode == true)
		{
			_DisconnectMemoryCard();

			return _ConnectMemoryCard();
		}
		else
		{
			return base.InternalReconnectCard( nSlot );
		}
	}

	protected override CardResponseAPDU
	InternalSendCommand( int nSlot, CardCommandAPDU aCommand )
	{
		if (m_fMemoryCardMode == true)
		{
			return _SendMemoryCardCommand( aCommand );
		}
		else
		{
			return base.InternalSendCommand( nSlot, aCommand );
		}
	}

	protected override void
	InternalDisconnectCard( int nSlot )
	{
		if (m_fMemoryCardMode == true)
		{
			_DisconnectMemoryCard();
		}
		else
		{
			base.InternalDisconnectCard( nSlot );
		}
	}

	/// <summary>
	/// Returns NoCard when the handle finds no card and UnsupportedCard when the driver reports
	/// UnknownCard; other driver errors become a DriverException. Both failure paths shut the
	/// context down again so a later connect can initialize it anew.
	/// </summary>
	private CardActivationResult
	_ConnectMemoryCard()
	{

		CardActivationResult
			nResult = CardActivationResult.Success;

		MCardType
			nMCardType;

		switch (m_nCardType)
		{
			case CardTypes.SLE4404:    nMCardType = MCardType.SLE4404;    m_nMemorySize =  256; break;
			case CardTypes.SLE4406:    nMCardType = MCardType.SLE4406;    m_nMemorySize =    16; break;
			case CardTypes.SLE4418:    nMCardType = MCardType.SLE4418;    m_nMemorySize = 1024; break;
			case CardTypes.SLE4428:    nMCardType = MCardType.SLE4428;    m_nMemorySize = 1021; break;
			case CardTypes.SLE4432:    nMCardType = MCardType.SLE4432;    m_nMemorySize =  256; break;
			case CardTypes.SLE4436:    nMCardType = MCardType.SLE4436;    m_nMemorySize =   46; break;
			case CardTypes.SLE4442:    nMCardType = MCardType.SLE4442;    m_nMemorySize =  256; break;
			case CardTypes.SLE5536:    nMCardType = MCardType.SLE5536;    m_nMemorySize =   46; break;
			case CardTypes.AT24C01ASC: nMCardType = MCardType.AT24C01ASC; m_nMemorySize =  128; break;
			case CardTypes.AT24C02SC:  nMCardType = MCardType.AT24C02SC;  m_nMemorySize =  256; break;
			case CardTypes.AT24C04SC:  nMCardType = MCardType.AT24C04SC;  m_nMemorySize =  512; break;
			case CardTypes.AT24C08SC:  nMCardType = MCardType.AT24C08SC;  m_nMemorySize = 1024; break;
			case CardTypes.AT24C16SC:  nMCardType = MCardType.AT24C16SC;  m_nMemorySize = 2048; break;
			case CardTypes.AT24C32SC:  nMCardType = MCardType.AT24C32SC;  m_nMemorySize = 4096; break;
			case CardTypes.AT24C64SC:  nMCardType = MCardType.AT24C64SC;  m_nMemorySize = 8192; break;
			case CardTypes.AT24C128SC: nMCardType = MCardType.AT24C128SC; m_nMemorySize = 16384; break;
			case CardTypes.AT24C256SC: nMCardType = MCardType.AT24C256SC; m_nMemorySize = 32768; break;
			case CardTypes.AT24C512SC: nMCardType = MCardType.AT24C512SC; m_nMemorySize = 65536; break;
			// Unlisted types carry the driver card type in their upper 16 bits, e.g. 0x00050000 >>
			// 16 gives 5, and get the largest size, 65536.
			default: nMCardType = (MCardType)((int)m_nCardType >> 16); m_nMemorySize = 65536; break;
		}

		try
		{
			// Throws InvalidOperationException, not MCardException, if the context is still
			// initialized from an earlier connect, so the catch below does not handle that case.
			m_aMCardContext.Initialize( CardResourceManager.Context, m_sInternalName );

			if (m_aMCard.Connect( nMCardType ) == false)
			{
				m_aMCardContext.Shutdown();

				return CardActivationResult.NoCard;
			}

			m_nSelectionOffset = 0;
			m_nSelectionLength = m_nMemorySize;

			// Set last so that any failure above leaves the terminal in PC/SC mode.
			m_fMemoryCardMode = true;
		}
		catch (MCardException e)
		{
			if (m_aMCardContext.IsInitialized == true)
			{
				m_aMCardContext.Shutdown();
			}

			if (e.ErrorCode == MCardErrorCode.UnknownCard)
			{
				nResult = CardActivationResult.UnsupportedCard;
			}
			else
			{
				throw new CardTerminalException( CardTerminalExceptionCode.DriverException, e );
			}
		}

		return nResult;
	}

	private void
	_DisconnectMemoryCard()
	{
		try
		{
			m_aMCard.Disconnect();

			// If Disconnect throws, Shutdown is skipped and memory-card mode stays on.
			m_aMCardContext.Shutdown();
		}
		catch (MCardException e)
		{
			throw new CardTerminalException( CardTerminalExceptionCode.DriverException, e );
		}

		m_fMemoryCardMode = false;
	}

	/// <summary>
	/// Extended APDUs get 6700 (wrong length) and unknown instruction bytes keep the 6D00 default
	/// (instruction not supported); each handler overwrites the status word of the shared response.
	/// </summary>
	private CardResponseAPDU
	_SendMemoryCardCommand( CardCommandAPDU aCommand )
	{
		if (aCommand.IsExtended == true)
		{
			return new CardResponseAPDU( 0x6700 );
		}

		CardResponseAPDU
			aResponse = new CardResponseAPDU( 0x6D00 );

		switch (aCommand.INS)
		{
			case 0xA4:               _SelectFile( aCommand, aResponse );          break;
			case 0xB0:               _ReadBinary( aCommand, aResponse );          break;
			case 0xD0:
			case 0xD6:               _UpdateBinary( aCommand, aResponse );        break;
			case 0x20:               _Verify( aCommand, aResponse );              break;
			case 0x24:               _ChangeReferenceData( aCommand, aResponse ); break;
		}

		return aResponse;
	}

	/// <summary>
	/// Only the two-byte file ID 3F00 is accepted and it selects the whole memory; any other data,
	/// e.g. 3F 01 or a one-byte ID, gives 6A82 (file not found).
	/// </summary>
	private void
	_SelectFile( CardCommandAPDU aCommand, CardResponseAPDU aResponse )
	{
		Byte[]
			vbFID;

		vbFID = aCommand.GetData();

		if (vbFID.Length == 2)
		{
			if (vbFID[0] * 256 + vbFID[1] == 0x3F00)
			{
				m_nSelectionOffset = 0;
				m_nSelectionLength = m_nMemorySize;

				aResponse.SW = 0x9000;
			}
			else
			{
				aResponse.SW = 0x6A82;
			}
		}
		else
		{
			aResponse.SW = 0x6A82;
		}
	}

	/// <summary>
	/// The offset is P1*256+P2 past the selection; e.g. P1=01, P2=10, Le=32 reads 32 bytes from 272
	/// and needs 304 to be within the memory size, otherwise status 6982. The response carries only
	/// as many bytes as the handle reports read.
	/// </summary>
	private void
	_ReadBinary( CardCommandAPDU aCommand, CardResponseAPDU aResponse )
	{
		try
		{
			Byte[]
				vbData;

			int
				nOffset;

			int
				nRead;

			vbData  = new Byte[ 256 ];

			nOffset = aCommand.P1 * 256 + aCommand.P2;

			if (m_nSelectionOffset + nOffset + aCommand.Le > m_nMemorySize)
			{
				aResponse.SW = 0x6982;
			}
			else
			{
				nRead = m_aMCard.ReadMemory( 0, m_nSelectionOffset + nOffset, vbData, 0, aCommand.Le );

				aResponse.SW = 0x9000;
				aResponse.SetData( vbData, 0, nRead );
			}
		}
		catch (MCardException e)
		{
			// InvalidMemoryRange maps to 6B00 and a needed PIN to 6982; card removal and other
			// driver errors are raised as terminal exceptions.
			switch (e.ErrorCode)
			{
				case MCardErrorCode.InvalidMemoryRange: aResponse.SW = 0x6B00;                     break;
				case MCardErrorCode.PinVerifyNeeded:    aResponse.SW = 0x6982;                     break;
				case MCardErrorCode.RemovedCard:        throw new CardTerminalException( CardTerminalExceptionCode.CardWithdrawn, e );
				default:                                throw new CardTerminalException( CardTerminalExceptionCode.DriverException, e );
			}
		}
	}

	/// <summary>
	/// Writes the command data at P1*256+P2 past the selection; a short write, fewer bytes than Lc,
	/// yields 63FF instead of an exception.
	/// </summary>
	private void
	_UpdateBinary( CardCommandAPDU aCommand, CardResponseAPDU aResponse )
	{
		try
		{
			int
				nOffset;

			int
				nWritten;

			nOffset = aCommand.P1 * 256 + aCommand.P2;

			if (m_nSelectionOffset + nOffset + aCommand.Lc > m_nMemorySize)
			{
				aResponse.SW = 0x6982;
			}
			else
			{
				nWritten = m_aMCard.WriteMemory( 0, m_nSelectionOffset + nOffset, aCommand.GetData() );

				if (nWritten == aCommand.Lc)
				{
					aResponse.SW = 0x9000;
				}
				else
				{
					aResponse.SW = 0x63FF;
				}
			}
		}
		catch (MCardException e)
		{
			switch (e.ErrorCode)
			{
				case MCardErrorCode.InvalidMemoryRange: aResponse.SW = 0x6B00;                     break;
				case MCardErrorCode.PinVerifyNeeded:    aResponse.SW = 0x6982;                     break;
				case MCardErrorCode.RemovedCard:        throw new CardTerminalException( CardTerminalExceptionCode.CardWithdrawn, e );
				default:                                throw new CardTerminalException( CardTerminalExceptionCode.DriverException, e );
			}
		}
	}

	/// <summary>
	/// P2 names the PIN given to the handle; a wrong PIN gives 63C0 and exhausted attempts give
	/// 6983.
	/// </summary>
	private void
	_Verify( CardCommandAPDU aCommand, CardResponseAPDU aResponse )
	{
		try
		{
			m_aMCard.VerifyPIN( aCommand.P2, aCommand.GetData() );

			aResponse.SW = 0x9000;
		}
		catch (MCardException e)
		{
			switch (e.ErrorCode)
			{
				case MCardErrorCode.PinVerifyFailed:    aResponse.SW = 0x63C0;                     break;
				case MCardErrorCode.NoPinAttemptsLeft:  aResponse.SW = 0x6983;                     break;
				case MCardErrorCode.RemovedCard:        throw new CardTerminalException( CardTerminalExceptionCode.CardWithdrawn, e );
				default:                                throw new CardTerminalException( CardTerminalExceptionCode.DriverException, e );
			}
		}
	}

	private void
	_ChangeReferenceData( CardCommandAPDU aCommand, CardResponseAPDU aResponse )
	{
		Byte[]
			vbData;

		int
			nLength;

		Byte[]
			vbOldPin;

		Byte[]
			vbNewPin;

		vbData   = aCommand.GetData();

		// The data holds the old PIN then the new PIN of equal length; for 9 bytes nLength is 4,
		// so bytes 0–3 are old, 4–7 new and the last byte is dropped.
		nLength  = vbData.Length / 2;

		vbOldPin = new Byte[ nLength ];
		vbNewPin = new Byte[ nLength ];

		Buffer.BlockCopy( vbData, 0,       vbOldPin, 0, nLength );
		Buffer.BlockCopy( vbData, nLength, vbNewPin, 0, nLength );

		try
		{
			m_aMCard.ChangePIN( aCommand.P2, vbOldPin, vbNewPin );

			aResponse.SW = 0x9000;
		}
		catch (MCardException e)
		{
			switch (e.ErrorCode)
			{
				case MCardErrorCode.PinVerifyFailed:    aResponse.SW = 0x63C0;                     break;
				case MCardErrorCode.NoPinAttemptsLeft:  aResponse.SW = 0x6983;                     break;
				case MCardErrorCode.RemovedCard:        throw new CardTerminalException( CardTerminalExceptionCode.CardWithdrawn, e );
				default:                                throw new CardTerminalException( CardTerminalExceptionCode.DriverException, e );
			}
		}
	}
}

} // Galvira.SmartCard.MCard
