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
        Gen2Version2 = 3,

        // Other names the tree uses for the members above (joined by their texts and uses).
        ASN_1_Gen1 = Gen1,
        G1 = Gen1,
        G2 = Gen2Version1,
        Gen2 = Gen2Version1,
        Gen2V1 = Gen2Version1,
        Gen2v1 = Gen2Version1,
        Gen2V2 = Gen2Version2,
        Gen2v2 = Gen2Version2,
        V1 = Gen1,
        V2_0 = Gen2Version1,
        Version1 = Gen1,
        Version2 = Gen2Version1,
        Version3 = Gen2Version2,
        Version_1 = Gen1,
        Version_TREP25 = Gen2Version1,
        Version_TREP35 = Gen2Version2
    }
}
