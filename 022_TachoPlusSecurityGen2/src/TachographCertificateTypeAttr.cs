/*
 * Attribute that carries per-certificate-type data: name, authorisation and equipment types,
 * validity, and the type of the signing certificate. Validity counts months, because
 * TachographCertificateValidity adds it with AddMonths. The internal constructor limits applying
 * the attribute to this assembly.
 */
using DradeVik.Tplus;

using System;

namespace TachoPlus.Security.Gen2
{
    public class TachographCertificateTypeAttr : Attribute
    {
        public string Name
        {
            get;
        }

        public EquipmentType AuthorisationType
        {
            get;
        }

        public EquipmentType EquipmentType
        {
            get;
        }

        public int Validity
        {
            get;
        }

        public TachographCertificateType SignerType
        {
            get;
        }

        internal TachographCertificateTypeAttr(string name, EquipmentType authorisationType,
            EquipmentType equipmentType, int validity, TachographCertificateType signerType)
        {
            Name = name;
            AuthorisationType = authorisationType;
            EquipmentType = equipmentType;
            Validity = validity;
            SignerType = signerType;
        }
    }
}
