using System;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// A fact that needs what Mono does not implement (System.Windows.Forms.DataVisualization):
    /// it runs on .NET Framework and is reported as skipped under Mono.
    /// </summary>
    public sealed class NotOnMonoFactAttribute : FactAttribute
    {
        public NotOnMonoFactAttribute(string reason)
        {
            if (Type.GetType("Mono.Runtime") != null)
                Skip = "Mono: " + reason;
        }
    }
}
