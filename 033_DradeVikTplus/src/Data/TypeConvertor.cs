using System;
using System.Collections.Generic;
using System.Data;

namespace DradeVik.Data
{
    /// <summary>
    /// The DbType of a CLR type, for parameters whose value alone gives no type (DBNull) or a wrong
    /// one. Nullable types map as their underlying type, enums as their underlying integer type.
    /// Util.SetParamType leaves the parameter as it is when there is no mapping (null).
    /// </summary>
    public static class TypeConvertor
    {
        private static readonly Dictionary<Type, DbType> DbTypes = new Dictionary<Type, DbType>
        {
            { typeof(bool), DbType.Boolean },
            { typeof(byte), DbType.Byte },
            { typeof(sbyte), DbType.SByte },
            { typeof(short), DbType.Int16 },
            { typeof(ushort), DbType.UInt16 },
            { typeof(int), DbType.Int32 },
            { typeof(uint), DbType.UInt32 },
            { typeof(long), DbType.Int64 },
            { typeof(ulong), DbType.UInt64 },
            { typeof(float), DbType.Single },
            { typeof(double), DbType.Double },
            { typeof(decimal), DbType.Decimal },
            { typeof(string), DbType.String },
            { typeof(char), DbType.StringFixedLength },
            { typeof(char[]), DbType.String },
            { typeof(byte[]), DbType.Binary },
            { typeof(Guid), DbType.Guid },
            { typeof(DateTime), DbType.DateTime },
            { typeof(DateTimeOffset), DbType.DateTimeOffset },
            { typeof(TimeSpan), DbType.Time },
        };

        public static DbType? ToDbType(Type type)
        {
            if (type == null) return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) type = Enum.GetUnderlyingType(type);
            DbType dbType;
            return DbTypes.TryGetValue(type, out dbType) ? dbType : null;
        }
    }
}
