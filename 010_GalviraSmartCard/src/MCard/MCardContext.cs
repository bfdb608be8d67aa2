/*
 * Owns the native MCard context handle: Initialize opens it from a PC/SC context and a reader
 * name, Shutdown closes it, and WaitForCardState queries card state through it. The context can be
 * initialized and shut down repeatedly, with at most one native handle open at a time. Disposal or
 * finalization closes any open handle; nonzero native codes from the other calls become
 * MCardException.
 */
using System;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

namespace Galvira.SmartCard.MCard
{
/// <summary>
/// Summary description for MCardContext.
/// </summary>

public sealed class
MCardContext : IDisposable
{
	/// <summary>
	/// Zero means not initialized; IsInitialized, Shutdown and the handle class all read it.
	/// </summary>
	private nint
		m_hMCardContext = IntPtr.Zero;

	private bool
		m_fDisposed = false;

	/// <summary>
	/// Raw version reported by the driver at initialize, cleared together with the handle.
	/// </summary>
	private uint
		m_nDllVersion = 0;


	public
	MCardContext()
	{
	}

	~MCardContext()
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
	/// Repeat calls do nothing; the native shutdown result is ignored because disposal cannot
	/// report it.
	/// </summary>
	private void
	_Dispose( bool fDisposing )
	{
		if (m_fDisposed == false)
		{
			if (m_hMCardContext != IntPtr.Zero)
			{
				SecurityPermission
					aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

				aSecurityPermission.Assert();

				MCScmDll.MCardShutdown( m_hMCardContext );

				m_hMCardContext = IntPtr.Zero;
				m_nDllVersion   = 0;
			}

			m_fDisposed = true;
		}
	}


	public bool
	IsInitialized
	{
		get
		{
			if (m_fDisposed == true)
			{
				throw new ObjectDisposedException( GetType().FullName );
			}

			return m_hMCardContext != IntPtr.Zero;
		}
	}

	public Version
	DllVersion
	{
		get
		{
			if (m_fDisposed == true)
			{
				throw new ObjectDisposedException( GetType().FullName );
			}

			if (m_hMCardContext == IntPtr.Zero)
			{
				throw new InvalidOperationException();
			}

			// The whole raw value becomes the major number, with minor 0.
			return new Version( (int)m_nDllVersion, 0 );
		}
	}

	internal nint
	Handle
	{
		get
		{
			return m_hMCardContext;
		}
	}

	public void
	Initialize( nint hSCardContext, string sReaderName )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (hSCardContext == IntPtr.Zero)
		{
			throw new ArgumentOutOfRangeException();
		}

		if (sReaderName == null)
		{
			throw new ArgumentNullException();
		}

		// A second Initialize without Shutdown is refused so the open native context is not
		// overwritten.
		if (m_hMCardContext != IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		int
			nError = MCScmDll.MCardInitialize( hSCardContext, sReaderName, out m_hMCardContext, out m_nDllVersion );

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}
	}

	public void
	Shutdown()
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCardContext == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		int
			nError = MCScmDll.MCardShutdown( m_hMCardContext );

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}

		// Reached only on success, so after a failed shutdown IsInitialized stays true.
		m_hMCardContext = IntPtr.Zero;
		m_nDllVersion   = 0;
	}

	public bool
	WaitForCardState( MCardTrackStates nExpectedState, int nTimeout, out MCardTrackStates nActualState )
	{
		if (m_fDisposed == true)
		{
			throw new ObjectDisposedException( GetType().FullName );
		}

		if (m_hMCardContext == IntPtr.Zero)
		{
			throw new InvalidOperationException();
		}

		SecurityPermission
			aSecurityPermission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

		aSecurityPermission.Assert();

		uint
			nWaitState = (uint)nExpectedState;

		uint
			nCurrentState = 0;

		int
			nError = MCScmDll.MCardWaitForCardState( m_hMCardContext, nWaitState, out nCurrentState, (uint)nTimeout );

		// Written before the result checks, so callers get the state on the false path too.
		nActualState = (MCardTrackStates)nCurrentState;

		// This one driver code is reported as false instead of an exception.
		if (nError == unchecked( (int)0xA0100896 ) )
		{
			return false;
		}

		if (nError != 0)
		{
			throw new MCardException( (MCardErrorCode)nError );
		}

		return true;
	}
}

} // Galvira.SmartCard.MCard
