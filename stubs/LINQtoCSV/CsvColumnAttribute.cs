/*
 * Stands for the CsvColumn attribute of the LINQtoCSV library (not served on NuGet): it marks a
 * property as a CSV column at a 1-based field position. Only the part the police check records
 * (PoliceCheckPerson, PoliceCheckPlace) use.
 */
using System;

namespace LINQtoCSV
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class CsvColumnAttribute : Attribute
    {
        public int FieldIndex { get; set; } = int.MaxValue;

        public string Name { get; set; }
    }
}
