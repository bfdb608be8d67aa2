/*
 * Pairs a ReferenceData value with the From–To time range it applies to; the constructor only
 * stores the three values in public, writable fields.
 */
using GaltaFen.DataContract;

namespace TachoPlus.Infringements.DriverRules
{
    public class RefInfo
    {
        public System.DateTime From;
        public System.DateTime To;
        public ReferenceData Reference;


        public RefInfo(System.DateTime from, System.DateTime to, ReferenceData reference)
        {
            this.From = from;
            this.To = to;
            this.Reference = reference;
        }
    }
}
