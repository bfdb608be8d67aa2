using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using System.IO;
using Newtonsoft.Json;

namespace Telematics.RenaultRestApi.Model
{ 
    /// <summary>
    /// Top-level answer to a driver-time request: the payload, a paging flag and the server's
    /// request timestamp. When serialized, members marked EmitDefaultValue=false are left out of
    /// the JSON if they are null.
    /// </summary>
    [DataContract]
    public class DriverTimeResponseObject :  IEquatable<DriverTimeResponseObject>, IValidatableObject
    { 
        /// <summary>
        /// Newtonsoft uses this constructor when reading JSON and then sets the properties
        /// directly. The null checks in the public constructor do not run on that path, so a
        /// deserialized instance can still hold nulls.
        /// </summary>
        [Newtonsoft.Json.JsonConstructorAttribute]
        protected DriverTimeResponseObject() { }
        /// <summary>
        /// The defaults only allow named arguments; every parameter is still required. Outside the
        /// class, new DriverTimeResponseObject() binds here and throws.
        /// </summary>
        public DriverTimeResponseObject(
        DriverTimeResponseObjectDriverTimeResponse driverTimeResponse = default,
        bool? moreDataAvailable = default,
        DateTime? requestServerDateTime = default        )
        {
            // to ensure "driverTimeResponse" is required (not null)
            if (driverTimeResponse == null)
            {
                throw new InvalidDataException("driverTimeResponse is a required property for DriverTimeResponseObject and cannot be null");
            }
            else
            {
                this.DriverTimeResponse = driverTimeResponse;
            }

            // to ensure "moreDataAvailable" is required (not null)
            if (moreDataAvailable == null)
            {
                // The checks run in parameter order, so the exception names only the first missing
                // value.
                throw new InvalidDataException("moreDataAvailable is a required property for DriverTimeResponseObject and cannot be null");
            }
            else
            {
                // False is accepted and still appears in the JSON, because the default of bool? is
                // null, not false.
                this.MoreDataAvailable = moreDataAvailable;
            }

            // to ensure "requestServerDateTime" is required (not null)
            if (requestServerDateTime == null)
            {
                throw new InvalidDataException("requestServerDateTime is a required property for DriverTimeResponseObject and cannot be null");
            }
            else
            {
                this.RequestServerDateTime = requestServerDateTime;
            }
            
        }

        /// <summary>
        /// Gets or Sets DriverTimeResponse
        /// </summary>
        [DataMember(Name="driverTimeResponse", EmitDefaultValue=false)]
        public DriverTimeResponseObjectDriverTimeResponse DriverTimeResponse { get; set; }

        /// <summary>
        /// Gets or Sets MoreDataAvailable
        /// </summary>
        [DataMember(Name="moreDataAvailable", EmitDefaultValue=false)]
        public bool? MoreDataAvailable { get; set; }

        /// <summary>
        /// Gets or Sets RequestServerDateTime
        /// </summary>
        [DataMember(Name="requestServerDateTime", EmitDefaultValue=false)]
        public DateTime? RequestServerDateTime { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverTimeResponseObject {\n");
            // The nested object appends its own multi-line block here.
            sb.Append("  DriverTimeResponse: ").Append(DriverTimeResponse).Append("\n");
            sb.Append("  MoreDataAvailable: ").Append(MoreDataAvailable).Append("\n");
            // A null value appends nothing, leaving the label bare. A set timestamp is formatted
            // with the current culture.
            sb.Append("  RequestServerDateTime: ").Append(RequestServerDateTime).Append("\n");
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
            return this.Equals(input as DriverTimeResponseObject);
        }

        /// <summary>
        /// Returns true if DriverTimeResponseObject instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverTimeResponseObject to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverTimeResponseObject input)
        {
            if (input == null)
                return false;

            // Each clause treats two nulls as equal and a null against a value as unequal.
            return 
                (
                    this.DriverTimeResponse == input.DriverTimeResponse ||
                    (this.DriverTimeResponse != null &&
                    this.DriverTimeResponse.Equals(input.DriverTimeResponse))
                ) && 
                (
                    this.MoreDataAvailable == input.MoreDataAvailable ||
                    (this.MoreDataAvailable != null &&
                    this.MoreDataAvailable.Equals(input.MoreDataAvailable))
                ) && 
                (
                    this.RequestServerDateTime == input.RequestServerDateTime ||
                    (this.RequestServerDateTime != null &&
                    this.RequestServerDateTime.Equals(input.RequestServerDateTime))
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
                // With all three fields null the hash is 41. With one field of hash h it is 41 *
                // 59 + h = 2419 + h.
                int hashCode = 41;
                if (this.DriverTimeResponse != null)
                    hashCode = hashCode * 59 + this.DriverTimeResponse.GetHashCode();
                if (this.MoreDataAvailable != null)
                    hashCode = hashCode * 59 + this.MoreDataAvailable.GetHashCode();
                if (this.RequestServerDateTime != null)
                    hashCode = hashCode * 59 + this.RequestServerDateTime.GetHashCode();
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
            // Returns no results; the required values are checked only in the constructor.
            yield break;
          }
    }
}
