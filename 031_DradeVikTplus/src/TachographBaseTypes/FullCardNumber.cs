/*
 * CardNumber (16 bytes, IA5), FullCardNumber (Annex 1B/1C, 18 bytes): cardType (EquipmentType,
 * 1 byte), cardIssuingMemberState (NationNumeric, 1 byte), cardNumber (16 bytes).
 * FullCardNumberAndGeneration (Gen2, 19 bytes) adds the card generation byte (1 = Gen1, 2 = Gen2);
 * Gen1 data has no such byte. A card number of all zeros (or 0xFF) stands for "no card".
 */
using System.Linq;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// The 16 characters of a card number. Driver cards: 14 characters of driver identification,
    /// then the replacement and renewal indexes; other cards: 13 characters of owner identification,
    /// the consecutive, replacement and renewal indexes. Both read as 13 + 1 + 1 + 1 here, so
    /// DriverIdentification (owner identification plus consecutive index) is the 14 characters
    /// either way.
    /// </summary>
    public class CardNumber
    {
        private readonly BsBufferItem thisItem;

        public IA5_STRING OwnerIdentification { get; }
        public IA5_STRING CardConsecutiveIndex { get; }
        public IA5_STRING CardReplacementIndex { get; }
        public IA5_STRING CardRenewalIndex { get; }

        public CardNumber(IBsBuffer b)
        {
            thisItem = new BsBufferItem(b);
            OwnerIdentification = new IA5_STRING(b, 13);
            CardConsecutiveIndex = new IA5_STRING(b, 1);
            CardReplacementIndex = new IA5_STRING(b, 1);
            CardRenewalIndex = new IA5_STRING(b, 1);
            thisItem.SetEndPos(b.Pos);
        }

        public byte[] Native => thisItem.Native;

        public int Length => thisItem.Length;

        public string DriverIdentification => (string)OwnerIdentification + (string)CardConsecutiveIndex;

        public string ToCSV()
        {
            return string.Join(";", OwnerIdentification.ToCSV(), CardConsecutiveIndex.ToCSV(),
                CardReplacementIndex.ToCSV(), CardRenewalIndex.ToCSV());
        }

        public override string ToString()
        {
            return (string)OwnerIdentification + (string)CardConsecutiveIndex + (string)CardReplacementIndex + (string)CardRenewalIndex;
        }

        public static implicit operator string(CardNumber number)
        {
            return number?.ToString();
        }
    }

    public class FullCardNumber
    {
        public const int SIZE = 18;

        private readonly BsBufferItem thisItem;

        public EquipmentType CardType { get; }

        public Nation CardIssuingMemberState { get; }

        public CardNumber CardNumber { get; }

        public FullCardNumber(IBsBuffer b)
        {
            thisItem = new BsBufferItem(b);
            CardType = (EquipmentType)(byte)new INTEGER_U8(b);
            CardIssuingMemberState = (Nation)(byte)new INTEGER_U8(b);
            CardNumber = new CardNumber(b);
            thisItem.SetEndPos(b.Pos);
        }

        /// <summary>
        /// The full card number of a card from its type and its identification (EF 0520).
        /// </summary>
        public FullCardNumber(EquipmentType cardType, CardIdentification identification)
            : this(new BsBufferItem(new[] { (byte)cardType, (byte)identification.CardIssuingMemberState }
                .Concat(identification.CardNumber.Native).ToArray()))
        {
        }

        /// <summary>
        /// All 18 bytes as read.
        /// </summary>
        public byte[] Native => thisItem.Native;

        /// <summary>
        /// Nation and card number without the card type byte (17 bytes), the same for every card a
        /// holder has of one kind.
        /// </summary>
        public byte[] NativeNoType => Native.Skip(1).ToArray();

        /// <summary>
        /// No card: the bytes are all zeros or all 0xFF (an unused slot in VU data).
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                var native = Native;
                return native.All(x => x == 0) || native.All(x => x == 0xFF);
            }
        }

        public string ToCSV()
        {
            return string.Join(";", ((byte)CardType).ToString(), ((byte)CardIssuingMemberState).ToString(), CardNumber.ToCSV());
        }

        public override string ToString()
        {
            return IsEmpty ? "" : $"{CardType} {CardIssuingMemberState} {CardNumber}";
        }
    }

    public class FullCardNumberAndGeneration
    {
        public FullCardNumber FullCardNumber { get; }

        /// <summary>
        /// Card generation: 1 or 2 as read in Gen2 data; 1 for Gen1 data, which has no such byte.
        /// </summary>
        public byte Generation { get; }

        public FullCardNumberAndGeneration(IBsBuffer b, bool isGen2)
        {
            FullCardNumber = new FullCardNumber(b);
            Generation = isGen2 ? (byte)new INTEGER_U8(b) : (byte)1;
        }

        public FullCardNumberAndGeneration(IBsBuffer b, DataStructureVersion gen)
            : this(b, gen >= DataStructureVersion.Gen2Version1)
        {
        }

        public bool IsEmpty => FullCardNumber.IsEmpty;

        public byte[] Native => FullCardNumber.Native;

        public CardNumber CardNumber => FullCardNumber.CardNumber;

        public override string ToString()
        {
            return IsEmpty ? "" : $"{FullCardNumber} G{Generation}";
        }
    }
}
