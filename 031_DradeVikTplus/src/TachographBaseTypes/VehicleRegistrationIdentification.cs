/*
 * VehicleRegistrationNumber (Annex 1B/1C, 14 bytes): codePage (1 byte) followed by 13 bytes of text
 * in ISO/IEC 8859-codePage. VehicleRegistrationIdentification (15 bytes): the registering nation
 * (NationNumeric, 1 byte) followed by the VehicleRegistrationNumber. The record arrays are the Gen2
 * forms (VehicleRegistrationNumber in TREP 21, VehicleRegistrationIdentification in TREP 31 and
 * VehicleIdentificationNumber, 17 IA5 characters, in TREP 21/31).
 */
using System;
using System.Text;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class VehicleRegistrationNumber
    {
        public const int SIZE = 14;

        private readonly BsBufferItem thisItem;

        public byte CodePage { get; }

        public ISO8859_STRING VehicleRegNumber { get; }

        public VehicleRegistrationNumber(IBsBuffer b)
        {
            thisItem = new BsBufferItem(b);
            CodePage = new INTEGER_U8(b);
            VehicleRegNumber = new ISO8859_STRING(b, SIZE - 1, CodePage);
            thisItem.SetEndPos(b.Pos);
        }

        public byte[] Native => thisItem.Native;

        /// <summary>
        /// No registration recorded: the text is blank, or the field is unused (all 0x00 or 0xFF).
        /// </summary>
        public bool IsUndefined
        {
            get
            {
                if (Array.TrueForAll(Native, x => x == 0) || Array.TrueForAll(Native, x => x == 0xFF))
                {
                    return true;
                }
                return string.IsNullOrWhiteSpace(VehicleRegNumber.ToString());
            }
        }

        public override string ToString()
        {
            return VehicleRegNumber.ToString();
        }

        public static implicit operator string(VehicleRegistrationNumber number)
        {
            return number?.ToString();
        }
    }

    public class VehicleRegistrationIdentification
    {
        public const int SIZE = 15;

        private readonly byte[] native;

        public Nation VehicleRegistrationNation { get; }

        public VehicleRegistrationNumber VehicleRegistrationNumber { get; }

        public VehicleRegistrationIdentification(IBsBuffer b)
        {
            int start = b.Pos;
            VehicleRegistrationNation = (Nation)(byte)new INTEGER_U8(b);
            VehicleRegistrationNumber = new VehicleRegistrationNumber(b);
            native = new byte[SIZE];
            Array.Copy(b.Buffer, start, native, 0, SIZE);
        }

        /// <summary>
        /// An identification put together from a nation and a number read elsewhere (Gen2 VU data
        /// gives the number without the nation).
        /// </summary>
        public VehicleRegistrationIdentification(Nation nation, VehicleRegistrationNumber number)
        {
            VehicleRegistrationNation = nation;
            VehicleRegistrationNumber = number;
            native = new byte[SIZE];
            native[0] = (byte)nation;
            if (number != null)
            {
                Array.Copy(number.Native, 0, native, 1, VehicleRegistrationNumber.SIZE);
            }
        }

        /// <summary>
        /// The 15 bytes: nation, code page, 13 bytes of registration number.
        /// </summary>
        public byte[] Native => (byte[])native.Clone();

        public override string ToString()
        {
            return $"{VehicleRegistrationNation} {VehicleRegistrationNumber}";
        }

        /// <summary>
        /// The label of a vehicle from the 15 bytes of its registration identification: the number
        /// decoded with its code page, trimmed, with the nation in front when includeNation is set.
        /// </summary>
        public static string GetLabelFromRegistrationIdentification(byte[] identification, bool includeNation)
        {
            if (identification == null || identification.Length < 2)
            {
                return "";
            }
            var number = ISO8859_STRING.GetString(identification, 2, identification.Length - 2, identification[1]);
            return includeNation ? $"{(Nation)identification[0]} {number}" : number;
        }
    }

    public sealed class VehicleRegistrationNumberRecordArray : RecordArray<VehicleRegistrationNumber>
    {
        public VehicleRegistrationNumberRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<VehicleRegistrationNumber, bool>(new VehicleRegistrationNumber(bsBuffer), true))
        {
            ReadRecords();
        }
    }

    public sealed class VehicleRegistrationIdentificationRecordArray : RecordArray<VehicleRegistrationIdentification>
    {
        public VehicleRegistrationIdentificationRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<VehicleRegistrationIdentification, bool>(new VehicleRegistrationIdentification(bsBuffer), true))
        {
            ReadRecords();
        }
    }

    public sealed class VehicleIdentificationNumberRecordArray : RecordArray<string>
    {
        public VehicleIdentificationNumberRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<string, bool>(new IA5_STRING(bsBuffer, 17), true))
        {
            ReadRecords();
        }
    }
}
