using LINQtoCSV;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// A row of a police check CSV file (person or place); the first field is the name. Two rows
    /// are equal when they are of the same kind and name; the kinds add their own fields.
    /// </summary>
    public abstract class PoliceCheckEntity
    {
        [CsvColumn(FieldIndex = 1)]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as PoliceCheckEntity;
            return other != null && other.GetType() == GetType() && string.Equals(Name, other.Name);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
