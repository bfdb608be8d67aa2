/*
 * Holds one person row read or written with LINQtoCSV, with columns numbered from 2 to 5. Two rows
 * are equal when the base entity fields match and the first name and id number match.
 */
using LINQtoCSV;

namespace DradeVik.Tplus.Entities
{
    public class PoliceCheckPerson : PoliceCheckEntity
    {
        /// <summary>
        /// Public constant that callers can read through the type name.
        /// </summary>
        public const string FilePrefixName = "Person";

        [CsvColumn(FieldIndex = 2)]
        public string Firstname { get; set; }
        [CsvColumn(FieldIndex = 3)]
        public string IdNumber { get; set; }
        [CsvColumn(FieldIndex = 4)]
        public string Department { get; set; }
        [CsvColumn(FieldIndex = 5)]
        public string Address { get; set; }

        public override string ToString()
        {
            return Name + ", " + Firstname + ", " + IdNumber;

        }
        public override bool Equals(object obj)
        {
            PoliceCheckPerson policeCheckPerson = obj as PoliceCheckPerson;
            if (policeCheckPerson == null)
                return false;
            // Department and Address are left out of the comparison, so two rows that differ only
            // there are equal; a null or non-person argument gives false.
            return base.Equals(policeCheckPerson) &&
                string.Equals(Firstname, policeCheckPerson.Firstname) &&
                string.Equals(IdNumber, policeCheckPerson.IdNumber);
        }
    }
}
