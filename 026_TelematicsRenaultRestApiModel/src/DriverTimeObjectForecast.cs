using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json.Converters;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// Object about the driver compliance status
    /// </summary>
    [DataContract]
    public class DriverTimeObjectForecast : IEquatable<DriverTimeObjectForecast>, IValidatableObject
    {
        /// <summary>
        /// Type of next rest time
        /// </summary>
        /// <value>Type of next rest time</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum NextRestTypeEnum
        {
            /// <summary>
            /// Enum BREAK for value: BREAK
            /// </summary>
            [EnumMember(Value = "BREAK")]
            BREAK = 1,

            /// <summary>
            /// Enum DAILYREST for value: DAILY_REST
            /// </summary>
            [EnumMember(Value = "DAILY_REST")]
            DAILYREST = 2,

            /// <summary>
            /// Enum WEEKLYREST for value: WEEKLY_REST
            /// </summary>
            [EnumMember(Value = "WEEKLY_REST")]
            WEEKLYREST = 3
        }

        /// <summary>
        /// Type of next rest time
        /// </summary>
        /// <value>Type of next rest time</value>
        [DataMember(Name = "nextRestType", EmitDefaultValue = false)]
        public NextRestTypeEnum NextRestType { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverTimeObjectForecast" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected DriverTimeObjectForecast() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverTimeObjectForecast" /> class.
        /// </summary>
        /// <param name="timeLeftToDriveUntilBreak"> (required).</param>
        /// <param name="timeLeftToDriveUntilDailyRest"> (required).</param>
        /// <param name="timeLeftToDriveCurrentWeek"> (required).</param>
        /// <param name="timeLeftToDriveNextWeek"> (required).</param>
        /// <param name="timeLeftUntilDailyRest"> (required).</param>
        /// <param name="timeLeftUntilWeeklyRest"> (required).</param>
        /// <param name="nextRestType">Type of next rest time.</param>
        public DriverTimeObjectForecast(int? timeLeftToDriveUntilBreak = default, int? timeLeftToDriveUntilDailyRest = default, int? timeLeftToDriveCurrentWeek = default, int? timeLeftToDriveNextWeek = default, int? timeLeftUntilDailyRest = default, int? timeLeftUntilWeeklyRest = default, NextRestTypeEnum nextRestType = default)
        {
            // to ensure "timeLeftToDriveUntilBreak" is required (not null)

            if (timeLeftToDriveUntilBreak == null)
            {
                // The six checks run in parameter order and stop at the first null, so the message
                // names only the earliest missing value. Zero is a valid value; only null is
                // rejected.
                throw new InvalidDataException("timeLeftToDriveUntilBreak is a required property for DriverTimeObjectForecast and cannot be null");
            }
            else
            {
                // Values are stored as given, with no check for negative numbers or for any
                // relation between them.
                TimeLeftToDriveUntilBreak = timeLeftToDriveUntilBreak;
            }
            // to ensure "timeLeftToDriveUntilDailyRest" is required (not null)

            if (timeLeftToDriveUntilDailyRest == null)
            {
                // This is checked only after timeLeftToDriveUntilBreak has passed.
                throw new InvalidDataException("timeLeftToDriveUntilDailyRest is a required property for DriverTimeObjectForecast and cannot be null");
            }
            else
            {
                TimeLeftToDriveUntilDailyRest = timeLeftToDriveUntilDailyRest;
            }
            // to ensure "timeLeftToDriveCurrentWeek" is required (not null)

            if (timeLeftToDriveCurrentWeek == null)
            {
                throw new InvalidDataException("timeLeftToDriveCurrentWeek is a required property for DriverTimeObjectForecast and cannot be null");
            }
            else
            {
                TimeLeftToDriveCurrentWeek = timeLeftToDriveCurrentWeek;
            }
            // to ensure "timeLeftToDriveNextWeek" is required (not null)

            if (timeLeftToDriveNextWeek == null)
            {
                throw new InvalidDataException("timeLeftToDriveNextWeek is a required property for DriverTimeObjectForecast and cannot be null");
            }
            else
            {
                TimeLeftToDriveNextWeek = timeLeftToDriveNextWeek;
            }
            // to ensure "timeLeftUntilDailyRest" is required (not null)

            if (timeLeftUntilDailyRest == null)
            {
                throw new InvalidDataException("timeLeftUntilDailyRest is a required property for DriverTimeObjectForecast and cannot be null");
            }
            else
            {
                TimeLeftUntilDailyRest = timeLeftUntilDailyRest;
            }
            // to ensure "timeLeftUntilWeeklyRest" is required (not null)

            if (timeLeftUntilWeeklyRest == null)
            {
                throw new InvalidDataException("timeLeftUntilWeeklyRest is a required property for DriverTimeObjectForecast and cannot be null");
            }
            else
            {
                TimeLeftUntilWeeklyRest = timeLeftUntilWeeklyRest;
            }
            // There is no null check here. The enum parameter defaults to 0, which is none of
            // BREAK (1), DAILY_REST (2) or WEEKLY_REST (3), and an instance built that way keeps
            // 0.
            NextRestType = nextRestType;
        }

        /// <summary>
        /// Gets or Sets TimeLeftToDriveUntilBreak
        /// </summary>
        [DataMember(Name = "timeLeftToDriveUntilBreak", EmitDefaultValue = false)]
        public int? TimeLeftToDriveUntilBreak { get; set; }

        /// <summary>
        /// Gets or Sets TimeLeftToDriveUntilDailyRest
        /// </summary>
        [DataMember(Name = "timeLeftToDriveUntilDailyRest", EmitDefaultValue = false)]
        public int? TimeLeftToDriveUntilDailyRest { get; set; }

        /// <summary>
        /// Gets or Sets TimeLeftToDriveCurrentWeek
        /// </summary>
        [DataMember(Name = "timeLeftToDriveCurrentWeek", EmitDefaultValue = false)]
        public int? TimeLeftToDriveCurrentWeek { get; set; }

        /// <summary>
        /// Gets or Sets TimeLeftToDriveNextWeek
        /// </summary>
        [DataMember(Name = "timeLeftToDriveNextWeek", EmitDefaultValue = false)]
        public int? TimeLeftToDriveNextWeek { get; set; }

        /// <summary>
        /// Gets or Sets TimeLeftUntilDailyRest
        /// </summary>
        [DataMember(Name = "timeLeftUntilDailyRest", EmitDefaultValue = false)]
        public int? TimeLeftUntilDailyRest { get; set; }

        /// <summary>
        /// Gets or Sets TimeLeftUntilWeeklyRest
        /// </summary>
        [DataMember(Name = "timeLeftUntilWeeklyRest", EmitDefaultValue = false)]
        public int? TimeLeftUntilWeeklyRest { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverTimeObjectForecast {\n");
            // A null value appends nothing, and a set value prints as a plain integer with no
            // unit.
            sb.Append("  TimeLeftToDriveUntilBreak: ").Append(TimeLeftToDriveUntilBreak).Append("\n");
            sb.Append("  TimeLeftToDriveUntilDailyRest: ").Append(TimeLeftToDriveUntilDailyRest).Append("\n");
            sb.Append("  TimeLeftToDriveCurrentWeek: ").Append(TimeLeftToDriveCurrentWeek).Append("\n");
            sb.Append("  TimeLeftToDriveNextWeek: ").Append(TimeLeftToDriveNextWeek).Append("\n");
            sb.Append("  TimeLeftUntilDailyRest: ").Append(TimeLeftUntilDailyRest).Append("\n");
            sb.Append("  TimeLeftUntilWeeklyRest: ").Append(TimeLeftUntilWeeklyRest).Append("\n");
            // This prints the enum member name, such as DAILYREST, not the JSON string DAILY_REST.
            // A value of 0 prints as 0.
            sb.Append("  NextRestType: ").Append(NextRestType).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // NextRestType is written through StringEnumConverter as BREAK, DAILY_REST or
            // WEEKLY_REST. Because EmitDefaultValue is false, a NextRestType of 0 is left out. The
            // int? fields are left out only when null, so 0 is still written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Anything that is not a DriverTimeObjectForecast, including null, compares as not
            // equal.
            return Equals(input as DriverTimeObjectForecast);
        }

        /// <summary>
        /// Returns true if DriverTimeObjectForecast instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverTimeObjectForecast to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverTimeObjectForecast input)
        {
            if (input == null)
                return false;

            // Nullable integers compare with lifted ==, so two nulls match and a null never
            // matches 0. The enum compares by its underlying value.
            return
                (
                    TimeLeftToDriveUntilBreak == input.TimeLeftToDriveUntilBreak ||
                    (TimeLeftToDriveUntilBreak != null &&
                    TimeLeftToDriveUntilBreak.Equals(input.TimeLeftToDriveUntilBreak))
                ) &&
                (
                    TimeLeftToDriveUntilDailyRest == input.TimeLeftToDriveUntilDailyRest ||
                    (TimeLeftToDriveUntilDailyRest != null &&
                    TimeLeftToDriveUntilDailyRest.Equals(input.TimeLeftToDriveUntilDailyRest))
                ) &&
                (
                    TimeLeftToDriveCurrentWeek == input.TimeLeftToDriveCurrentWeek ||
                    (TimeLeftToDriveCurrentWeek != null &&
                    TimeLeftToDriveCurrentWeek.Equals(input.TimeLeftToDriveCurrentWeek))
                ) &&
                (
                    TimeLeftToDriveNextWeek == input.TimeLeftToDriveNextWeek ||
                    (TimeLeftToDriveNextWeek != null &&
                    TimeLeftToDriveNextWeek.Equals(input.TimeLeftToDriveNextWeek))
                ) &&
                (
                    TimeLeftUntilDailyRest == input.TimeLeftUntilDailyRest ||
                    (TimeLeftUntilDailyRest != null &&
                    TimeLeftUntilDailyRest.Equals(input.TimeLeftUntilDailyRest))
                ) &&
                (
                    TimeLeftUntilWeeklyRest == input.TimeLeftUntilWeeklyRest ||
                    (TimeLeftUntilWeeklyRest != null &&
                    TimeLeftUntilWeeklyRest.Equals(input.TimeLeftUntilWeeklyRest))
                ) &&
                (
                    NextRestType == input.NextRestType ||
                    (NextRestType.Equals(input.NextRestType))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // With all six times null and NextRestType BREAK, the result is 41 * 59 plus
                // BREAK's hash, that is 2419 plus that hash.
                int hashCode = 41;
                if (TimeLeftToDriveUntilBreak != null)
                    hashCode = hashCode * 59 + TimeLeftToDriveUntilBreak.GetHashCode();
                if (TimeLeftToDriveUntilDailyRest != null)
                    hashCode = hashCode * 59 + TimeLeftToDriveUntilDailyRest.GetHashCode();
                if (TimeLeftToDriveCurrentWeek != null)
                    hashCode = hashCode * 59 + TimeLeftToDriveCurrentWeek.GetHashCode();
                if (TimeLeftToDriveNextWeek != null)
                    hashCode = hashCode * 59 + TimeLeftToDriveNextWeek.GetHashCode();
                if (TimeLeftUntilDailyRest != null)
                    hashCode = hashCode * 59 + TimeLeftUntilDailyRest.GetHashCode();
                if (TimeLeftUntilWeeklyRest != null)
                    hashCode = hashCode * 59 + TimeLeftUntilWeeklyRest.GetHashCode();
                // NextRestType has no null check because it is not nullable, so it always feeds
                // the hash, even when 0.
                hashCode = hashCode * 59 + NextRestType.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // This yields nothing, so no range or relation between the time values is enforced
            // here.
            yield break;
        }
    }

}
