/*
 * What a Gen1 key identifier (KID, PublicKeyContainer.cs) names. A KID whose last byte (caIdentifier)
 * is 01 is a CertificationAuthorityKID (nation, key serial number, additionalInfo); any other KID is
 * an ExtendedSerialNumber of equipment, whose type byte is FF while the key is only requested.
 */
namespace TachoPlus.Security
{
    public enum CertificateType
    {
        NationCertificate,
        NationTestCertificate,
        EquipementAssignedCertificate,
        EquipementRequestCertificate
    }

    /// <summary>
    /// additionalInfo of a CertificationAuthorityKID: two bytes of CA specific coding, FF FF when
    /// unused (Annex 1B). The regulation gives no coding for test keys; TestKey is the one value
    /// below FF FF, a guess, not read from any certificate or from the tree.
    /// </summary>
    public enum AdditionalInfo : ushort
    {
        TestKey = 0xFFFE,
        NotUsed = 0xFFFF
    }
}
