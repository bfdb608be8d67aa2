using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.IO;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// Object with driver availability information
    /// </summary>
    [DataContract]
    public class DriverTimeObject : IEquatable<DriverTimeObject>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverTimeObject" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected DriverTimeObject() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverTimeObject" /> class.
        /// </summary>
        /// <param name="driverId">Driver id (required).</param>
        /// <param name="activities">List of driver&#x27;s activities..</param>
        /// <param name="dtjActivities">List of driver&#x27;s Daily Travel Journal activities..</param>
        /// <param name="forecast">forecast.</param>
        public DriverTimeObject(DriverIdObject driverId = default, List<DriverActivityObject> activities = default, List<DriverDtjActivityObject> dtjActivities = default, DriverTimeObjectForecast forecast = default)
        {
            // to ensure "driverId" is required (not null)

            if (driverId == null)
            {
                // Only driverId is required. Activities, dtjActivities and forecast may all be
                // null. Newtonsoft builds instances through the protected parameterless
                // constructor, so this check is skipped when JSON is read.
                throw new InvalidDataException("driverId is a required property for DriverTimeObject and cannot be null");
            }
            else
            {
                DriverId = driverId;
            }
            // Lists are stored by reference, not copied. A null list is kept as null and left out
            // of the JSON.
            Activities = activities;
            DtjActivities = dtjActivities;
            // A null forecast is allowed here, even though the forecast's own constructor requires
            // all six time values.
            Forecast = forecast;
        }

        /// <summary>
        /// Gets or Sets DriverId
        /// </summary>
        [DataMember(Name = "driverId", EmitDefaultValue = false)]
        public DriverIdObject DriverId { get; set; }

        /// <summary>
        /// List of driver&#x27;s activities.
        /// </summary>
        /// <value>List of driver&#x27;s activities.</value>
        [DataMember(Name = "activities", EmitDefaultValue = false)]
        public List<DriverActivityObject> Activities { get; set; }

        /// <summary>
        /// List of driver&#x27;s Daily Travel Journal activities.
        /// </summary>
        /// <value>List of driver&#x27;s Daily Travel Journal activities.</value>
        [DataMember(Name = "dtjActivities", EmitDefaultValue = false)]
        public List<DriverDtjActivityObject> DtjActivities { get; set; }

        /// <summary>
        /// Gets or Sets Forecast
        /// </summary>
        [DataMember(Name = "forecast", EmitDefaultValue = false)]
        public DriverTimeObjectForecast Forecast { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverTimeObject {\n");
            sb.Append("  DriverId: ").Append(DriverId).Append("\n");
            // Lists print as their type name, and nested objects print their own blocks.
            sb.Append("  Activities: ").Append(Activities).Append("\n");
            sb.Append("  DtjActivities: ").Append(DtjActivities).Append("\n");
            sb.Append("  Forecast: ").Append(Forecast).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Null lists and a null forecast produce no keys, and empty lists are written as [].
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // This returns false for null and for any type that is not a DriverTimeObject.
            return Equals(input as DriverTimeObject);
        }

        /// <summary>
        /// Returns true if DriverTimeObject instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverTimeObject to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverTimeObject input)
        {
            if (input == null)
                return false;

            // All four parts must match. Activities and DTJ activities compare item by item in
            // order, so the same entries in another order are not equal. A null list matches only
            // null.
            return
                (
                    DriverId == input.DriverId ||
                    (DriverId != null &&
                    DriverId.Equals(input.DriverId))
                ) &&
                (
                    Activities == input.Activities ||
                    Activities != null &&
                    input.Activities != null &&
                    Activities.SequenceEqual(input.Activities)
                ) &&
                (
                    DtjActivities == input.DtjActivities ||
                    DtjActivities != null &&
                    input.DtjActivities != null &&
                    DtjActivities.SequenceEqual(input.DtjActivities)
                ) &&
                (
                    Forecast == input.Forecast ||
                    (Forecast != null &&
                    Forecast.Equals(input.Forecast))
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
                // Each non-null field multiplies the running value by 59 before adding its hash.
                // With only DriverId set, the result is 2419 plus DriverId's hash.
                int hashCode = 41;
                if (DriverId != null)
                    hashCode = hashCode * 59 + DriverId.GetHashCode();
                if (Activities != null)
                    hashCode = hashCode * 59 + Activities.Aggregate(17, (h, a) => h * 31 + (a == null ? 0 : a.GetHashCode()));
                if (DtjActivities != null)
                    hashCode = hashCode * 59 + DtjActivities.Aggregate(17, (h, a) => h * 31 + (a == null ? 0 : a.GetHashCode()));
                if (Forecast != null)
                    hashCode = hashCode * 59 + Forecast.GetHashCode();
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
            // This yields nothing, so no activity or forecast rule is checked here.
            yield break;
        }
    }
}
