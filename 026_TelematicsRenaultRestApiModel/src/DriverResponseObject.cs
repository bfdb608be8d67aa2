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
    /// Response with driver list
    /// </summary>
    [DataContract]
    public class DriverResponseObject : IEquatable<DriverResponseObject>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverResponseObject" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected DriverResponseObject() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverResponseObject" /> class.
        /// </summary>
        /// <param name="driverResponse">driverResponse (required).</param>
        /// <param name="moreDataAvailable">moreDataAvailable (required).</param>
        public DriverResponseObject(DriverResponseObjectDriverResponse driverResponse = default, bool? moreDataAvailable = default)
        {
            // to ensure "driverResponse" is required (not null)

            if (driverResponse == null)
            {
                // The parameter defaults to null, so calling this constructor with no arguments
                // always ends here. Newtonsoft uses the protected parameterless constructor
                // instead, so this check does not run when JSON is read, and a missing
                // driverResponse leaves the property null.
                throw new InvalidDataException("driverResponse is a required property for DriverResponseObject and cannot be null");
            }
            else
            {
                DriverResponse = driverResponse;
            }
            // to ensure "moreDataAvailable" is required (not null)

            if (moreDataAvailable == null)
            {
                // This is checked after driverResponse, so if both are missing, only the
                // driverResponse error is reported.
                throw new InvalidDataException("moreDataAvailable is a required property for DriverResponseObject and cannot be null");
            }
            else
            {
                // False is a valid value and only null is rejected. Because the property is bool?,
                // false still appears in the JSON, since only null counts as the default.
                MoreDataAvailable = moreDataAvailable;
            }
        }

        /// <summary>
        /// Gets or Sets DriverResponse
        /// </summary>
        [DataMember(Name = "driverResponse", EmitDefaultValue = false)]
        public DriverResponseObjectDriverResponse DriverResponse { get; set; }

        /// <summary>
        /// Gets or Sets MoreDataAvailable
        /// </summary>
        [DataMember(Name = "moreDataAvailable", EmitDefaultValue = false)]
        public bool? MoreDataAvailable { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverResponseObject {\n");
            sb.Append("  DriverResponse: ").Append(DriverResponse).Append("\n");
            // A bool? appends True or False, or nothing when null.
            sb.Append("  MoreDataAvailable: ").Append(MoreDataAvailable).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The properties can still be set to null after construction, and a null one has its
            // key left out of the JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return Equals(input as DriverResponseObject);
        }

        /// <summary>
        /// Returns true if DriverResponseObject instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverResponseObject to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverResponseObject input)
        {
            if (input == null)
                return false;

            // bool? values compare with ==, so null equals null and true equals only true.
            return
                (
                    DriverResponse == input.DriverResponse ||
                    (DriverResponse != null &&
                    DriverResponse.Equals(input.DriverResponse))
                ) &&
                (
                    MoreDataAvailable == input.MoreDataAvailable ||
                    (MoreDataAvailable != null &&
                    MoreDataAvailable.Equals(input.MoreDataAvailable))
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
                int hashCode = 41;
                if (DriverResponse != null)
                    hashCode = hashCode * 59 + DriverResponse.GetHashCode();
                if (MoreDataAvailable != null)
                    hashCode = hashCode * 59 + MoreDataAvailable.GetHashCode();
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
            // This yields nothing, so the only required checks are those in the constructor.
            yield break;
        }
    }
}
