/*
 * Lists the certificate types and, through attributes, each type's authorisation type, validity in
 * months and signer type. CheckValidityPeriod matches a certificate's period against the types
 * with its authorisation type. AuthorisationMatch follows each SignerType to the authorisation the
 * issuing CA must hold, forming a chain from card and unit types up to ERCA.
 */
using DradeVik.Tplus;

namespace TachoPlus.Security.Gen2
{
public enum TachographCertificateType
{
    /// <summary>
    /// ERCA names itself as signer, so a root ERCA certificate passes AuthorisationMatch against
    /// itself. ERCA_LINK differs only in its 207-month validity.
    /// </summary>
    [TachographCertificateTypeAttr("erca", EquipmentType.ERCA, EquipmentType.ERCA, 411, ERCA)]
    ERCA,
    [TachographCertificateTypeAttr("erca_link", EquipmentType.ERCA, EquipmentType.ERCA, 207, ERCA)]
    ERCA_LINK,
    [TachographCertificateTypeAttr("msca_vu_egf", EquipmentType.MSCA, EquipmentType.MSCA, 207, ERCA)]
    MSCA_VU_EGF,
    [TachographCertificateTypeAttr("msca_card", EquipmentType.MSCA, EquipmentType.MSCA, 85, ERCA)]
    MSCA_CARD,
    [TachographCertificateTypeAttr("driver_card_ma", EquipmentType.DRIVER_CARD, EquipmentType.DRIVER_CARD, 60, MSCA_CARD)]
    DRIVER_CARD_MA,
    [TachographCertificateTypeAttr("driver_card_sign", EquipmentType.DRIVER_CARD_SIGNATURE, EquipmentType.DRIVER_CARD, 61, MSCA_CARD)]
    DRIVER_CARD_SIGN,
    [TachographCertificateTypeAttr("workshop_card_ma", EquipmentType.WORKSHOP_CARD, EquipmentType.WORKSHOP_CARD, 12, MSCA_CARD)]
    WORKSHOP_CARD_MA,
    [TachographCertificateTypeAttr("workshop_card_sign", EquipmentType.WORKSHOP_CARD_SIGNATURE, EquipmentType.WORKSHOP_CARD, 13, MSCA_CARD)]
    WORKSHOP_CARD_SIGN,
    [TachographCertificateTypeAttr("control_card_ma", EquipmentType.CONTROL_CARD, EquipmentType.CONTROL_CARD, 24, MSCA_CARD)]
    CONTROL_CARD_MA,
    [TachographCertificateTypeAttr("company_card_ma", EquipmentType.COMPANY_CARD, EquipmentType.COMPANY_CARD, 60, MSCA_CARD)]
    COMPANY_CARD_MA,
    [TachographCertificateTypeAttr("vu_ma", EquipmentType.VEHICLE_UNIT, EquipmentType.VEHICLE_UNIT, 183, MSCA_VU_EGF)]
    VU_MA,
    [TachographCertificateTypeAttr("vu_sign", EquipmentType.VEHICLE_UNIT_SIGNATURE, EquipmentType.VEHICLE_UNIT, 183, MSCA_VU_EGF)]
    VU_SIGN,
    [TachographCertificateTypeAttr("egf_ma", EquipmentType.EUROPEAN_GNSS_FACILITY, EquipmentType.EUROPEAN_GNSS_FACILITY, 180, MSCA_VU_EGF)]
    EGF_MA
}
}
