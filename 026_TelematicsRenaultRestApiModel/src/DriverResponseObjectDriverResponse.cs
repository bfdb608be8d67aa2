using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// DriverResponseObjectDriverResponse
    /// </summary>
    [DataContract]
    public class DriverResponseObjectDriverResponse : IEquatable<DriverResponseObjectDriverResponse>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverResponseObjectDriverResponse" /> class.
        /// </summary>
        /// <param name="drivers">List of drivers assigned to the fleet..</param>
        public DriverResponseObjectDriverResponse(List<DriverObject> drivers = default)
        {
            // A null list is allowed and is left out of the JSON. An empty list is kept and
            // written as [].
            Drivers = drivers;
        }

        /// <summary>
        /// List of drivers assigned to the fleet.
        /// </summary>
        /// <value>List of drivers assigned to the fleet.</value>
        [DataMember(Name = "drivers", EmitDefaultValue = false)]
        public List<DriverObject> Drivers { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverResponseObjectDriverResponse {\n");
            // A list prints its type name, not the drivers it holds.
            sb.Append("  Drivers: ").Append(Drivers).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Each driver is written through its own DataMember names, nested under the drivers
            // key.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as DriverResponseObjectDriverResponse);
        }

        /// <summary>
        /// Returns true if DriverResponseObjectDriverResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverResponseObjectDriverResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverResponseObjectDriverResponse input)
        {
            if (input == null)
                return false;

            // Lists match only when they hold equal drivers in the same order. A null list never
            // equals an empty one, and the same list instance always matches.
            return
                (
                    Drivers == input.Drivers ||
                    Drivers != null &&
                    input.Drivers != null &&
                    Drivers.SequenceEqual(input.Drivers)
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
                // With no list the hash is the seed, 41.
                int hashCode = 41;
                if (Drivers != null)
                    foreach (var driver in Drivers)
                        hashCode = hashCode * 59 + (driver != null ? driver.GetHashCode() : 0);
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
            // This yields no results, so drivers in the list are not validated through this
            // method.
            yield break;
        }
    }
}
