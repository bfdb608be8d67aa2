/*
 * Day-graphic span that names an infringement type and an icon, without the texts that
 * DayInfringement carries.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayInfringementPic : DayActivity
    {
        [DataMember]
        public string InfringementType { get; set; }

        [DataMember]
        public string IconName { get; set; }
    }
}
