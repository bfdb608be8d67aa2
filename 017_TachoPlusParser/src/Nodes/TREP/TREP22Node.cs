/*
 * Parses the activities block tagged 0x22 of a second-generation vehicle unit download.
 * ValidateDetails checks the tag, reads seven record arrays inside the signed range and then the
 * signature record. AddNodeDetails widens the buffer's shared date range with the downloaded day,
 * marks the reference type as VD and verifies the signature. The properties are views over the
 * arrays and read Records or GetLastRecord without null checks, so they assume ValidateDetails has
 * run.
 */
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    public class TREP22Node : TrepBsNode, ITrepX2
    {
        public TREP22Node() : base(DataStructureVersion.G2) { }
        public TimeRealRecordArray DateOfDayDownloadedRecordArray { get; private set; }
        public OdometerValueMidnightRecordArray OdometerValueMidnightRecordArray { get; private set; }
        public VuCardIWRecordArray VuCardIWRecordArray { get; private set; }
        public VuActivityDailyRecordArray VuActivityChangeInfoArray { get; private set; }
        public VuPlaceDailyWorkPeriodRecordArray VuPlaceDailyWorkPeriodRecordArray { get; private set; }
        public VuGnssAccumulatedDrivingRecordArray VuGnssAccumulatedDrivingRecordArray { get; private set; }
        public SpecificConditionRecordArray VuSpecificConditionRecordArray { get; private set; }

        public List<TimeReal> CurrentDateTimeList => DateOfDayDownloadedRecordArray.Records;
        public TimeReal CurrentDateTime => DateOfDayDownloadedRecordArray.GetLastRecord();
        public List<INTEGER_U24> OdometerValueMidnightRecordList => OdometerValueMidnightRecordArray.Records;
        /// <summary>
        /// Takes the last 24-bit midnight odometer record and converts it to uint through the
        /// explicit conversion on INTEGER_U24.
        /// </summary>
        public uint OdometerValueMidnight => (uint)OdometerValueMidnightRecordArray.GetLastRecord();
        public List<VuCardIWRecord> VuCardIWRecordList => VuCardIWRecordArray.Records;
        public List<ActivityChangeInfo> VuActivityChangeInfoList => VuActivityChangeInfoArray.Records;
        public List<VuPlaceDailyWorkPeriodRecord> VuPlaceDailyWorkPeriodRecordList => VuPlaceDailyWorkPeriodRecordArray.Records;
        public List<VuGnssAccumulatedDrivingRecord> GnssAccumulatedDrivingRecordList => VuGnssAccumulatedDrivingRecordArray.Records;
        public List<SpecificConditionRecord> VuSpecificConditionsList => VuSpecificConditionRecordArray.Records;
        /// <summary>
        /// Always null for this node: no border crossing or load/unload records are read here.
        /// </summary>
        public List<BorderCrossingRecord> VuBorderCrossingList => null;
        public List<LoadUnloadRecord> VuLoadUnloadRecordList => null;

        protected override bool ValidateDetails()
        {
            if (!BsUtil.Check(this, 1, 0x22)) return false;

            // The signed range starts right after the tag check, so unlike the 0x21 block no
            // certificates come before it.
            SignDataOffset = Pos;

           DateOfDayDownloadedRecordArray = new TimeRealRecordArray(this);
            OdometerValueMidnightRecordArray = new OdometerValueMidnightRecordArray(this);
            VuCardIWRecordArray = new VuCardIWRecordArray(this, Gen);
            VuActivityChangeInfoArray = new VuActivityDailyRecordArray(this);
            VuPlaceDailyWorkPeriodRecordArray = new VuPlaceDailyWorkPeriodRecordArray(this, Gen);
            VuGnssAccumulatedDrivingRecordArray = new VuGnssAccumulatedDrivingRecordArray(this, Gen);
            VuSpecificConditionRecordArray = new SpecificConditionRecordArray(this);

            SignDataLength = Pos - SignDataOffset;
            SignatureRecordArray = new SignatureRecordArray(this);
            // Set last because ToString reads the downloaded date and midnight odometer, which
            // exist only after the arrays are parsed.
            Text = $"TREP 22: Activities ({this.ToString()})";
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            log.Debug2(": storing logged date range to list: ");
            ReferenceData rd = buffer.ReferenceData;
            TimeReal reportedDateTime = DateOfDayDownloadedRecordArray.GetLastRecord();
            // Widens rather than replaces the range: with a range of day 5 to day 7 and a
            // downloaded day 9, FirstDateTime stays day 5 and LastDateTime becomes day 9.
            rd.FirstDateTime =
                ((DateTime)reportedDateTime < rd.FirstDateTime ? (DateTime)reportedDateTime : rd.FirstDateTime);
            rd.LastDateTime =
                ((DateTime)reportedDateTime > rd.LastDateTime ? (DateTime)reportedDateTime : rd.LastDateTime);

            // Set unconditionally, so a DDDFile type is overwritten here, unlike in the 0x21
            // block.
            rd.Type = ReferenceTypes.VD;
            log.Debug2(
                $":  date range: {buffer.ReferenceData.FirstDateTime} - {buffer.ReferenceData.LastDateTime}");
            VerifySignature(buffer);
            return true;
        }

        /// <summary>
        /// Formats the downloaded day as dd.MM.yyyy followed by km and the midnight odometer, e.g.
        /// an odometer of 123456 ends the text with km:123456.
        /// </summary>
        public override string ToString() =>
            $"{DateOfDayDownloadedRecordArray.GetLastRecord().DateValue.ToString("dd.MM.yyyy")} km:{OdometerValueMidnight}";
    }
}
