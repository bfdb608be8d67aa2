/*
 * Carries an MCard driver error code so callers can branch on ErrorCode, as the terminal's command
 * handlers do.
 */
using System;

namespace Galvira.SmartCard.MCard
{

/// <summary>
/// Summary description for MCardException.
/// </summary>

public sealed class
MCardException : ApplicationException
{
	private MCardErrorCode
		m_nErrorCode;

	public MCardErrorCode
	ErrorCode
	{
		get
		{
			return m_nErrorCode;
		}
	}

	public
	MCardException( MCardErrorCode nErrorCode )
	{
		m_nErrorCode = nErrorCode;
	}
}

} // Galvira.SmartCard.MCard
