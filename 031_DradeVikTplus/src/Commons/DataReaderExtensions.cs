/*
 * Column access by name on a SqlDataReader and nullable parameters, as extension methods. The
 * rules are those of Tplus.Server.SqlReaderUtils (040/042, plain static methods in the SQL Server
 * assembly): the ordinal comes from GetOrdinal (a missing column throws), a database NULL gives the
 * default and the conversion is not called, a null value is sent as DBNull.
 * Without a default, a NULL read as a non-nullable type throws, as SqlDataReader.GetFieldValue<T>
 * does, except that a Nullable<T> target gives null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DradeVik.Commons;

namespace DradeVik.Commons
{
    /// <summary>
    /// Receives the column ordinal, so a typical argument is reader.GetInt32.
    /// </summary>
    public delegate T Conversion<T>(int ordinal);
}

// The extensions sit in DradeVik.Tplus: the data-layer callers (033 and the tools over it) are in
// DradeVik.Tplus.* or import DradeVik.Tplus, none imports a namespace of their own for them.
namespace DradeVik.Tplus
{
    public static class DataReaderExtensions
    {
        /// <summary>
        /// Reads a column that must not be NULL; a NULL throws SqlNullValueException, except for a
        /// Nullable&lt;T&gt; target, which gives null.
        /// </summary>
        public static T GetFieldValue<T>(this SqlDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            if (reader.IsDBNull(ordinal))
            {
                if (Nullable.GetUnderlyingType(typeof(T)) != null)
                {
                    return default(T);
                }
                throw new SqlNullValueException("Column " + columnName + " is NULL");
            }
            return ConvertValue<T>(reader.GetValue(ordinal));
        }

        /// <summary>
        /// Reads the column at ordinal (looked up once before a loop); a NULL gives defaultValue.
        /// </summary>
        public static T GetFieldValue<T>(this SqlDataReader reader, int ordinal, T defaultValue)
        {
            return reader.IsDBNull(ordinal) ? defaultValue : ConvertValue<T>(reader.GetValue(ordinal));
        }

        /// <summary>
        /// Reads a column; a NULL gives defaultValue. convert (e.g. reader.GetInt32) reads the value
        /// when given; ordinalsDictionary caches the ordinal per column name over many rows.
        /// </summary>
        public static T GetFieldValue<T>(this SqlDataReader reader, string columnName, T defaultValue = default(T),
            Conversion<T> convert = null, Dictionary<string, int> ordinalsDictionary = null)
        {
            int ordinal;
            if (ordinalsDictionary == null)
            {
                ordinal = reader.GetOrdinal(columnName);
            }
            else if (!ordinalsDictionary.TryGetValue(columnName, out ordinal))
            {
                ordinal = reader.GetOrdinal(columnName);
                ordinalsDictionary[columnName] = ordinal;
            }
            if (reader.IsDBNull(ordinal))
            {
                return defaultValue;
            }
            return convert != null ? convert(ordinal) : ConvertValue<T>(reader.GetValue(ordinal));
        }

        /// <summary>
        /// Reads a column with the given reader method (e.g. reader.GetString); a NULL gives
        /// defaultValue and convert is not called.
        /// </summary>
        public static T GetFieldValue<T>(this SqlDataReader reader, string columnName, Conversion<T> convert, T defaultValue)
        {
            return GetFieldValue(reader, columnName, defaultValue, convert, null);
        }

        /// <summary>
        /// As above with default(T) for a NULL. Without optional parameters this overload is the
        /// one a call GetFieldValue&lt;string&gt;(name, null) binds to; a null convert then reads
        /// the value as the overload with a default does, so both readings give the same result.
        /// </summary>
        public static T GetFieldValue<T>(this SqlDataReader reader, string columnName, Conversion<T> convert)
        {
            return GetFieldValue(reader, columnName, default(T), convert, null);
        }

        /// <summary>
        /// Reads a column that can be NULL as a boxed value: null for a NULL (convert is not called), else the boxed
        /// result of convert, which the caller casts back (so a value type such as an enum can come back as null).
        /// </summary>
        public static object GetNullableFieldValue<T>(this SqlDataReader reader, string columnName, Conversion<T> convert)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? null : convert(ordinal);
        }

        /// <summary>
        /// A row's column by name, with the rules of the reader's one-argument GetFieldValue.
        /// </summary>
        public static T GetFieldValue<T>(this DataRow row, string columnName)
        {
            object value = row[columnName];
            if (value == null || value is DBNull)
            {
                if (Nullable.GetUnderlyingType(typeof(T)) != null)
                {
                    return default(T);
                }
                throw new SqlNullValueException("Column " + columnName + " is NULL");
            }
            return ConvertValue<T>(value);
        }

        /// <summary>
        /// The names of the reader's columns in order, to test whether a query returned a column.
        /// </summary>
        public static List<string> GetColumnList(this SqlDataReader reader)
        {
            var columns = new List<string>(reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                columns.Add(reader.GetName(i));
            }
            return columns;
        }

        /// <summary>
        /// Adds a parameter with a value that can be null (sent as DBNull).
        /// </summary>
        /// <param name="dbType">Specify DbType if value can be null, as the type cannot be guessed.</param>
        public static SqlParameter AddWithNullableValue(this SqlParameterCollection collection, string parameterName,
            object value, SqlDbType? dbType = null)
        {
            return collection.Add(
                dbType.HasValue
                    ? new SqlParameter(parameterName, dbType.Value) { Value = value ?? DBNull.Value }
                    : new SqlParameter(parameterName, value ?? DBNull.Value));
        }

        /// <summary>
        /// The stored value as T: enums from their number, Nullable&lt;T&gt; through its underlying
        /// type, other types by Convert.ChangeType when the value is not already a T (a tinyint read
        /// as int is widened; a value out of range throws OverflowException).
        /// </summary>
        private static T ConvertValue<T>(object value)
        {
            if (value is T direct)
            {
                return direct;
            }
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
            {
                return (T)Enum.ToObject(target, value);
            }
            return (T)Convert.ChangeType(value, target);
        }
    }
}
