/*
 * Outcome codes; the first three take 0–2 and the rest are fixed at 10, 20, 30 and 31.
 */
namespace DradeVik.Tplus.Entities
{
    public enum MissNodeResult
    {
        Unknown,
        Ok,
        SFile,
        Warn = 10,
        MissRequired = 20,
        Error = 30,
        MissMandatory = 31,
    }
}
