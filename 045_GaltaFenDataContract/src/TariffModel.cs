/*
 * Pairs an int id with a label, which TachoGroup refers to through TariffModelId.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TariffModel
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Label { get; set; }
    }
}
