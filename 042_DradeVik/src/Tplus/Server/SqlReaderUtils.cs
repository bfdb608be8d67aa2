using System;
using System.Data;
using System.Data.SqlClient;

namespace Tplus.Server
{
  public static class SqlReaderUtils
  {
    /// <summary>
    /// Receives the column ordinal, so a typical argument is reader.GetInt32.
    /// </summary>
    public delegate T Conversion<T>(int ordinal);

    /// <summary>
    /// These values are in seconds, which is the unit SqlCommand.CommandTimeout uses.
    /// </summary>
    public const int Timeout1Min = 60;
    public const int Timeout5Min = 300;
    public const int Timeout60Min = 3600;

    /// <summary>
    /// GetOrdinal throws if the column is missing. A DB null returns defaultValue and convert is
    /// not called.
    /// </summary>
    public static T GetFieldValue<T>(SqlDataReader reader, string columnName, Conversion<T> convert, T defaultValue = default(T))
    {
      var iColumn = reader.GetOrdinal(columnName);
      return reader.IsDBNull(iColumn) ? defaultValue : convert(iColumn);
    }

    /// <summary>
    /// Wraps a SQL field value with nullability, so type with value type (such as an enum) can return null.
    /// </summary>
    public static object GetNullableFieldValue<T>(SqlDataReader reader, string columnName, Conversion<T> convert)
    {
      var iColumn = reader.GetOrdinal(columnName);
      return GetNullableFieldValue(reader, iColumn, convert);
    }

    /// <summary>
    /// Wraps a SQL field value with nullability, so type with value type (such as an enum) can return null.
    /// </summary>
    public static object GetNullableFieldValue<T>(SqlDataReader reader, int columnNr, Conversion<T> convert)
    {
      // Boxed, so the caller gets either null or the boxed T and must cast the result back.
      return reader.IsDBNull(columnNr) ? null : convert(columnNr);
    }

    /// <summary>
    /// Adds a parameter with a value that can be null.
    /// </summary>
    /// <param name="dbType">Specify DbType if value can be null, as the type cannot be guessed.</param>
    public static SqlParameter AddWithNullableValue(
      SqlParameterCollection collection,
      string parameterName,
      object value,
      SqlDbType? dbType = null)
    {
      // A null value is sent as DBNull. Without dbType the parameter type is inferred from the
      // value, and DBNull gives no type, so pass dbType whenever the value can be null.
      return collection.Add(
        dbType.HasValue
          ? new SqlParameter(parameterName, dbType.Value) { Value = value ?? DBNull.Value }
          : new SqlParameter(parameterName, value ?? DBNull.Value));
    }
  }
}
