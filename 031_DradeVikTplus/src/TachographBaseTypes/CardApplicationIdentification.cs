/*
 * EF Application_Identification (0501) and Application_Identification_V2 (0525), Annex 1B/1C.
 * ApplicationIdentification: typeOfTachographCardId (EquipmentType, 1 byte) and cardStructureVersion
 * (2 bytes 'aabb': aa 00 for Gen1 cards, 01 for Gen2; bb the minor version, 01 and up from Gen2v2).
 * The card kind decides what follows: the storage sizes of a driver card (7 bytes Gen1, 14 bytes
 * Gen2), the number of control activity records of a control card or of company activity records
 * of a company card (2 bytes each). The V2 file (Gen2v2 cards) holds the sizes of the records that
 * came with that version.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// Reads three bytes: the card type, then the two-byte structure version with the major version
    /// in the high byte.
    /// </summary>
    public class ApplicationIdentification
    {
        public EquipmentType TypeOfTachographCardId { get; }

        public ushort CardStructureVersion { get; }

        public ApplicationIdentification(IBsBuffer b)
        {
            TypeOfTachographCardId = (EquipmentType)(byte)new INTEGER_U8(b);
            CardStructureVersion = new INTEGER_U16(b);
        }

        /// <summary>
        /// The data generation the card structure version stands for.
        /// </summary>
        public DataStructureVersion CardStructure
        {
            // Example: 0x0000 has major 0 and gives Gen1; 0x0100 has major 1, minor 0 and gives
            // Gen2Version1; 0x0101 has minor 1 and gives Gen2Version2. Any major other than 0
            // counts as Gen2, and any nonzero minor under it as Gen2Version2.
            get
            {
                int major = CardStructureVersion >> 8;
                int minor = CardStructureVersion & 0xFF;
                if (major == 0)
                {
                    return DataStructureVersion.Gen1;
                }
                return minor == 0 ? DataStructureVersion.Gen2Version1 : DataStructureVersion.Gen2Version2;
            }
        }

        public override string ToString()
        {
            // Writes the version as two hex pairs, so 0x0101 shows as "01.01" followed by the
            // generation in brackets.
            return $"{TypeOfTachographCardId} {CardStructureVersion >> 8:X2}.{CardStructureVersion & 0xFF:X2} ({CardStructure})";
        }
    }

    /// <summary>
    /// The byte layout depends on the generation the caller passes in. Nothing in these bytes tells
    /// the class which one it has, so a wrong generation misreads the sizes.
    /// </summary>
    public class DriverCardApplicationIdentification
    {
        public byte NoOfEventsPerType { get; }
        public byte NoOfFaultsPerType { get; }
        public ushort ActivityStructureLength { get; }
        public ushort NoOfCardVehicleRecords { get; }
        public ushort NoOfCardPlaceRecords { get; }

        /// <summary>
        /// Gen2 only; 0 for Gen1 cards.
        /// </summary>
        public ushort NoOfGNSSADRecords { get; }
        public ushort NoOfSpecificConditionRecords { get; }
        public ushort NoOfCardVehicleUnitRecords { get; }

        /// <summary>
        /// Gen1 reads 1 + 1 + 2 + 2 + 1 = 7 bytes. Gen2 reads the place count as two bytes and adds
        /// three more counts: 1 + 1 + 2 + 2 + 2 + 2 + 2 + 2 = 14. The test compares enum values, so
        /// every generation at or above Gen2Version1 takes the 14-byte path.
        /// </summary>
        public DriverCardApplicationIdentification(IBsBuffer b, DataStructureVersion gen)
        {
            NoOfEventsPerType = new INTEGER_U8(b);
            NoOfFaultsPerType = new INTEGER_U8(b);
            ActivityStructureLength = new INTEGER_U16(b);
            NoOfCardVehicleRecords = new INTEGER_U16(b);
            if (gen >= DataStructureVersion.Gen2Version1)
            {
                NoOfCardPlaceRecords = new INTEGER_U16(b);
                NoOfGNSSADRecords = new INTEGER_U16(b);
                NoOfSpecificConditionRecords = new INTEGER_U16(b);
                NoOfCardVehicleUnitRecords = new INTEGER_U16(b);
            }
            else
            {
                // In Gen1 the place count is a single byte, widened into the ushort. The three
                // Gen2-only counts stay 0.
                NoOfCardPlaceRecords = new INTEGER_U8(b);
            }
        }

        public override string ToString()
        {
            // Only the counts both generations share are printed.
            return $"StorageSizes: Events {NoOfEventsPerType}, Faults {NoOfFaultsPerType}, Activity {ActivityStructureLength}, Vehicle {NoOfCardVehicleRecords}, Place {NoOfCardPlaceRecords}";
        }
    }

    /// <summary>
    /// Two bytes: how many control activity records the card holds. Nothing here checks the card
    /// type, so this class must be used only where a control card is known.
    /// </summary>
    public class ControlCardApplicationIdentification
    {
        public ushort NoOfControlActivityRecords { get; }

        public ControlCardApplicationIdentification(IBsBuffer b)
        {
            NoOfControlActivityRecords = new INTEGER_U16(b);
        }

        public override string ToString()
        {
            return $"StorageSizes: ControlActivity {NoOfControlActivityRecords}";
        }
    }

    /// <summary>
    /// Two bytes: how many company activity records the card holds. The card type is not checked
    /// here either.
    /// </summary>
    public class CompanyCardApplicationIdentification
    {
        public ushort NoOfCompanyActivityRecords { get; }

        public CompanyCardApplicationIdentification(IBsBuffer b)
        {
            NoOfCompanyActivityRecords = new INTEGER_U16(b);
        }

        public override string ToString()
        {
            return $"StorageSizes: CompanyActivity {NoOfCompanyActivityRecords}";
        }
    }

    /// <summary>
    /// Application_Identification_V2 of any card kind: the length of the data that follows and the
    /// range of the VU configuration length, common to all.
    /// </summary>
    public interface IApplicationIdentificationV2
    {
        /// <summary>
        /// Every implementation reads this first, before any count specific to the card kind.
        /// </summary>
        ushort LengthOfFollowingData { get; }

        ushort VuConfigurationLengthRange { get; }
    }

    /// <summary>
    /// Ten bytes: five two-byte counts read in layout order, from LengthOfFollowingData first to
    /// the VU configuration range last.
    /// </summary>
    public class DriverCardApplicationIdentificationV2 : IApplicationIdentificationV2
    {
        public ushort LengthOfFollowingData { get; }
        public ushort NoOfBorderCrossingRecords { get; }
        public ushort NoOfLoadUnloadRecords { get; }
        public ushort NoOfLoadTypeEntryRecords { get; }
        public ushort VuConfigurationLengthRange { get; }

        public DriverCardApplicationIdentificationV2(IBsBuffer b)
        {
            LengthOfFollowingData = new INTEGER_U16(b);
            NoOfBorderCrossingRecords = new INTEGER_U16(b);
            NoOfLoadUnloadRecords = new INTEGER_U16(b);
            NoOfLoadTypeEntryRecords = new INTEGER_U16(b);
            VuConfigurationLengthRange = new INTEGER_U16(b);
        }

        public override string ToString()
        {
            return $"BorderCrossing {NoOfBorderCrossingRecords}, LoadUnload {NoOfLoadUnloadRecords}, LoadType {NoOfLoadTypeEntryRecords}, VuConfiguration {VuConfigurationLengthRange}";
        }
    }

    /// <summary>
    /// Same ten-byte layout and read order as DriverCardApplicationIdentificationV2.
    /// </summary>
    public class WorkshopCardApplicationIdentificationV2 : IApplicationIdentificationV2
    {
        public ushort LengthOfFollowingData { get; }
        public ushort NoOfBorderCrossingRecords { get; }
        public ushort NoOfLoadUnloadRecords { get; }
        public ushort NoOfLoadTypeEntryRecords { get; }
        public ushort VuConfigurationLengthRange { get; }

        public WorkshopCardApplicationIdentificationV2(IBsBuffer b)
        {
            LengthOfFollowingData = new INTEGER_U16(b);
            NoOfBorderCrossingRecords = new INTEGER_U16(b);
            NoOfLoadUnloadRecords = new INTEGER_U16(b);
            NoOfLoadTypeEntryRecords = new INTEGER_U16(b);
            VuConfigurationLengthRange = new INTEGER_U16(b);
        }

        public override string ToString()
        {
            return $"BorderCrossing {NoOfBorderCrossingRecords}, LoadUnload {NoOfLoadUnloadRecords}, LoadType {NoOfLoadTypeEntryRecords}, VuConfiguration {VuConfigurationLengthRange}";
        }
    }

    /// <summary>
    /// Four bytes: the length of the following data and the VU configuration range, with no record
    /// counts.
    /// </summary>
    public class ControlCardApplicationIdentificationV2 : IApplicationIdentificationV2
    {
        public ushort LengthOfFollowingData { get; }
        public ushort VuConfigurationLengthRange { get; }

        public ControlCardApplicationIdentificationV2(IBsBuffer b)
        {
            LengthOfFollowingData = new INTEGER_U16(b);
            VuConfigurationLengthRange = new INTEGER_U16(b);
        }

        public override string ToString()
        {
            return $"VuConfiguration {VuConfigurationLengthRange}";
        }
    }

    /// <summary>
    /// Same four-byte layout and read order as ControlCardApplicationIdentificationV2.
    /// </summary>
    public class CompanyCardApplicationIdentificationV2 : IApplicationIdentificationV2
    {
        public ushort LengthOfFollowingData { get; }
        public ushort VuConfigurationLengthRange { get; }

        public CompanyCardApplicationIdentificationV2(IBsBuffer b)
        {
            LengthOfFollowingData = new INTEGER_U16(b);
            VuConfigurationLengthRange = new INTEGER_U16(b);
        }

        public override string ToString()
        {
            return $"VuConfiguration {VuConfigurationLengthRange}";
        }
    }
}
