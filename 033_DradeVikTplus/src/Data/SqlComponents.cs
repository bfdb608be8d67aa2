/*
 * Helpers for building parameterized SQL Server commands: typed parameter binding that maps nulls
 * and default DateTime values to DBNull, lookups of table and column names from a property's DBMap
 * attribute, and numbered parameter lists for IN conditions. Callers either build a SqlParameter
 * array with GetInConditionParameters and join its names with InConditionValueNames, or let
 * FillInConditionParameters add the parameters to a command and return the joined names in one
 * step. The enums at the end are shared value sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DradeVik.Data;
using DradeVik.Tplus.Exceptions;

namespace DradeVik.Tplus.Data
{
    public class Util
    {
        /// <summary>
        /// Values are in seconds, going by the names: 60, 300 and 60 * 60 = 3600.
        /// </summary>
        public const int Timeout1Min = 60;
        public const int Timeout5Min = 300;
        public const int Timeout60Min = 60 * 60;

        /// <summary>
        /// A null value is sent as DBNull, and its DbType is set only when a type is passed.
        /// Otherwise the type falls back to the value's runtime type.
        /// </summary>
        internal static void AddParameter(SqlCommand command, string paramName, object value, Type type = null)
        {
            if (null == value) {
                SqlParameter param= command.Parameters.AddWithValue(paramName,DBNull.Value);
                if (type != null) SetParamType(param, type);
            } else
            {
                Type newtype = type !=null ? type : value.GetType();
                // A DateTime equal to 0001-01-01 00:00:00 (the default value) is sent as DBNull,
                // but the parameter still gets the DateTime DbType on the next lines.
                if (newtype == typeof(DateTime) && (DateTime)value == new DateTime(1, 1, 1, 0, 0, 0)) value = DBNull.Value;
                SqlParameter param = command.Parameters.AddWithValue(paramName, value);
                SetParamType(param, newtype);
            }
        }
        internal static void SetParamType(SqlParameter param, Type type)
        {
            // When the conversion gives no DbType, the type that AddWithValue inferred is kept.
            DbType? convert = TypeConvertor.ToDbType(type);
            if (convert != null) param.DbType =(DbType) convert;
        }
        internal static string GetColumnName(PropertyInfo propInfo)
        {
            // Only the first DBMap found is used, here and in the three lookups below. A property
            // without one throws NotDbMappedException instead of returning null.
            DBMap[] dbMaps = propInfo.GetCustomAttributes(typeof(DBMap), inherit: true) as DBMap[];
            if (dbMaps.Length == 0) throw new NotDbMappedException("The property is not db-mapped");

            return GetColumn(dbMaps[0].Column);
        }

        internal static string GetColumnNameFull(PropertyInfo propInfo)
        {
            DBMap[] dbMaps = propInfo.GetCustomAttributes(typeof(DBMap), inherit: true) as DBMap[];
            if (dbMaps.Length == 0) throw new NotDbMappedException("The property is not db-mapped");
            
               return dbMaps[0].Table + "." +  GetColumn(dbMaps[0].Column);
        }
        /// <summary>
        /// Returns the column name unchanged.
        /// </summary>
        private static string GetColumn(string column)
        {    return column; }


        internal static string GetTableName(PropertyInfo propInfo)
        {
            DBMap[] dbMaps = propInfo.GetCustomAttributes(typeof(DBMap), inherit: true) as DBMap[];
            if (dbMaps.Length == 0) throw new NotDbMappedException("The property is not db-mapped");

            return dbMaps[0].Table;
        }

        internal static DBMap GetDBMap(PropertyInfo propInfo)
        {
            DBMap[] dbMaps = propInfo.GetCustomAttributes(typeof(DBMap), inherit: true) as DBMap[];
            if (dbMaps.Length == 0) throw new NotDbMappedException("The property is not db-mapped");

            return dbMaps[0];
        }
        /// <summary>
        /// Creats a list of parameters to be used in IN Conditions
        /// </summary>
        /// <param name="ids">The IDs that will be used in the condition</param>
        /// <param name="parameterBaseName">The used Base for the paramaters name. 
        /// For example: 
        /// var paras = GetInConditionParameters(tvyIDs,"tvyID");
        /// The First parameter name is: @tvyID0
        /// </param>
        /// <returns></returns>
        public static SqlParameter[] GetInConditionParameters(IEnumerable<long> ids, string parameterBaseName)
        {
            // An empty id list gives an empty array. Count and ElementAt enumerate ids again on
            // each call.
            var parameters = new SqlParameter[ids.Count()];

            for (var i = 0; i < parameters.Length; i++)
            {
                var paraName = "@" + parameterBaseName + i;
                var para = new SqlParameter(paraName, SqlDbType.BigInt)
                {
                    Value = ids.ElementAt(i)
                };

                parameters[i] = para;
            }
            return parameters;
        }

        public static string FillInConditionParameters<T>(SqlCommand cmd,IEnumerable<T> ids, string parameterBaseName)
        {
            string parNames = "";
            for (var i = 0; i < ids.Count(); i++)
            {
                var paraName = "@" + parameterBaseName + i;
                cmd.Parameters.AddWithValue(paraName, ids.ElementAt(i));

                parNames += (i == 0 ? "" : ",") + paraName;

            }
            return parNames;
        }
        public static string InConditionValueNames(SqlParameter[] parameters)
        {
            return string.Join(",", parameters.Select(c => c.ParameterName));

        }
    }

    internal enum JunctionBool
    {
        And,Or
    }

    internal enum RelationJoin
    {
        Right,Left,None
    }

    /// <summary>
    /// The members have implicit values 0 to 6, so inserting a member shifts the numbers of those
    /// after it.
    /// </summary>
    public enum Enum_rfid_checks_types
    {
        assigned_RFID,
        checking_from_reader,
        checking_manually,
        checking_from_DLT,
        CheckingFromMobile,
        CheckingFromHiepler,
        CheckingFromSpedion
    }

    /// <summary>
    /// The values are explicit and not contiguous (0–6, 11–12, 21–22, 31–32), so they do not follow
    /// declaration order.
    /// </summary>
    public enum GapChangeType
    {
        NoEventsource = 0,
        NoRefs = 1,
        NoData = 2,
        Tachodisk = 3,
        Data = 4,
        GapStart = 5,
        GapEnd = 6,
        PlateEnd = 11,
        PlateStart = 12,
        DataStart = 21,
        StateStart = 22,
        DataEnd = 31,
        StateEnd = 32,
    }

}
