using System;

// Stands for the LINQtoCSV library (not served as a package here): only the column attribute the
// police check rows carry.
namespace LINQtoCSV
{
    /// <summary>
    /// Marks a property as a CSV column; FieldIndex gives its position in the row (1 = first).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class CsvColumnAttribute : Attribute
    {
        public int FieldIndex { get; set; } = int.MaxValue;
        public string Name { get; set; }
        public bool CanBeNull { get; set; } = true;
    }
}
