/*
 * Holds the raw bytes of a certificate holder's authorisation under tag 76 and reads the equipment
 * type from them. GetInstance extracts the bytes through the inherited helper, and GetContents and
 * ToString work from the stored array.
 */
using Org.BouncyCastle.Asn1;

using DradeVik.Tplus;
using DradeVik.Tplus.Utils;
using System;
using System.Linq;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateHolderAuthorisation : SimpleCertificateElement
    {
        #region Static

        private static readonly string Name = "HolderAuthorisation";

        private static readonly int Tag = 76; //0x4C

        private static readonly byte[] AID_TACHOGRAPH_CARD_APPLICATION_2 = new byte[]
        {
            0xFF, 0x53, 0x4D, 0x52, 0x44, 0x54
        };

        public static TachographCertificateHolderAuthorisation GetInstance(Asn1Encodable o)
        {
            return new TachographCertificateHolderAuthorisation(GetContents(o, Tag, Name));
        }
        #endregion

        private readonly byte[] _contents;

        /// <summary>
        /// The equipment type is always the last byte, whatever the length, and an empty array
        /// throws IndexOutOfRangeException. A byte that has no named EquipmentType member still
        /// casts and prints as its number.
        /// </summary>
        public TachographCertificateHolderAuthorisation (byte[] contents) : base(Name, Tag)
        {
            _contents = contents;

            EquipmentType = (EquipmentType)contents[contents.Length - 1];
        }
        public EquipmentType EquipmentType { get; }

        public override byte[] GetContents()
        {
            return _contents.ToArray();
        }

        public override string ToString()
        {
            return String.Format("{0} EquipmentType {1}", _contents.BytesToShortHexString(0, _contents.Length), EquipmentType);
        }
    }
}
