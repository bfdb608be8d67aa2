/*
 * Static helpers for reading columns that may be NULL from a SqlDataReader and for adding SQL
 * parameters that turn null values into DBNull. Readers pass a Conversion delegate, which is
 * called with the column ordinal only when the column is not NULL.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Runtime.CompilerServices;

namespace Tplus.Server
{
    public static class SqlReaderUtils
    {
        public const int Timeout1Min = 1 * 60;
        public const int Timeout5Min = 5 * 60;
        public const int Timeout60Min = 60 * 60;

        public delegate T Conversion<T>(int ordinal);

        /// <summary>
        /// The ordinal is looked up by name, so an unknown column makes GetOrdinal throw. A NULL
        /// column yields defaultValue, which is default(T) unless the caller passes one.
        /// </summary>
        public static T GetFieldValue<T>(SqlDataReader reader, string columnName, Conversion<T> convert, T defaultValue = default)
        {
            int offset = reader.GetOrdinal(columnName);
            if (!reader.IsDBNull(offset))
            {
                return convert(offset);
            }
            return defaultValue;
        }

        public static object GetNullableFieldValue<T>(SqlDataReader reader, string columnName, Conversion<T> convert)
        {
            int offset = reader.GetOrdinal(columnName);
            return GetNullableFieldValue(reader, offset, convert);
        }

        /// <summary>
        /// Returns object so that a NULL column can come back as null even when T is a value type;
        /// any other value is the converted result, boxed.
        /// </summary>
        public static object GetNullableFieldValue<T>(SqlDataReader reader, int columnNr, Conversion<T> convert)
        {
            if(reader.IsDBNull(columnNr))
            {
                return null;
            }

            return convert(columnNr);
        }

        /// <summary>
        /// With dbType, the parameter's type is fixed and only its value is set; without it, the
        /// type is inferred from the value. In both cases null becomes DBNull.Value, and the
        /// parameter is returned as added to the collection.
        /// </summary>
        public static SqlParameter AddWithNullableValue(SqlParameterCollection collection, string parameterName, object value, SqlDbType? dbType = default)
        {
            SqlParameter parameter;
            if(dbType.HasValue)
            {
                parameter = new SqlParameter(parameterName, dbType.Value);
                parameter.Value = value ?? DBNull.Value;
            }
            else
            {
                parameter = new SqlParameter(parameterName, value ?? DBNull.Value);
            }

            return collection.Add(parameter);
        }
    }
}
