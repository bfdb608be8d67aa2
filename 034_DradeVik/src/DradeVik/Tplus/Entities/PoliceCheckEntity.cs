using LINQtoCSV;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Common part of the rows of a police check import (persons and places): the name in the
    /// first column; the derived rows add their own columns from index 2.
    /// </summary>
    public abstract class PoliceCheckEntity
    {
        [CsvColumn(FieldIndex = 1)]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as PoliceCheckEntity;
            return other != null && string.Equals(Name, other.Name);
        }

        public override int GetHashCode() => Name?.GetHashCode() ?? 0;
    }
}
