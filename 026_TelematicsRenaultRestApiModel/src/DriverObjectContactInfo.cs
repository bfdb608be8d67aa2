using System;
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// Represents the driver contact information
    /// </summary>
    [DataContract]
    public class DriverObjectContactInfo : IEquatable<DriverObjectContactInfo>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverObjectContactInfo" /> class.
        /// </summary>
        /// <param name="phone">The drivers phone number.</param>
        /// <param name="email">The drivers email address.</param>
        public DriverObjectContactInfo(string phone = default, string email = default)
        {
            // Both values are stored as given. Nothing checks the phone or email format, here or
            // in Validate.
            Phone = phone;
            Email = email;
        }

        /// <summary>
        /// The drivers phone number
        /// </summary>
        /// <value>The drivers phone number</value>
        [DataMember(Name = "phone", EmitDefaultValue = false)]
        public string Phone { get; set; }

        /// <summary>
        /// The drivers email address
        /// </summary>
        /// <value>The drivers email address</value>
        [DataMember(Name = "email", EmitDefaultValue = false)]
        public string Email { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverObjectContactInfo {\n");
            // A null phone or email appends nothing, leaving just the label.
            sb.Append("  Phone: ").Append(Phone).Append("\n");
            sb.Append("  Email: ").Append(Email).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Null fields are omitted from the JSON because of EmitDefaultValue = false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, yields false.
            return Equals(input as DriverObjectContactInfo);
        }

        /// <summary>
        /// Returns true if DriverObjectContactInfo instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverObjectContactInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverObjectContactInfo input)
        {
            if (input == null)
                return false;

            // String comparison is ordinal and case-sensitive, so addresses that differ only in
            // letter case are not equal.
            return
                (
                    Phone == input.Phone ||
                    (Phone != null &&
                    Phone.Equals(input.Phone))
                ) &&
                (
                    Email == input.Email ||
                    (Email != null &&
                    Email.Equals(input.Email))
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
                // Null fields are skipped, so Phone = "x" with Email null hashes the same as Phone
                // null with Email = "x". Equals still tells them apart.
                int hashCode = 41;
                if (Phone != null)
                    hashCode = hashCode * 59 + Phone.GetHashCode();
                if (Email != null)
                    hashCode = hashCode * 59 + Email.GetHashCode();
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
            // This always yields an empty sequence, so contact details never fail validation here.
            yield break;
        }
    }

}
