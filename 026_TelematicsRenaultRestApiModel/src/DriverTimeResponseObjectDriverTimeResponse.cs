using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Telematics.RenaultRestApi.Model
{ 
    /// <summary>
    /// Wrapper holding the list of driver-time entries. The list is optional and may be null or
    /// empty.
    /// </summary>
    [DataContract]
    public class DriverTimeResponseObjectDriverTimeResponse :  IEquatable<DriverTimeResponseObjectDriverTimeResponse>, IValidatableObject
    { 
        public DriverTimeResponseObjectDriverTimeResponse(List<DriverTimeObject> driverTimes = default)
        {
            
                // The list is stored as given, not copied, so later changes by the caller show
                // through here.
                this.DriverTimes = driverTimes;
        }

        /// <summary>
        /// Gets or Sets DriverTimes
        /// </summary>
        [DataMember(Name="driverTimes", EmitDefaultValue=false)]
        public List<DriverTimeObject> DriverTimes { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverTimeResponseObjectDriverTimeResponse {\n");
            sb.Append("  DriverTimes: ").Append(DriverTimes).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as DriverTimeResponseObjectDriverTimeResponse);
        }

        /// <summary>
        /// Returns true if DriverTimeResponseObjectDriverTimeResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverTimeResponseObjectDriverTimeResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverTimeResponseObjectDriverTimeResponse input)
        {
            if (input == null)
                return false;

            // Two lists are equal when both are null, are the same instance, or hold equal items
            // in the same order. An empty list never equals null.
            return 
                (
                    this.DriverTimes == input.DriverTimes ||
                    (this.DriverTimes != null && input.DriverTimes != null &&
                    this.DriverTimes.SequenceEqual(input.DriverTimes))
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
                // A null list leaves the hash at 41; otherwise it is 2419 plus a hash combined
                // from the list's items in order.
                int hashCode = 41;
                if (this.DriverTimes != null)
                    hashCode = hashCode * 59 + this.DriverTimes.Aggregate(17, (h, d) => h * 31 + (d == null ? 0 : d.GetHashCode()));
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
            yield break;
          }
    }
}
