namespace DradeVik.Tplus.Entities
{
    public enum MissNodeResult
    {
        Unknown,
        Ok,
        SFile,
        /// <summary>
        /// Severity codes are spaced by tens, so comparing them orders warnings, missing required
        /// data and errors.
        /// </summary>
        Warn = 10,
        MissRequired = 20,
        Error = 30,
        MissMandatory = 31,

        // Other names the tree uses for the members above (joined by their texts and uses).
        ERROR = Error,
        IsSfile = SFile,
        OK = Ok,
        ParseError = MissMandatory,
        RequiredMissing = MissRequired,
        Setting = MissRequired,
        WarnOnly = Warn
    }
}
