/*
 * Holds one option as display text plus a ushort value, so the value must fit 0 to 65535.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.AspNetCore.Http;


namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class EnumTypeClase
    {

        [DataMember()]
        public string Text { get; set; }

        [DataMember()]
        public ushort Value { get; set; }
    }
}
