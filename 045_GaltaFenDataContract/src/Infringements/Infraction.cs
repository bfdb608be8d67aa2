/*
 * Serializable IInfringement carrying only a day and a LawCategory for one infraction.
 */
using System;
using System.Runtime.Serialization;

#nullable enable
namespace GaltaFen.DataContract.Infringements
{
    [Serializable]
    [DataContract]
    public class Infraction : IInfringement
    {
        [DataMember] public DateTime DayDate { get; set; }

        [DataMember] public LawCategory LawCategory { get; set; }
    }
}
