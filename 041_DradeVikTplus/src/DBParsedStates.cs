/*
 * Five ushort parsing states; an unset field defaults to NotParsed, which is 0.
 */
namespace DradeVik.Tplus
{
    public enum DBParsedStates : ushort
    {
        NotParsed = 0x0000,
        Parsing = 0x0001,
        Parsed = 0x0002,
        StoredOnly = 0x0003,
        Skipped = 0x0004
    }
}
