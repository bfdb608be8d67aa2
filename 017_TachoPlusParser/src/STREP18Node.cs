/*
 * Parses the record block tagged 0x18 into vehicle-stop records. A 16-bit count is followed by
 * that many records, each a time and a high-resolution distance. Unlike the sibling blocks, any
 * exception thrown while reading the records makes validation return false. AddNodeDetails only
 * tags the scan data's reference type as BS.
 */
namespace TachoPlus.Parser
{
    using System.Collections.Generic;
    using DradeVik.Tplus;
    using DradeVik.Tplus.TachographBaseTypes;

    /// <summary>
    /// DataAtVehicleStop
    /// </summary>
    public class STREP18Node : TachoPlus.Parser.Nodes.BsNode
    {

        public int NoOfDataAtVehicleStopRecords { get; private set; }
        public List<DataAtVehicleStopRecord> DataAtVehicleStopRecordList { get; private set; }

        protected override bool ValidateDetails()
        {
            this.Text = "STREP 18: DataAtVehicleStop";
            if (!this.Check(1, 0x18))
            {
                return false;
            }
            this.NoOfDataAtVehicleStopRecords = new INTEGER_U16(this);
            int i=0;
            // An exception during list creation or record reading is swallowed, and the block is
            // reported as invalid.
            try
            {
                this.DataAtVehicleStopRecordList = new List<DataAtVehicleStopRecord>(this.NoOfDataAtVehicleStopRecords);
                // Reading also stops without an exception once ParseError is set, and in that case
                // true is still returned.
                for (; i < this.NoOfDataAtVehicleStopRecords && !this.ParseError; i++)
                {
                    this.DataAtVehicleStopRecordList.Add(new DataAtVehicleStopRecord(this));
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        protected override bool AddNodeDetails(ScanData buffer)
        {
            buffer.ReferenceData.Type = GaltaFen.DataContract.ReferenceTypes.BS;
            return true;
        }
    }
    /// <summary>
    /// DataAtVehicleStopRecordArray
    /// </summary>
    public class DataAtVehicleStopRecord
    {
        public string Name { get; private set; }
        public System.DateTime DateAndTime { get; private set; }
        public HighResolutionDistance HighResolutionTotalVehicleDistance { get; private set; }
        public DataAtVehicleStopRecord(IBsBuffer buffer)
        {
            // The TimeReal is converted implicitly to a DateTime, and the distance is then read
            // from the same buffer.
            this.DateAndTime = new TimeReal(buffer);
            this.HighResolutionTotalVehicleDistance = new HighResolutionDistance(buffer);
        }
        public override string ToString()
        {
            // The output takes the form "<date/time> Km: <distance>", using the default formatting
            // of each value.
            return string.Format("{0} Km: {1}", this.DateAndTime, this.HighResolutionTotalVehicleDistance);
        }
    }

}
