/*
 * Border crossings and load/unload operations (Annex 1C, Gen2v2). Card records:
 * CardBorderCrossingRecord = countryLeft, countryEntered (NationNumeric, 1 byte each),
 * gnssPlaceAuthRecord (12), vehicleOdometerValue (3): 17 bytes; CardLoadUnloadRecord = timeStamp
 * (TimeReal), operationType (1), gnssPlaceAuthRecord, vehicleOdometerValue: 20 bytes. The VU records
 * carry the card numbers and generations of both slots (19 bytes each) as well: first in a border
 * crossing (55 bytes), after the operation type in a load/unload record (58 bytes).
 */
using System;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// One border crossing, read field by field from the buffer's cursor. The same class serves
    /// card and VU records; isVu decides whether the two slot card numbers come first.
    /// </summary>
    public class BorderCrossingRecord
    {
        /// <summary>
        /// Set only when isVu is true; stays null for a card record, as does the co-driver slot
        /// below.
        /// </summary>
        public FullCardNumberAndGeneration CardNumberAndGenDriverSlot { get; }

        public FullCardNumberAndGeneration CardNumberAndGenCoDriverSlot { get; }

        public Nation CountryLeft { get; }

        public Nation CountryEntered { get; }

        public GNSSPlaceAuthRecord GnssPlaceAuth { get; }

        public uint VehicleOdometerValue { get; }

        /// <summary>
        /// The order of the reads is the byte layout: 38 bytes of slot card numbers (VU only), then
        /// 1 + 1 + 12 + 3. That gives 17 bytes on a card and 55 in a VU. Moving any line misreads
        /// every field after it.
        /// </summary>
        public BorderCrossingRecord(IBsBuffer b, DataStructureVersion gen, bool isVu)
        {
            if (isVu)
            {
                CardNumberAndGenDriverSlot = new FullCardNumberAndGeneration(b, true);
                CardNumberAndGenCoDriverSlot = new FullCardNumberAndGeneration(b, true);
            }
            CountryLeft = (Nation)(byte)new INTEGER_U8(b);
            CountryEntered = (Nation)(byte)new INTEGER_U8(b);
            GnssPlaceAuth = new GNSSPlaceAuthRecord(b);
            VehicleOdometerValue = new INTEGER_U24(b);
        }

        /// <summary>
        /// A border crossing has no time field of its own, so its time is the GNSS record's time
        /// stamp.
        /// </summary>
        public TimeReal TimeStamp => GnssPlaceAuth.TimeStamp;

        /// <summary>
        /// Whether this is an unused entry is judged by the GNSS record alone.
        /// </summary>
        public bool IsEmpty => GnssPlaceAuth.IsEmpty;

        public override string ToString()
        {
            return $"{GnssPlaceAuth.TimeStamp} {CountryLeft} -> {CountryEntered} km:{VehicleOdometerValue}";
        }
    }

    public class LoadUnloadRecord
    {
        public TimeReal TimeStamp { get; }

        public OperationType OperationType { get; }

        public FullCardNumberAndGeneration CardNumberAndGenDriverSlot { get; }

        public FullCardNumberAndGeneration CardNumberAndGenCoDriverSlot { get; }

        public GNSSPlaceAuthRecord GnssPlaceAuth { get; }

        public uint VehicleOdometerValue { get; }

        /// <summary>
        /// Unlike a border crossing, the time stamp and operation type come before the VU card
        /// numbers: 4 + 1 + 38 + 12 + 3 = 58 bytes in a VU, 4 + 1 + 12 + 3 = 20 on a card.
        /// </summary>
        public LoadUnloadRecord(IBsBuffer b, DataStructureVersion gen, bool isVu)
        {
            TimeStamp = new TimeReal(b);
            OperationType = (OperationType)(byte)new INTEGER_U8(b);
            if (isVu)
            {
                CardNumberAndGenDriverSlot = new FullCardNumberAndGeneration(b, true);
                CardNumberAndGenCoDriverSlot = new FullCardNumberAndGeneration(b, true);
            }
            GnssPlaceAuth = new GNSSPlaceAuthRecord(b);
            VehicleOdometerValue = new INTEGER_U24(b);
        }

        /// <summary>
        /// Emptiness here rests on the record's own time stamp, not on the GNSS record.
        /// </summary>
        public bool IsEmpty => TimeStamp.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{TimeStamp} {OperationType} km:{VehicleOdometerValue}";
        }
    }

    /// <summary>
    /// ReadRecords runs in the constructor, so the records are parsed as soon as the array is
    /// built. Each one is made by the factory as a VU border crossing, using the generation
    /// captured from the constructor, and is handed back paired with true.
    /// </summary>
    public sealed class VuBorderCrossingRecordArray : RecordArray<BorderCrossingRecord>
    {
        public VuBorderCrossingRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<BorderCrossingRecord, bool>(new BorderCrossingRecord(bsBuffer, gen, true), true))
        {
            ReadRecords();
        }
    }

    /// <summary>
    /// Built in the same way as VuBorderCrossingRecordArray, but each record is a VU load/unload
    /// record.
    /// </summary>
    public sealed class VuLoadUnloadRecordArray : RecordArray<LoadUnloadRecord>
    {
        public VuLoadUnloadRecordArray(IBsBuffer buffer, DataStructureVersion gen)
            : base(buffer, (bsBuffer, size) => new Tuple<LoadUnloadRecord, bool>(new LoadUnloadRecord(bsBuffer, gen, true), true))
        {
            ReadRecords();
        }
    }
}
