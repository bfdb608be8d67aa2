using System;
using System.Linq;

namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Driver Shift Item received from service and now comming from the Tacho file store (View!)
	/// An instance is constructed from the shift from MemberedTachograph and from types stored in UploadDriverTima
	/// Constructor defines time split up to UploadDriverTima
	/// UploadDriverTima::SetShiftMinutes defines minutes of TiMa
	/// </summary>
	[Serializable]
	public class DriverDayShiftItem : DriverDayShiftBase
	{
		/// <summary>
		/// HasDriverDrive is the low bit, and the other flags sit in separate nibbles, so they can
		/// be combined freely.
		/// </summary>
		[Flags]
		public enum InfoFlags
		{
			None = 0,
			HasDriverDrive = 1,
			HasFerryTrain = 0x0010,			// can create short pause
			HasOutOfScope = 0x0020,			// can create end of emergent shift
			Skip = 0x0100,
			Error = 0x0200,
			IsRest = 0x1000,
		}

		public DriverDayShiftItem() { }

		public DriverDayShiftItem(long idDriver, int timezone, DateTime start, DateTime end)
			: base(idDriver, timezone, start, end) { }

		public InfoFlags FlagInfo { get; set; }

		public bool IsRest {
			get
			{
				// These getters test a single bit, so other flags set at the same time do not
				// affect the result.
				return (FlagInfo & InfoFlags.IsRest) > 0;
			}
			set
			{
				// The setter changes only the IsRest bit and leaves every other flag as it was.
				FlagInfo = value ? FlagInfo | InfoFlags.IsRest : FlagInfo & ~InfoFlags.IsRest;
			}
		}

		/// <summary>
		/// Skip can be out of scope or non document driver mode or bogus activities so they will be added only once
		/// </summary>
		public bool IsSkip
		{
			get
			{
				return (this.FlagInfo & InfoFlags.Skip) > 0;
			}
			set
			{
				this.FlagInfo = value ? (this.FlagInfo | InfoFlags.Skip) : (this.FlagInfo & ~InfoFlags.Skip);
			}
		}

		public bool IsError
		{
			get
			{
				return (this.FlagInfo & InfoFlags.Error) > 0;
			}
			set
			{
				this.FlagInfo = value ? (this.FlagInfo | InfoFlags.Error) : (this.FlagInfo & ~InfoFlags.Error);
			}
		}

		public bool HasDriverDrive
		{
			get
			{
				return (this.FlagInfo & InfoFlags.HasDriverDrive) > 0;
			}
			set
			{
				FlagInfo = value ? (this.FlagInfo | InfoFlags.HasDriverDrive) : (this.FlagInfo & ~InfoFlags.HasDriverDrive);
			}
		}

		public bool HasFerryTrain
		{
			get
			{
				return (this.FlagInfo & InfoFlags.HasFerryTrain) > 0;
			}
			set
			{
				FlagInfo = value ? (this.FlagInfo | InfoFlags.HasFerryTrain) : (this.FlagInfo & ~InfoFlags.HasFerryTrain);
			}
		}

		public bool HasOutOfScope
		{
			get
			{
				return (this.FlagInfo & InfoFlags.HasOutOfScope) > 0;
			}
			set
			{
				FlagInfo = value ? (this.FlagInfo | InfoFlags.HasOutOfScope) : (this.FlagInfo & ~InfoFlags.HasOutOfScope);
			}
		}

		/// <summary>
		/// Überschreibung der Objektmethode
		/// </summary>
		public override string ToString()
		{
			return string.Format("Drv:{0} {1} {2}", this.IdDriver.ToString("##### "), this.PeriodSumString(), this.FlagInfo);
		}
	}
}
