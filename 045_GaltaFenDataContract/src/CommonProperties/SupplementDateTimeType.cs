/*
 * Pairs a supplement timestamp with a numeric supplement type, without serialization attributes.
 */
using System;

namespace GaltaFen.DataContract.CommonProperties
{
    public class SupplementDateTimeType
    {
        public DateTime SupplementDateTime { get; set; }

        public int SupplementType { get; set; }
    }
}
