/*
 * Parses the first-generation activities transfer of a vehicle unit download and merges its
 * CurrentDateTime into the scan's reference date range. ValidateDetails reads the signed fields in
 * order from the node's position, with each repeated group preceded by its count, and then reads a
 * 128-byte signature. AddNodeDetails relies on CurrentDateTime from that parse and then verifies
 * the signature.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes.TREP
{
    /// <summary>
    /// TREP 02: Activities
    /// </summary>
    public class TREP02Node : TrepBsNode, ITrepX2
    {
        public TREP02Node()
            : base(DataStructureVersion.ASN_1_Gen1)
        { }

        public TimeReal CurrentDateTime { get; private set; }
        public uint OdometerValueMidnight { get; private set; }
        public int VuCardInsertionsWithdrawals { get; private set; }
        public List<VuCardIWRecord> VuCardIWRecordList { get; private set; }
        public int VuActivityChanges { get; private set; }
        public List<ActivityChangeInfo> VuActivityChangeInfoList { get; private set; }
        public int VuPlaceDailyWorkPeriods { get; private set; }
        public List<VuPlaceDailyWorkPeriodRecord> VuPlaceDailyWorkPeriodRecordList { get; private set; }
        public int VuSpecificConditions { get; private set; }
        public List<SpecificConditionRecord> VuSpecificConditionsList { get; private set; }

        public List<TimeReal> CurrentDateTimeList => new List<TimeReal> { CurrentDateTime };
        /// <summary>
        /// The stored odometer value is wrapped in a new INTEGER_U24 on each call; the GNSS,
        /// border-crossing and load/unload lists are always null for this node.
        /// </summary>
        public List<INTEGER_U24> OdometerValueMidnightRecordList => new List<INTEGER_U24> { new INTEGER_U24(OdometerValueMidnight) };
        public List<VuGnssAccumulatedDrivingRecord> GnssAccumulatedDrivingRecordList => null;
        public List<BorderCrossingRecord> VuBorderCrossingList => null;
        public List<LoadUnloadRecord> VuLoadUnloadRecordList => null;

        protected override bool ValidateDetails()
        {
            // If BsUtil.Check rejects the node, false is returned before anything is read, and
            // Text keeps its earlier value because it is only set after a full parse.
            if (!BsUtil.Check(this, 1, TREP_ActivitiesNode))
                return false;

            SignDataOffset = Pos;
            CurrentDateTime = new TimeReal(this);
            OdometerValueMidnight = (uint)new INTEGER_U24(this);
            // The card insertion, activity change and specific condition counts are two bytes (up
            // to 65535), and the place count is one byte (up to 255); each loop stops once
            // ParseError is set, so a list may be shorter than its count.
            VuCardInsertionsWithdrawals = (ushort)new INTEGER_U16(this);
            VuCardIWRecordList = new List<VuCardIWRecord>(VuCardInsertionsWithdrawals);
            for (int i = 0; i < VuCardInsertionsWithdrawals && !ParseError; i++)
            {
                VuCardIWRecordList.Add(new VuCardIWRecord(this, Gen));
            }
            VuActivityChanges = (ushort)new INTEGER_U16(this);
            VuActivityChangeInfoList = new List<ActivityChangeInfo>(VuActivityChanges);
            for (int i = 0; i < VuActivityChanges && !ParseError; i++)
            {
                VuActivityChangeInfoList.Add(new ActivityChangeInfo(this));
            }
            VuPlaceDailyWorkPeriods = (byte)new INTEGER_U8(this);
            VuPlaceDailyWorkPeriodRecordList = new List<VuPlaceDailyWorkPeriodRecord>(VuPlaceDailyWorkPeriods);
            for (int i = 0; i < VuPlaceDailyWorkPeriods && !ParseError; i++)
            {
                VuPlaceDailyWorkPeriodRecordList.Add(new VuPlaceDailyWorkPeriodRecord(this, Gen));
            }
            VuSpecificConditions = (ushort)new INTEGER_U16(this);
            VuSpecificConditionsList = new List<SpecificConditionRecord>(VuSpecificConditions);
            for (int i = 0; i < VuSpecificConditions && !ParseError; i++)
            {
                VuSpecificConditionsList.Add(new SpecificConditionRecord(this));
            }

            SignDataLength = Pos - SignDataOffset;
            Signature = new OCTET_STRING(this, 128);
            // Text is built last because ToString reads CurrentDateTime and OdometerValueMidnight,
            // giving the day as dd.MM.yyyy followed by something like km:123456.
            Text = $"TREP 02: Activities ({ToString()})";
            return true;
        }

        protected override bool AddNodeDetails(ScanData buffer)
        {
            log.Debug2($": storing logged date range to list: ");
            var refData = buffer.ReferenceData;
            // Widens the reference range to include CurrentDateTime: with a range from day 3 to
            // day 5 and CurrentDateTime on day 7, FirstDateTime stays day 3 and LastDateTime
            // becomes day 7.
            refData.FirstDateTime = (CurrentDateTime < refData.FirstDateTime) ? CurrentDateTime : refData.FirstDateTime;
            refData.LastDateTime = (CurrentDateTime > refData.LastDateTime) ? CurrentDateTime : refData.LastDateTime;
            // Unlike the overview node, this always overwrites the reference type with Activities.
            refData.Type = ReferenceTypes.Activities;
            log.Debug2(": " + $" date range: {buffer.ReferenceData.FirstDateTime} - {buffer.ReferenceData.LastDateTime}");
            VerifySignature(buffer);
            return true;
        }

        public override string ToString()
        {
            return $"{CurrentDateTime.DateValue.ToString("dd.MM.yyyy")} km:{OdometerValueMidnight}";
        }
    }
}
