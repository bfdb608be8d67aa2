namespace GaltaFen.DataContract.Job
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class for additional report options for ad-hoc reports while creating new plans
    /// </summary>
    [Serializable]
    public class ReportOptions
    {
    }
}
