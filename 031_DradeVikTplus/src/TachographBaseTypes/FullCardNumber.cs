/*
 * FullCardNumber (Annex 1B/1C, 18 bytes): cardType (EquipmentType,
 * 1 byte), cardIssuingMemberState (NationNumeric, 1 byte), cardNumber (16 bytes, the parser's
 * TachoPlus.Parser.CardNumber in 017's BsContainer.cs).
 * FullCardNumberAndGeneration (Gen2, 19 bytes) adds the card generation byte (1 = Gen1, 2 = Gen2);
 * Gen1 data has no such byte. A card number of all zeros (or 0xFF) stands for "no card".
 */
using System.Linq;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Nation = GaltaFen.DataContract.TachoGroups.NationNumeric;
using CardNumber = TachoPlus.Parser.CardNumber;

namespace DradeVik.Tplus.TachographBaseTypes
{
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
