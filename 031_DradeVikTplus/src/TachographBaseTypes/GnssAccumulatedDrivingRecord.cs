/*
 * GNSS accumulated driving (Annex 1C). Card (GNSSAccumulatedDrivingRecord): timeStamp (TimeReal),
 * gnssPlaceRecord (11 bytes; the authenticated 12-byte record from Gen2v2 on), vehicleOdometerValue
 * (3 bytes): 18 / 19 bytes. VU (VuGNSSADRecord): timeStamp, cardNumberAndGenDriverSlot,
 * cardNumberAndGenCodriverSlot (19 bytes each), the GNSS place record, vehicleOdometerValue:
 * 56 / 57 bytes.
 */
using System;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// Reads GNSS accumulated driving records field by field from the buffer cursor, in card form
    /// and in VU form; the VU form also carries the driver-slot and co-driver-slot card numbers.
    /// The generation passed in picks the authenticated place record from Gen2v2 on.
    /// VuGnssAccumulatedDrivingRecordArray reads a Gen2 record array of the VU form.
    /// </summary>
    public class GnssAccumulatedDrivingRecord
    {
        public TimeReal TimeStamp { get; }

        public GNSSPlaceRecord GnssPlaceRecord { get; }

        public uint VehicleOdometerValue { get; }

        public GnssAccumulatedDrivingRecord(IBsBuffer b, DataStructureVersion gen)
        {
            TimeStamp = new TimeReal(b);
            // Gen2v2 data holds the longer authenticated place record; reading the shorter one
            // there would shift the odometer value read after it.
            GnssPlaceRecord = gen >= DataStructureVersion.Gen2Version2 ? new GNSSPlaceAuthRecord(b) : new GNSSPlaceRecord(b);
            VehicleOdometerValue = new INTEGER_U24(b);
        }

        /// <summary>
        /// A time of 0 or 0xFFFFFFFF marks an unused slot of the card's cyclic buffer.
        /// </summary>
        public bool IsEmpty => TimeStamp.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{TimeStamp} {GnssPlaceRecord.GeoCoordinates} km:{VehicleOdometerValue}";
        }
    }

    public class VuGnssAccumulatedDrivingRecord
    {
        public TimeReal TimeStamp { get; }

        public FullCardNumberAndGeneration CardNumberDriverSlot { get; }

        public FullCardNumberAndGeneration CardNumberCodriverSlot { get; }

        public GNSSPlaceRecord GnssPlaceAuthRecord { get; }

        public uint VehicleOdometerValue { get; }

        /// <summary>
        /// Without a generation, the layout before Gen2v2 is read.
        /// </summary>
        public VuGnssAccumulatedDrivingRecord(IBsBuffer b)
            : this(b, DataStructureVersion.Gen2Version1)
        {
        }

        public VuGnssAccumulatedDrivingRecord(IBsBuffer b, DataStructureVersion gen)
        {
            TimeStamp = new TimeReal(b);
            // Driver slot first, then co-driver slot, as stored.
            CardNumberDriverSlot = new FullCardNumberAndGeneration(b, true);
            CardNumberCodriverSlot = new FullCardNumberAndGeneration(b, true);
            GnssPlaceAuthRecord = gen >= DataStructureVersion.Gen2Version2 ? new GNSSPlaceAuthRecord(b) : new GNSSPlaceRecord(b);
            VehicleOdometerValue = new INTEGER_U24(b);
        }

        public override string ToString()
        {
            return $"{TimeStamp} {CardNumberDriverSlot} {GnssPlaceAuthRecord.GeoCoordinates} km:{VehicleOdometerValue}";
        }
    }

    public sealed partial class VuGnssAccumulatedDrivingRecordArray
    {
        public VuGnssAccumulatedDrivingRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) =>
                new Tuple<VuGnssAccumulatedDrivingRecord, bool>(new VuGnssAccumulatedDrivingRecord(bsBuffer, gen), true))
        {
            // Runs after the base constructor has read the header, whose NoOfRecords and
            // RecordSize it uses.
            ReadRecords();
        }
    }
}
