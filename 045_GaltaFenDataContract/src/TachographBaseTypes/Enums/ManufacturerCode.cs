/*
 * Names one-byte manufacturer codes, so a raw code byte casts straight to this type and back. The
 * codes are sparse, so a byte with no member, such as 0x16, still casts but prints as the number
 * "22".
 */
namespace GaltaFen.DataContract.TachographBaseTypes.Enums
{
    public enum ManufacturerCode: byte
    {
        /// <summary>
        /// Unknown, at 0x00, is also the value of any field of this type that has not been set.
        /// </summary>
        Unknown = 0x00,
        Actia_SA = 0x10,
        Security_Printing_and_Systems_Ltd = 0x11,
        Austria_Card_Plastikkarten_und_Ausweissysteme_GmbH = 0x12,
        Agencija_za_komercijalnu_djelatnost_doo_AKD = 0x13,
        ALIK_Automotive_GmbH = 0x14,
        ASELSAN = 0x15,
        Real_Casa_de_la_Moneda = 0x17,
        BARBE_SRL = 0x18,
        BogArt_Sp_z_oo = 0x19,
        CETIS_dd = 0x20,
        certSIGN = 0x21,
        RUE_Cryptotech = 0x22,
        Centr_Modernizatcii_Transporta_OOO_CMT = 0x23,
        Pars_ArGe_Ltd = 0x24,
        Cardplus_Sverige_AB = 0x25,
        Datakom = 0x28,
        DVLA = 0x29,
        IDEMIA_The_Netherlands_BV = 0x30,
        EFKON_AG = 0x32,
        Eurocard_LLC = 0x35,
        Fábrica_Nacional_de_Moneda_y_Timbre = 0x38,
        First_Print_Yard = 0x39,
        Giesecke__Devrient_GmbH = 0x40,
        Giesecke__Devrient_GB_Ltd = 0x43,
        Giesecke__Devrient_sanv = 0x44,
        GrafoCARD = 0x45,
        Hungarian_Banknote_Printing_Co_Ltd_formerly_PJRT = 0x48,
        Haug_GmbH = 0x49,
        Hegard_Sp_z_oo = 0x4A,
        Imprimerie_Nationale = 0x50,
        Imprensa_NacionalCasa_da_Moeda = 0x51,
        /// <summary>
        /// _SA shares 0x51 with the member above, so both names yield the same value, and ToString
        /// on 0x51 returns only one of the two names.
        /// </summary>
        _SA = 0x51,
        InfoCamere_SCpA = 0x52,
        Intellic_GmbH = 0x53,
        INTELLIGENT_TELEMATICS_SYSTEMS_FOR_TRANSPORT_itstllc = 0x55,
        KraftfahrtBundesamt_KBA = 0x60,
        KazTACHOnet_LLP = 0x61,
        LESIKAR_as = 0x68,
        LEDASL = 0x69,
        NAP_automotive_Produkte_GmbH = 0x78,
        NATIONAL_BANK_OF_SERBIA = 0x79,
        Morpho_edocuments = 0x81,
        ORGA_Zelenograd_ZAO = 0x82,
        ORGA_Kartensysteme_GmbH = 0x84,
        Asseco__Central_Europe = 0x88,
        Polska_Wytwornia_Papierow_Wartosciowych_SA__PWPW_SA = 0x89,
        Papiery_Powlekane_Pasaco_Sp_z_oo = 0x8A,
        TahoNetSoft = 0x98,
        Continental_Automotive_Technologies = 0xA1,
        Stoneridge_Electronics_AB = 0xA2,
        Thales = 0xA3,
        A3M_Security_Printing_and_Systems_Ltd = 0xA4,
        STMicroelectronics__Incard_Division = 0xA5,
        STATNI_TISKARNA_CENIN = 0xA6,
        TSystems_International_GmbH = 0xAB,
        Thales_DIS_Schweiz_AG = 0xAC,
        Trueb_Baltic_AS = 0xAD,
        TEMPEST_as = 0xAE,
        Trueb__DEMAX_PLC = 0xAF,
        TAYROL_LIMITED = 0xB0,
        UZDAROJI_AKCINE_BENDROVE_LODVILA = 0xB1,
        Union_of_Chambers_and_Commodity_Exchanges_of_Turkey__TOBB = 0xD8,
        Turker_Roll_Paper_Trade = 0xE0,
        /// <summary>
        /// Continental and Stoneridge repeat the values 0xA1 and 0xA2 of the longer names above, so
        /// comparisons cannot tell these aliases apart and either name parses to the same byte.
        /// </summary>
        Continental = 0xA1,
        Stoneridge = 0xA2,
        /// <summary>
        /// 0xFF is the top of the byte range, so no code can lie above it.
        /// </summary>
        TestManufacturer = 0xFF
    }
}
