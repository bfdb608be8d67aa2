/*
 * Writes a list as a semicolon-separated text file, one line per list entry. For objects the
 * first line holds the column headings and every further line one field per column, taken from
 * the property of the column's name; a list of plain values (strings, numbers, dates) gives one
 * field per line and no heading. Columns are either all readable properties, the named ones
 * (include), or the keys of a column dictionary whose ExportColumn gives heading (TranslatedName)
 * and Format; exclude removes names in every case. As in ListExporter, text is quoted ("" inside
 * doubles) unless empty, and other values are written bare in the current culture, so a heading
 * or a date format holding a semicolon fills two fields. Headings are written as given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GaltaFen.DataContract.Export;

namespace DradeVik.Tplus
{
    public static class GenericListExport
    {
        public const char Separator = ';';

        private static readonly char[] _nameSeparators = { ',', ';', ' ' };

        private sealed class Field
        {
            public string Name;
            public string Heading;
            public PropertyInfo Property;
            public string Format;
        }

        /// <summary>
        /// include and exclude name properties, separated by "," or ";"; an empty or null include
        /// exports every readable public property. The file is written in the system's default ANSI
        /// encoding and replaced if it exists.
        /// </summary>
        public static void ToCsv<T>(IEnumerable<T> list, string fileName, string include, string exclude)
        {
            Dictionary<string, ExportColumn> columns = null;
            string[] names = SplitNames(include);
            if (names.Length > 0)
            {
                columns = new Dictionary<string, ExportColumn>();
                foreach (string name in names)
                {
                    columns[name] = new ExportColumn();
                }
            }

            ToCsv(list, fileName, columns, exclude);
        }

        /// <summary>
        /// columns: property name to column, in output order, with TranslatedName as heading (the name
        /// when null) and Format for the value; null exports every property the settings' binding
        /// flags find. A name without such a property gives empty fields. encoding defaults to the
        /// system's ANSI encoding; the file is replaced if it exists.
        /// </summary>
        public static void ToCsv<T>(IEnumerable<T> list, string fileName, IDictionary<string, ExportColumn> columns, string exclude = null, GenericListExportSettings settings = null, Encoding encoding = null)
        {
            settings = settings ?? new GenericListExportSettings();
            string[] excluded = SplitNames(exclude);
            Type itemType = typeof(T);

            using (var writer = new StreamWriter(fileName, false, encoding ?? Encoding.Default))
            {
                if (IsPlainValue(itemType))
                {
                    foreach (T item in list)
                    {
                        writer.WriteLine(FieldText(item, null, settings));
                    }

                    return;
                }

                IEnumerable<Field> fields = columns == null
                    ? itemType.GetProperties(settings.ObjectPropertiesBindingFlags)
                        .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                        .Select(p => new Field { Name = p.Name, Heading = p.Name, Property = p })
                    : columns.Select(c => new Field
                    {
                        Name = c.Key,
                        Heading = c.Value?.TranslatedName ?? c.Key,
                        Property = itemType.GetProperty(c.Key, settings.ObjectPropertiesBindingFlags),
                        Format = c.Value?.Format
                    });
                List<Field> fieldList = fields
                    .Where(f => !excluded.Contains(f.Name))
                    .ToList();

                writer.WriteLine(string.Join(Separator.ToString(), fieldList.Select(f => f.Heading)));
                foreach (T item in list)
                {
                    writer.WriteLine(string.Join(Separator.ToString(), fieldList.Select(f =>
                        item == null || f.Property == null ? string.Empty : FieldText(f.Property.GetValue(item, null), f.Format, settings))));
                }
            }
        }

        private static string[] SplitNames(string names)
        {
            return (names ?? string.Empty).Split(_nameSeparators, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool IsPlainValue(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        private static string FieldText(object value, string format, GenericListExportSettings settings)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            switch (value)
            {
                case null:
                    return string.Empty;
                case string text:
                    if (!string.IsNullOrEmpty(format))
                        text = string.Format(format, text);
                    return text.Length == 0 ? string.Empty : "\"" + text.Replace("\"", "\"\"") + "\"";
                case DateTime date:
                    return date.ToString(format ?? settings.DateTimeFormat, culture);
                case DateTimeOffset date:
                    return date.ToString(format ?? settings.DateTimeFormat, culture);
                case TimeSpan span:
                    string spanFormat = format ?? settings.TimeSpanFormat;
                    if (settings.TimeSpanTotalInMinutes)
                        return span.TotalMinutes.ToString(spanFormat, culture);
                    if (settings.TimeSpanTotalInHours)
                        return span.TotalHours.ToString(spanFormat, culture);
                    return span.ToString(spanFormat, culture);
                case IFormattable formattable:
                    return formattable.ToString(format, culture);
                default:
                    return Convert.ToString(value, culture);
            }
        }
    }
}
