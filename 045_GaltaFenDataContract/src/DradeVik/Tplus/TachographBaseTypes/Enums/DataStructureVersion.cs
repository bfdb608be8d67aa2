namespace DradeVik.Tplus.TachographBaseTypes.Enums
{
    /// <summary>
    /// Stored as a byte; persisted numbers depend on these explicit values, so never renumber them.
    /// </summary>
    public enum DataStructureVersion : byte
    {
        Unknown = 0,
        Gen1 = 1,
        Gen2Version1 = 2,
        Gen2Version2 = 3
    }
}
