/*
 * Reads one multi-purpose data record whose layout comes from the descriptor array of the parent
 * STREP 1b block, and exposes time, odometer and position values scaled from the raw integers.
 * Each known field is read only when its descriptor declares the expected size, and any bytes left
 * before the end of the record go into Rfu.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using System.Linq;

namespace TachoPlus.Parser
{
    public class MultiPurposeDataNode : Nodes.BsNode
    {
        public uint RecordIndex { get; private set; }
        public TimeReal TimeStamp { get; private set; }
        public MultiPurposeRecordOccurences AssignedOccurences { get; private set; }
        // in Kilometers
        private SIntD _hiresOdometer;
        /// <summary>
        /// Raw count times 0.005; for example, raw 200000 gives 1000 km.
        /// </summary>
        public float Odometer
        {
            get { return (uint)_hiresOdometer * 0.005f; }
        }
        public TimeReal PositionCapture { get; private set; }
        private SIntD _latitude;
        /// <summary>
        /// Raw value divided by 10^7, minus 210; for example, raw 2605000000 gives 260.5 - 210 =
        /// 50.5. Longitude uses the same scaling.
        /// </summary>
        public double Latitude
        {
            get { return (uint)_latitude / (double)10000000 - 210; }
        }
        private SIntD _longitude;
        public double Longitude
        {
            get { return (uint)_longitude / (double)10000000 - 210; }
        }
        public string KmlCoordinate { get; private set; }
        public OCTET_STRING Rfu { get; private set; }

        private MultiPurposeDataStructure[] _dataStructures;

        internal MultiPurposeDataNode(uint recordIndex, MultiPurposeDataStructure[] dataStructures)
        {
            RecordIndex = recordIndex;
            _dataStructures = dataStructures;
        }

        protected override bool ValidateDetails()
        {
            // Record length is the sum of all declared sizes, unknown ids included, so the record
            // ends there whatever is read below.
            var nextRecordPointer = Pos + _dataStructures.Sum(f => (int)f.SizeOfDataType);

            // Fields are read in this fixed order, not in descriptor order.
            if ((byte)_dataStructures.FirstOrDefault(f => f.DataId == SDataIdentification.TimeStamp).SizeOfDataType == 4)
            {
                TimeStamp = new TimeReal(this);
            }
            if ((byte)_dataStructures.FirstOrDefault(f => f.DataId == SDataIdentification.AssignedOccurences).SizeOfDataType == 4)
            {
                AssignedOccurences = (MultiPurposeRecordOccurences)(uint)new INTEGER_U32(this);
            }
            if ((byte)_dataStructures.FirstOrDefault(f => f.DataId == SDataIdentification.VehicleOdometer).SizeOfDataType == 4)
            {
                _hiresOdometer = new SIntD(this);
            }
            if ((byte)_dataStructures.FirstOrDefault(f => f.DataId == SDataIdentification.VehiclePosition).SizeOfDataType == 12)
            {
                PositionCapture = new TimeReal(this);
                _latitude = new SIntD(this);
                _longitude = new SIntD(this);
            }
            //for example unknow type as FF
            if (nextRecordPointer > Pos)
            {
                // Example: TimeStamp(4), VehicleOdometer(4) and an unknown id of size 2 give 10
                // bytes; 8 are read above and Rfu takes the last 2.
                Rfu = new OCTET_STRING(this, nextRecordPointer - Pos);
            }

            var coicidedInfo = System.Globalization.CultureInfo.InvariantCulture;
            KmlCoordinate = $"{Longitude.ToString("G", coicidedInfo)},{Latitude.ToString("G", coicidedInfo)},0";
            Text = $"{TimeStamp.ToDateTimeString()}  Odo: {Odometer.ToString("0.000")} ";
            // Coordinates go into Text only when both raw values are below 500 * 0x800000 =
            // 4194304000.
            if ((uint)_latitude < (uint)500 * 0x800000
                && (uint)_longitude < (uint)500 * 0x800000)
            {
                Text += $"  Geo Long: {Longitude.ToString("000.0000000")}  Lat: {Latitude.ToString("000.0000000")} ";
            }
            return true;
        }

    }
}
