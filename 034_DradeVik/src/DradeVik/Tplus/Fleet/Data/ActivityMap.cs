/*
 * Byte bit flags for activity kinds, combined into one mask.
 */
using System;

namespace DradeVik.Tplus.Fleet.Data
{
	[Flags]
	public enum ActivityMap : byte
	{
		None = 0,
		Drive = 0x01,
		Work = 0x02,
		Standby = 0x04,
		ShortPause = 0x08,
		All = 0xff
	}
}
