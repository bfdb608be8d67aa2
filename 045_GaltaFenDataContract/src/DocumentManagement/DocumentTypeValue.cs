/*
 * Serializable value of one document type property for one document. It keeps nullable typed
 * values, and also one JSON text in SerializedValue that obsolete O-prefixed properties read and
 * write through Newtonsoft.Json. ColumnName maps the value's Type to a typed column name. Only the
 * two ids, Type and SerializedValue are data members.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DocumentManagement
{
    [Serializable]
    [DataContract]
    public class DocumentTypeValue
    {
        public const string DocumentTypePropertyIdColumn = "document_type_property_id";
        public const string DocumentIdColumn = "document_id";
        [Obsolete("Use typed columns instead")]
        public const string ValueColumn = "value";
        public const string BoolValueColumn = "bool_value";
        public const string StringValueColumn = "string_value";
        public const string IntValueColumn = "int_value";
        public const string DoubleValueColumn = "double_value";
        public const string DateTimeValueColumn = "datetime_value";

        [DataMember]
        public Guid DocumentTypePropertyId { get; set; }

        [DataMember]
        public Guid DocumentId { get; set; }

        [DataMember]
        public DocumentPropertyType Type { get; set; }

        /// <summary>
        /// Date and DateTime both map to datetime_value. Any Type outside the six handled here
        /// gives an empty string.
        /// </summary>
        public string ColumnName
        {
            get
            {
                switch (Type)
                {
                    case DocumentPropertyType.Boolean: return BoolValueColumn;
                    case DocumentPropertyType.Int: return IntValueColumn;
                    case DocumentPropertyType.Date: return DateTimeValueColumn;
                    case DocumentPropertyType.String: return StringValueColumn;
                    case DocumentPropertyType.DateTime: return DateTimeValueColumn;
                    case DocumentPropertyType.Double: return DoubleValueColumn;
                    default: return "";
                }
            }
        }

        /// <summary>
        /// This is the only value member marked DataMember, so DataContractSerializer carries the
        /// value solely through this JSON text. The typed nullable properties below are not sent.
        /// </summary>
        [DataMember]
        [Obsolete]
        public string SerializedValue { get; set; }

        /// <summary>
        /// The typed properties and the O-prefixed ones are independent of each other: setting
        /// BoolValue does not change SerializedValue, and setting SerializedValue does not change
        /// BoolValue.
        /// </summary>
        public bool? BoolValue { get; set; }
        /// <summary>
        /// Each O-prefixed getter parses SerializedValue as JSON on every read, so SerializedValue
        /// must hold JSON of the matching type. A null SerializedValue makes JsonConvert throw.
        /// </summary>
        [Obsolete]
        public bool OBoolValue
        {
            get
            {
                return JsonConvert.DeserializeObject<bool>(SerializedValue);
            }
            set
            {
                SerializedValue = JsonConvert.SerializeObject(value);
            }
        }

        public string StringValue { get; set; }
        [Obsolete]
        public string OStringValue
        {
            get
            {
                return JsonConvert.DeserializeObject<string>(SerializedValue);
            }
            set
            {
                // Setting OStringValue to abc stores abc wrapped in JSON quotes. Setting it to
                // null stores the JSON text null, which reads back as null.
                SerializedValue = JsonConvert.SerializeObject(value);
            }
        }

        public int? IntValue { get; set; }
        [Obsolete]
        public int OIntValue
        {
            get
            {
                return JsonConvert.DeserializeObject<int>(SerializedValue);
            }
            set
            {
                // Setting OIntValue to 42 stores the text 42.
                SerializedValue = JsonConvert.SerializeObject(value);
            }
        }

        public double? DoubleValue { get; set; }
        [Obsolete]
        public double ODoubleValue
        {
            get
            {
                return JsonConvert.DeserializeObject<double>(SerializedValue);
            }
            set
            {
                SerializedValue = JsonConvert.SerializeObject(value);
            }
        }

        public DateTime? DateValue { get; set; }
        [Obsolete]
        public DateTime ODateValue
        {
            get
            {
                // The setter stores the value's midnight converted to UTC, and this getter
                // converts it back to local time and truncates to the day. In a zone two hours
                // ahead, local midnight is stored as 22:00 UTC on the previous day, read back as
                // 00:00 local time, and Date keeps that value.
                var ret = JsonConvert.DeserializeObject<DateTime>(SerializedValue);
                ret = ret.ToLocalTime();
                return ret.Date;
            }
            set
            {
                // ToUniversalTime treats an Unspecified value as local time, so the value's Kind
                // decides whether it shifts.
                SerializedValue = JsonConvert.SerializeObject(value.Date.ToUniversalTime());
            }
        }

        public DateTime? DateTimeValue { get; set; }
        [Obsolete]
        public DateTime ODateTimeValue
        {
            // Unlike ODateValue, this keeps the time of day: the setter stores UTC and the getter
            // returns local time.
            get { return JsonConvert.DeserializeObject<DateTime>(SerializedValue).ToLocalTime(); }
            set
            {
                SerializedValue = JsonConvert.SerializeObject(value.ToUniversalTime());
            }
        }

        public Guid? FileValue { get; set; }
    }
}
