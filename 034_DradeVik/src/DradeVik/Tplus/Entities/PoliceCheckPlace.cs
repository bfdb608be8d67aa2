/*
 * Holds one place row for LINQtoCSV, with postcode and post place at columns 2 and 3. Two rows are
 * equal when the base entity fields match and both place fields match.
 */
using LINQtoCSV;

namespace DradeVik.Tplus.Entities
{
    public class PoliceCheckPlace : PoliceCheckEntity
    {
        public const string FilePrefixName = "Ort";

        [CsvColumn(FieldIndex = 2)]
        public string Postcode { get; set; }
        [CsvColumn(FieldIndex = 3)]
        public string Postplace { get; set; }

        public override bool Equals(object obj)
        {
            PoliceCheckPlace policeCheckPlace = obj as PoliceCheckPlace;
            if (policeCheckPlace == null)
                return false;
            // string.Equals treats two null values as equal, so two places that both lack a
            // postcode can still be equal.
            return base.Equals(policeCheckPlace) &&
                string.Equals(Postcode, policeCheckPlace.Postcode) &&
                string.Equals(Postplace, policeCheckPlace.Postplace);
        }
    }
}
