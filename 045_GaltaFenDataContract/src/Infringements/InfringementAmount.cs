/*
 * Four float amounts, Min, Max, Driver and Company, all serialized; nothing checks that Min does
 * not exceed Max.
 */
using System;
using System.Runtime.Serialization;

#nullable enable
namespace GaltaFen.DataContract.Infringements
{
    [Serializable]
    [DataContract]
    public class InfringementAmount
    {
        [DataMember] public float Min { get; set; }

        [DataMember] public float Max { get; set; }

        [DataMember] public float Driver { get; set; }

        [DataMember] public float Company { get; set; }
    }
}
