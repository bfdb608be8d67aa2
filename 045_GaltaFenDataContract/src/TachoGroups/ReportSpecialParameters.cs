/*
 * Optional report parameters. The nullable filter flag is serialized, but CountOfInfringements is
 * marked IgnoreDataMember and is not.
 */
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [DataContract]
    public class ReportSpecialParameters
    {
        [DataMember]
        public bool? IgnoreDriversWithoutInfringements { get; set; }

        [IgnoreDataMember]
        public int? CountOfInfringements { get; set; }
    }
}
