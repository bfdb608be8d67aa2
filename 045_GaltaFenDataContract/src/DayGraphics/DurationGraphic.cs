/*
 * A DayActivity span tagged with a duration-graphic kind and the text shown for that kind.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DurationGraphic : DayActivity
    {
        [DataMember]
        public DurationGraphicTypes DurationType { get; set; }

        [DataMember]
        public string DurationTypeText { get; set; }
    }
}
