/*
 * Wraps one native MCard card connection opened through an MCardContext whose handle must already
 * be initialized when Connect runs. Calls go Connect, then memory, write-protection or PIN
 * operations, then Disconnect; each checks disposal and connection state first and turns nonzero
 * native codes into MCardException, except a few codes treated as non-fatal. Reads and writes go
 * through a temporary buffer so native code sees only the requested slice of the caller's array.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace Galvira.SmartCard.MCard
{

/// <summary>
/// Summary description for MCardHandle.
/// </summary>

public sealed class
MCardHandle : IDisposable
{
	/// <summary>
	/// Zero means not connected; Connect refuses to overwrite a nonzero value.
	/// </summary>
	private nint
		m_hMCard = IntPtr.Zero;

	private bool
		m_fDisposed = false;

	/// <summary>
	/// Used only to read its native handle in Connect; disposing this object does not dispose the
	/// context.
	/// </summary>
	private MCardContext
		m_aMCardContext;


	public
	MCardHandle( MCardContext aMCardContext )
	{
		if (aMCardContext == null)
		{
			throw new ArgumentNullException();
		}

		m_aMCardContext = aMCardContext;
	}

	~MCardHandle()
	{
		_Dispose( false );
	}

	public void
	Dispose()
	{
		_Dispose( true );

		GC.SuppressFinalize( this );
	}

	/// <summary>
	/// Disconnects the card if still connected, ignoring the native result, and drops the context
	/// reference.
	/// </summary>
	private void
	_Dispose( bool fDisposing )
	{
		if (m_fDisposed == false)
		{
			if (m_hMCard != IntPtr.Zero)
			{
				SecurityPermission
					aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

				aSecurityPermission.Assert();

				MCScmDll.MCardDisconnect( m_hMCard, 0 );

				m_hMCard = IntPtr.Zero;
			}

			m_aMCardContext = null;

			m_fDisposed = true;
		}
	}


	public bool
	IsConnected
	{
		get
		{
			return (m_hMCard != IntPtr.Zero);
		}
	}

	public bool
	Connect( MCardType nCardType )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCard != IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		nint
			hMCard;

		// The second argument is 1 only when the card type is 0, otherwise 0; the card type is
		// passed truncated to one byte.
		int
			nError = MCScmDll.MCardConnect( m_aMCardContext.Handle, (((int)nCardType == 0) ? 1u : 0u), (Byte)nCardType, out hMCard );

		// One driver code is returned as false instead of an exception, leaving this object
		// unconnected.
		if (nError == unchecked( (int)0xA0100886 ) )
		{
			return false;
		}

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}

		m_hMCard = hMCard;

		return true;
	}

	public void
	Disconnect()
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCard == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		int
			nError = MCScmDll.MCardDisconnect( m_hMCard, 0 );

		// Cleared before the error check, so a failed disconnect still leaves this object
		// disconnected and ready for Connect.
		m_hMCard = IntPtr.Zero;

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}
	}

	public int
	ReadMemory( int nMemZone, int nMemOffset, Byte[] vbData )
	{
		if (vbData == null)
		{
			throw new ArgumentNullException();
		}

		return ReadMemory( nMemZone, nMemOffset, vbData, 0, vbData.Length );
	}

	public int
	ReadMemory( int nMemZone, int nMemOffset, Byte[] vbData, int nDataOffset, int nDataLength )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCard == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		if (vbData == null)
		{
			throw new ArgumentNullException();
		}

		// The zone must fit in a byte, and the slice from nDataOffset for nDataLength bytes must
		// end within vbData.
		if ((nMemZone < 0) || (nMemZone > 255) || (nMemOffset < 0) || ((nDataOffset + nDataLength) > vbData.Length))
		{
			throw new ArgumentOutOfRangeException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		Byte[]
			vbTemp = new Byte[ nDataLength ];

		// Goes in as the requested count and comes back as the count the driver reports.
		uint
			nLength = (uint)nDataLength;

		int
			nError = MCScmDll.MCardReadMemory( m_hMCard, (Byte)nMemZone, (uint)nMemOffset, vbTemp, ref nLength );

		// Besides success, one driver code is accepted as a partial result; the returned count
		// then tells how much was read.
		if (nError != 0 && nError != unchecked( (int)0xA0100866 ) )
		{
			throw new MCardException( (MCardErrorCode)nError );
		}

		// Copies at most nDataLength bytes, so a driver count above the request cannot overrun the
		// caller's array; the returned value is still the driver's count.
		Buffer.BlockCopy( vbTemp, 0, vbData, nDataOffset, Math.Min( (int)nLength, nDataLength ) );

		return (int)nLength;
	}

	public int
	WriteMemory( int nMemZone, int nMemOffset, Byte[] vbData )
	{
		if (vbData == null)
		{
			throw new ArgumentNullException();
		}

		return WriteMemory( nMemZone, nMemOffset, vbData, 0, vbData.Length );
	}

	public int
	WriteMemory( int nMemZone, int nMemOffset, Byte[] vbData, int nDataOffset, int nDataLength )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCard == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		if (vbData == null)
		{
			throw new ArgumentNullException();
		}

		if ((nMemZone < 0) || (nMemZone > 255) || (nMemOffset < 0) || ((nDataOffset + nDataLength) > vbData.Length))
		{
			throw new ArgumentOutOfRangeException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		Byte[]
			vbTemp = new Byte[ nDataLength ];

		uint
			nLength = (uint)nDataLength;

		Buffer.BlockCopy( vbData, nDataOffset, vbTemp, 0, nDataLength );

		int
			nError = MCScmDll.MCardWriteMemory( m_hMCard, (Byte)nMemZone, (uint)nMemOffset, vbTemp, ref nLength );

		// As with reads, one code is accepted besides success; the returned count lets the caller
		// detect a short write, as _UpdateBinary does.
		if (nError != 0 && nError != unchecked( (int)0xA0100867 ) )
		{
			throw new MCardException( (MCardErrorCode)nError );
		}

		return (int)nLength;
	}

	/// <summary>
	/// Asks the driver to write-protect nMemLength bytes at the offset and returns the length it
	/// reports; zone and offset are only cast to native types here, not range-checked.
	/// </summary>
	public int
	SetMemoryWriteProtection( int nMemZone, int nMemOffset, int nMemLength )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCard == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		uint
			nLength = (uint)nMemLength;

		int
			nError = MCScmDll.MCardSetMemoryWriteProtection( m_hMCard, (Byte)nMemZone, (uint)nMemOffset, ref nLength );

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}

		return (int)nLength;
	}

	public void
	VerifyPIN( int nPinNumber, Byte[] vbPin )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCard == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		if (vbPin == null)
		{
			throw new ArgumentNullException();
		}

		// PIN number and PIN length must each fit in a byte, since both are passed to native code
		// as Byte.
		if ((nPinNumber < 0) || (nPinNumber > 255) || (vbPin.Length > 255))
		{
			throw new ArgumentOutOfRangeException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		int
			nError = MCScmDll.MCardVerifyPIN( m_hMCard, (Byte)nPinNumber, vbPin, (Byte)vbPin.Length );

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}
	}

	public void
	ChangePIN( int nPinNumber, Byte[] vbOldPin, Byte[] vbNewPin )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCard == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		if (vbOldPin == null || vbNewPin == null)
		{
			throw new ArgumentNullException();
		}

		// Same byte limits as VerifyPIN, applied to both the old and the new PIN.
		if ((nPinNumber < 0) || (nPinNumber > 255) || (vbOldPin.Length > 255) || (vbNewPin.Length > 255))
		{
			throw new ArgumentOutOfRangeException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		int
			nError = MCScmDll.MCardChangePIN( m_hMCard, (Byte)nPinNumber, vbOldPin, (Byte)vbOldPin.Length, vbNewPin, (Byte)vbNewPin.Length );

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}
	}
}

} // Galvira.SmartCard.MCard
