/*
 * Transfer response parameter of a VU download (Annex 1B/1C appendix 7): the byte after the 0x76
 * of each block. 00 heads the download interface version (Gen2v2), 01 to 05 are the Gen1 blocks,
 * 21 to 25 the Gen2v1 and 31 to 35 the Gen2v2 ones (overview, activities of a day, events and
 * faults, detailed speed, technical data); 11 to 1C are the manufacturer-specific blocks.
 */
namespace DradeVik.Tplus.TachographBaseTypes.Enums
{
    public enum TREPID : byte
    {
        Date = 0x00,
        TREPX1 = 0x01,
        TREPX2 = 0x02,
        TREP_02h = 0x02,
        TREPX3 = 0x03,
        TREPX4 = 0x04,
        TREP_04h = 0x04,
        TREPX5 = 0x05,
        TREP11 = 0x11,
        TREP12 = 0x12,
        TREP13 = 0x13,
        TREP14 = 0x14,
        TREP15 = 0x15,
        TREP16 = 0x16,
        TREP17 = 0x17,
        TREP18 = 0x18,
        TREP19 = 0x19,
        TREP1a = 0x1A,
        TREP1b = 0x1B,
        TREP1c = 0x1C,
        TREP21 = 0x21,
        TREP22 = 0x22,
        TREP_22h = 0x22,
        TREP23 = 0x23,
        TREP24 = 0x24,
        TREP_24h = 0x24,
        TREP25 = 0x25,
        TREP31 = 0x31,
        TREP32 = 0x32,
        TREP_32h = 0x32,
        TREP33 = 0x33,
        TREP34 = 0x34,
        TREP35 = 0x35,
        // Added for FahreinheitNode, which ends the block loop on it: no TREP of the regulation; 0xFF as
        // erased memory reads, after the last block.
        EOF = 0xFF
    }
}
