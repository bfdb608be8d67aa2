/*
 * Byte codes pairing a begin and an end for out-of-scope and ferry or train crossing periods.
 */
namespace DradeVik.Tplus
{
    public enum SpecificConditionType : byte
    {
        Out_of_scope_Begin = 0x01,
        Out_of_scope_End = 0x02,
        Ferry_or_train_crossing_begin = 0x03,
        Ferry_or_train_crossing_end = 0x04,
    }
}
