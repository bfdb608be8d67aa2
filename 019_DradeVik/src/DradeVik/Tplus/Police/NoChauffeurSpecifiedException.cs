using System;

namespace DradeVik.Tplus.Police
{
    /// <summary>
    /// Exception type with no message or data, recognised only by its type.
    /// </summary>
    public class NoChauffeurSpecifiedException : Exception
    {
        public NoChauffeurSpecifiedException()
        { }
    }
}
