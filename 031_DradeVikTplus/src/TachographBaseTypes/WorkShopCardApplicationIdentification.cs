/*
 * Reads a workshop card's storage sizes: how many events, faults, vehicle, place and calibration
 * records the card holds, and for Gen2 also GNSS, specific condition and vehicle unit records. It
 * also reads the activity structure length. The layout depends on the generation, so the caller's
 * isGen2 must match the card data, or every later field is read from the wrong position.
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    public partial class WorkshopCardApplicationIdentification
    {
        /// <summary>
        /// Indicates whether this instance is generation 2.
        /// </summary>
        public bool IsGen2 { get; }

        public byte NoOfEventsPerType { get; }
        public byte NoOfFaultsPerType { get; }
        public ushort ActivityStructureLength { get; }
        public ushort NoOfCardVehicleRecords { get; }
        public ushort NoOfCardPlaceRecords { get; }

        /// <summary>
        /// Used as number of calibration records in gen1 and gen2
        /// </summary>
        public ushort NoOfCalibrationRecords { get; }

        public ushort NoOfGNSSADRecords { get; }
        public ushort NoOfSpecificConditionRecords { get; }
        public ushort NoOfCardVehicleUnitRecords { get; }

        public WorkshopCardApplicationIdentification(IBsBuffer b, bool isGen2)
        {
            this.IsGen2 = isGen2;
            this.NoOfEventsPerType = (byte)new INTEGER_U8(b);
            this.NoOfFaultsPerType = (byte)new INTEGER_U8(b);
            this.ActivityStructureLength = (ushort)new INTEGER_U16(b);
            this.NoOfCardVehicleRecords = (ushort)new INTEGER_U16(b);

            // Gen2 reads all five remaining counts as INTEGER_U16. Gen1 reads only the place and
            // calibration counts, as INTEGER_U8 widened to ushort, and sets the other three to 0
            // without reading.
            if (isGen2)
            {
                this.NoOfCardPlaceRecords = (ushort)new INTEGER_U16(b);
                this.NoOfCalibrationRecords = (ushort)new INTEGER_U16(b);
                this.NoOfGNSSADRecords = (ushort)new INTEGER_U16(b);
                this.NoOfSpecificConditionRecords = (ushort)new INTEGER_U16(b);
                this.NoOfCardVehicleUnitRecords = (ushort)new INTEGER_U16(b);
            }
            else
            {
                this.NoOfCardPlaceRecords = (byte)new INTEGER_U8(b);
                this.NoOfCalibrationRecords = (byte)new INTEGER_U8(b);

                this.NoOfGNSSADRecords = (ushort)new INTEGER_U16(0);
                this.NoOfSpecificConditionRecords = (ushort)new INTEGER_U16(0);
                this.NoOfCardVehicleUnitRecords = (ushort)new INTEGER_U16(0);
            }
        }

        /// <summary>
        /// Lists only the counts common to both generations; the GNSS, specific condition and
        /// vehicle unit counts are not shown.
        /// </summary>
        public override string ToString()
        {
            return $"StorageSizes: Events {this.NoOfEventsPerType}, Faults {this.NoOfFaultsPerType}, Activity {this.ActivityStructureLength}, Vehicle {this.NoOfCardVehicleRecords}, Place {this.NoOfCardPlaceRecords}, Calibration {this.NoOfCalibrationRecords}";
        }
    }
}
