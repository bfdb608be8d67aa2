using System;
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// OEM driver information
    /// </summary>
    [DataContract]
    public class DriverObjectOemDriverIdentifications : IEquatable<DriverObjectOemDriverIdentifications>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverObjectOemDriverIdentifications" /> class.
        /// </summary>
        /// <param name="idType">OEM Identification type.</param>
        /// <param name="oemDriverIdentification">Value of the driver identification.</param>
        public DriverObjectOemDriverIdentifications(string idType = default, string oemDriverIdentification = default)
        {
            // No check ties IdType to the value, and either can be null.
            IdType = idType;
            OemDriverIdentification = oemDriverIdentification;
        }

        /// <summary>
        /// OEM Identification type
        /// </summary>
        /// <value>OEM Identification type</value>
        [DataMember(Name = "idType", EmitDefaultValue = false)]
        public string IdType { get; set; }

        /// <summary>
        /// Value of the driver identification
        /// </summary>
        /// <value>Value of the driver identification</value>
        [DataMember(Name = "oemDriverIdentification", EmitDefaultValue = false)]
        public string OemDriverIdentification { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverObjectOemDriverIdentifications {\n");
            // A null IdType or identification appends nothing after its label.
            sb.Append("  IdType: ").Append(IdType).Append("\n");
            sb.Append("  OemDriverIdentification: ").Append(OemDriverIdentification).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Null members are left out of the JSON, so a pair with only IdType set is written as
            // a single idType key.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A non-matching type becomes null through as, and the call then returns false.
            return Equals(input as DriverObjectOemDriverIdentifications);
        }

        /// <summary>
        /// Returns true if DriverObjectOemDriverIdentifications instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverObjectOemDriverIdentifications to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverObjectOemDriverIdentifications input)
        {
            if (input == null)
                return false;

            // Both the type and the value must match exactly. Comparison is ordinal and
            // case-sensitive, and null matches only null.
            return
                (
                    IdType == input.IdType ||
                    (IdType != null &&
                    IdType.Equals(input.IdType))
                ) &&
                (
                    OemDriverIdentification == input.OemDriverIdentification ||
                    (OemDriverIdentification != null &&
                    OemDriverIdentification.Equals(input.OemDriverIdentification))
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
                // With both fields null the hash is 41. With only IdType set it is 41 * 59 +
                // IdType.GetHashCode().
                int hashCode = 41;
                if (IdType != null)
                    hashCode = hashCode * 59 + IdType.GetHashCode();
                if (OemDriverIdentification != null)
                    hashCode = hashCode * 59 + OemDriverIdentification.GetHashCode();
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
            // This yields no results, so no identification is ever rejected by validation.
            yield break;
        }
    }

}
