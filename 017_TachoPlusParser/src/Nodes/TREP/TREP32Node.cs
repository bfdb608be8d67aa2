/*
 * Reads a Gen2V2 daily activity transfer, in which every record array from the downloaded day's
 * date to the load/unload records lies inside the signed block. ValidateDetails reads the nine
 * arrays in a fixed order from the node's own position, each reading its bytes in turn. It then
 * records the signed length, reads the signature and labels the node using ToString.
 * AddNodeDetails folds the downloaded day into the ScanData reference date range, sets the
 * reference type to ControlCard and verifies the signature. The accessors have no null checks, so
 * they need a successful ValidateDetails first.
 */
using System;
using Enums = DradeVik.Tplus.TachographBaseTypes.Enums;
using System.Collections.Generic;
using DradeVik.Tplus.TachographBaseTypes;
using GaltaFen.DataContract;
using TachoPlus.Parser.Nodes;

namespace TachoPlus.Parser.Nodes.TREP
{
    public class TREP32Node : TrepBsNode, ITrepX2
    {

        public TimeRealRecordArray DateOfDayDownloadedRecordArray { get; private set; }
        public OdometerValueMidnightRecordArray OdometerValueMidnightRecordArray { get; private set; }
        public VuCardIWRecordArray VuCardIWRecordArray { get; private set; }
        /// <summary>
        /// Typed as VuActivityDailyRecordArray; its Records are ActivityChangeInfo items, exposed
        /// through VuActivityChangeInfoList.
        /// </summary>
        public VuActivityDailyRecordArray VuActivityChangeInfoArray { get; private set; }
        public VuPlaceDailyWorkPeriodRecordArray VuPlaceDailyWorkPeriodRecordArray { get; private set; }
        public VuGnssAccumulatedDrivingRecordArray VuGnssAccumulatedDrivingRecordArray { get; private set; }
        public SpecificConditionRecordArray VuSpecificConditionRecordArray { get; private set; }
        public VuBorderCrossingRecordArray VuBorderCrossingRecordArray { get; private set; }
        public VuLoadUnloadRecordArray VuLoadUnloadRecordArray { get; private set; }


        public List<TimeReal> CurrentDateTimeList
        {
            get { return DateOfDayDownloadedRecordArray.Records; }
        }
        public TimeReal CurrentDateTime
        {
            get { return DateOfDayDownloadedRecordArray.GetLastRecord(); }
        }

        public List<INTEGER_U24> OdometerValueMidnightRecordList
        {
            get { return OdometerValueMidnightRecordArray.Records; }
        }

        /// <summary>
        /// The array's records are INTEGER_U24 values, while this returns the last one as UInt32.
        /// </summary>
        public UInt32 OdometerValueMidnight
        {
            get { return OdometerValueMidnightRecordArray.GetLastRecord(); }
        }

        public List<VuCardIWRecord> VuCardIWRecordList
        {
            get { return VuCardIWRecordArray.Records; }
        }

        public List<ActivityChangeInfo> VuActivityChangeInfoList
		{
			get { return VuActivityChangeInfoArray.Records; }
		}

		public List<VuPlaceDailyWorkPeriodRecord> VuPlaceDailyWorkPeriodRecordList
        {
            get { return VuPlaceDailyWorkPeriodRecordArray.Records; }
        }

        public List<VuGnssAccumulatedDrivingRecord> GnssAccumulatedDrivingRecordList
        {
            get { return VuGnssAccumulatedDrivingRecordArray.Records; }
        }

        public List<SpecificConditionRecord> VuSpecificConditionsList
        {
            get { return VuSpecificConditionRecordArray.Records; }
        }

        public List<BorderCrossingRecord> VuBorderCrossingList
        {
            get { return VuBorderCrossingRecordArray.Records; }
        }

        public List<LoadUnloadRecord> VuLoadUnloadRecordList
        {
            get { return VuLoadUnloadRecordArray.Records; }
        }

        public TREP32Node() : base(Enums.DataStructureVersion.Gen2V2)
		{
		}

		protected override bool ValidateDetails()
        {
            // SignDataOffset is captured directly after the check, so nothing is read between the
            // check and the start of the signed block.
            if (!BsUtil.Check(this, 1, 50)) return false;

            // Start of signed data
            SignDataOffset = Pos;

            // DateOfDayDownloadedRecordArray
            DateOfDayDownloadedRecordArray = new TimeRealRecordArray(this);

            // OdometerValueMidnightRecordArray
            OdometerValueMidnightRecordArray = new OdometerValueMidnightRecordArray(this);

            // VuCardIWRecordArray
            VuCardIWRecordArray = new VuCardIWRecordArray(this, Gen);

			// VuActivityChangeInfoArray
			VuActivityChangeInfoArray = new VuActivityDailyRecordArray(this);

            // VuPlaceDailyWorkPeriodRecordArray
            VuPlaceDailyWorkPeriodRecordArray = new VuPlaceDailyWorkPeriodRecordArray(this, Gen);

            // VuGnssAccumulatedDrivingRecordArray
            VuGnssAccumulatedDrivingRecordArray = new VuGnssAccumulatedDrivingRecordArray(this, Gen);

            // VuSpecificConditionRecordArray
            VuSpecificConditionRecordArray = new SpecificConditionRecordArray(this);

            // VuBorderCrossingRecordArray
            VuBorderCrossingRecordArray = new VuBorderCrossingRecordArray(this, Gen);

            // VuLoadUnloadRecordArray
            VuLoadUnloadRecordArray = new VuLoadUnloadRecordArray(this, Gen);

            // The length covers all nine arrays above, and the signature is read from where they
            // end.
            SignDataLength = Pos - SignDataOffset;
            SignatureRecordArray = new SignatureRecordArray(this);

            // The label is set only after parsing succeeds, since ToString needs the date and
            // odometer arrays to be assigned.
            Text = "TREP 32: Activities (" + ToString() + ")";
            return true;
		}

		/// <summary>
		/// Widens the reference range to include the downloaded day, using TimeReal's &lt; and &gt;
		/// operators. For example, with FirstDateTime at day 10 and LastDateTime at day 12, a
		/// download for day 14 leaves FirstDateTime as it is and moves LastDateTime to day 14,
		/// while day 11 changes neither. The type becomes ControlCard even for a workshop-card
		/// reference.
		/// </summary>
		protected override bool AddNodeDetails(ScanData buffer)
		{
			log.Debug2(": storing logged date range to list: ");

			ReferenceData rd = buffer.ReferenceData;
			TimeReal dateReal = DateOfDayDownloadedRecordArray.GetLastRecord();
			rd.FirstDateTime = dateReal < rd.FirstDateTime ? dateReal : rd.FirstDateTime;
			rd.LastDateTime = dateReal > rd.LastDateTime ? dateReal : rd.LastDateTime;
			rd.Type = ReferenceTypes.ControlCard;

			log.Debug2(":  date range: " + buffer.ReferenceData.FirstDateTime.ToString() + " - " + buffer.ReferenceData.LastDateTime.ToString());
			VerifySignature(buffer);
			return true;
		}

		/// <summary>
		/// Formats the downloaded day as dd.MM.yyyy, followed by " km:" and the midnight odometer
		/// value. It throws if called before the arrays are set.
		/// </summary>
		public override string ToString()
		{
			return String.Format("{0} km:{1}", DateOfDayDownloadedRecordArray.GetLastRecord().DateValue.ToString("dd.MM.yyyy"), OdometerValueMidnight);
		}
	}
}
