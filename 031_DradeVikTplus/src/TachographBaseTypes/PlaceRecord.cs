/*
 * PlaceRecord (Annex 1B/1C): entryTime (TimeReal), entryTypeDailyWorkPeriod (1), dailyWorkPeriodCountry
 * (NationNumeric, 1), dailyWorkPeriodRegion (RegionNumeric, 1), vehicleOdometerValue (3): 10 bytes in
 * Gen1. Gen2 adds entryGNSSPlaceRecord (GNSSPlaceRecord, 21 bytes), Gen2v2 the authenticated
 * GNSSPlaceAuthRecord (22 bytes). Card and VU use the same layout.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class PlaceRecord
    {
        public TimeReal EntryTime { get; }

        public EntryTypeDailyWorkPeriod EntryTypeDailyWorkPeriod { get; }

        public Nation DailyWorkPeriodCountry { get; }

        public RegionNumeric DailyWorkPeriodRegion { get; }

        public uint VehicleOdometerValue { get; }

        /// <summary>
        /// Gen2 only (a GNSSPlaceAuthRecord from Gen2v2 on); null in Gen1 data.
        /// </summary>
        public GNSSPlaceRecord EntryGNSSPlaceRecord { get; }

        public PlaceRecord(IBsBuffer b, bool isGen2)
            : this(b, isGen2 ? DataStructureVersion.Gen2Version1 : DataStructureVersion.Gen1, false)
        {
        }

        public PlaceRecord(IBsBuffer b, DataStructureVersion gen, bool isVu)
        {
            EntryTime = new TimeReal(b);
            EntryTypeDailyWorkPeriod = (EntryTypeDailyWorkPeriod)(byte)new INTEGER_U8(b);
            DailyWorkPeriodCountry = (Nation)(byte)new INTEGER_U8(b);
            DailyWorkPeriodRegion = (RegionNumeric)(byte)new INTEGER_U8(b);
            VehicleOdometerValue = new INTEGER_U24(b);
            if (gen >= DataStructureVersion.Gen2Version2)
            {
                EntryGNSSPlaceRecord = new GNSSPlaceAuthRecord(b);
            }
            else if (gen >= DataStructureVersion.Gen2Version1)
            {
                EntryGNSSPlaceRecord = new GNSSPlaceRecord(b);
            }
        }

        /// <summary>
        /// An unused entry of the cyclic card buffer: no entry time.
        /// </summary>
        public bool IsEmpty => EntryTime.IsEmptyOrInvalid;

        public override string ToString()
        {
            return $"{EntryTime} {EntryTypeDailyWorkPeriod} {DailyWorkPeriodCountry} {DailyWorkPeriodRegion} km:{VehicleOdometerValue} {EntryGNSSPlaceRecord}";
        }
    }
}
