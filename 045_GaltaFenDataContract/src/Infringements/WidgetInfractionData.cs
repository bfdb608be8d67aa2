using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#nullable enable
namespace GaltaFen.DataContract.Infringements
{
    [Serializable]
    [DataContract]
    public class WidgetInfractionData
    {
        /// <summary>
        /// Aggregated informations by drivers for the calculation
        /// </summary>
        [DataMember]
        public List<InfractionSummary>? InfractionSummaries { get; set; }
    }
}
