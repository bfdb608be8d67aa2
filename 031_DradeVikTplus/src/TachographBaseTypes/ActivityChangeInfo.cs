/*
 * ActivityChangeInfo (Annex 1B/1C), 2 bytes 'scpaattttttttttt': s slot (0 driver, 1 co-driver),
 * c driving status (0 single, 1 crew) when the card is inserted, p card status (0 inserted,
 * 1 not inserted), aa activity (0 break/rest, 1 availability, 2 work, 3 driving), t the time of the
 * change in minutes after 00:00 UTC. The Activitiy* enums hold the top five bits shifted down by 11.
 * VuActivityDailyRecordArray is the Gen2 record array of it (TREP 22/32).
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class ActivityChangeInfo
    {
        public const int SIZE = 2;

        public ushort Bitmap { get; }

        public ActivityChangeInfo(IBsBuffer b)
        {
            Bitmap = new INTEGER_U16(b);
        }

        private byte TopBits => (byte)(Bitmap >> 11);

        public ActivitiySlot Slot => (ActivitiySlot)(TopBits & (byte)ActivitiySlot.Mask);

        public ActivitiyVehicleGuidance DrivingStatus => (ActivitiyVehicleGuidance)(TopBits & (byte)ActivitiyVehicleGuidance.Mask);

        public ActivitiyCardStatus CardStatus => (ActivitiyCardStatus)(TopBits & (byte)ActivitiyCardStatus.Mask);

        public ActivitiyType Activity => (ActivitiyType)(TopBits & (byte)ActivitiyType.Mask);

        /// <summary>
        /// Minutes after midnight (UTC) of the change.
        /// </summary>
        public int Minutes => Bitmap & 0x07FF;

        public TimeSpan Time => TimeSpan.FromMinutes(Minutes);

        public override string ToString()
        {
            return $"{Time:hh\\:mm} {Slot} {DrivingStatus} {CardStatus} {Activity}";
        }
    }

    public sealed class VuActivityDailyRecordArray : RecordArray<ActivityChangeInfo>
    {
        public VuActivityDailyRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<ActivityChangeInfo, bool>(new ActivityChangeInfo(bsBuffer), true))
        {
            ReadRecords();
        }
    }
}
