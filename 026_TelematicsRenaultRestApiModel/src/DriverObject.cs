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
    /// Object with driver information
    /// </summary>
    [DataContract]
    public class DriverObject : IEquatable<DriverObject>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverObject" /> class.
        /// </summary>
        /// <param name="firstName">The drivers firstname.</param>
        /// <param name="lastName">The drivers lastname.</param>
        /// <param name="contactInfo">contactInfo.</param>
        /// <param name="tachoDriverIdentification">tachoDriverIdentification.</param>
        /// <param name="oemDriverIdentifications">OEM Specific driver identification PIN code.</param>
        public DriverObject(string firstName = default, string lastName = default, DriverObjectContactInfo contactInfo = default, DriverObjectTachoDriverIdentification tachoDriverIdentification = default, List<DriverObjectOemDriverIdentifications> oemDriverIdentifications = default)
        {
            // All parameters are optional. Any that are left out stay null, and because each
            // member sets EmitDefaultValue to false, they are left out of the JSON that ToJson
            // writes.
            FirstName = firstName;
            LastName = lastName;
            ContactInfo = contactInfo;
            TachoDriverIdentification = tachoDriverIdentification;
            // The list reference is stored as given. Later changes the caller makes to that list
            // show up in this object and in its equality.
            OemDriverIdentifications = oemDriverIdentifications;
        }

        /// <summary>
        /// The drivers firstname
        /// </summary>
        /// <value>The drivers firstname</value>
        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        /// <summary>
        /// The drivers lastname
        /// </summary>
        /// <value>The drivers lastname</value>
        [DataMember(Name = "lastName", EmitDefaultValue = false)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or Sets ContactInfo
        /// </summary>
        [DataMember(Name = "contactInfo", EmitDefaultValue = false)]
        public DriverObjectContactInfo ContactInfo { get; set; }

        /// <summary>
        /// Gets or Sets TachoDriverIdentification
        /// </summary>
        [DataMember(Name = "tachoDriverIdentification", EmitDefaultValue = false)]
        public DriverObjectTachoDriverIdentification TachoDriverIdentification { get; set; }

        /// <summary>
        /// OEM Specific driver identification PIN code
        /// </summary>
        /// <value>OEM Specific driver identification PIN code</value>
        [DataMember(Name = "oemDriverIdentifications", EmitDefaultValue = false)]
        public List<DriverObjectOemDriverIdentifications> OemDriverIdentifications { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverObject {\n");
            // Appending a null string adds nothing, so a missing name prints as an empty value
            // after the label.
            sb.Append("  FirstName: ").Append(FirstName).Append("\n");
            sb.Append("  LastName: ").Append(LastName).Append("\n");
            // A nested object appends its own ToString block, starting with its class line, inside
            // this one.
            sb.Append("  ContactInfo: ").Append(ContactInfo).Append("\n");
            sb.Append("  TachoDriverIdentification: ").Append(TachoDriverIdentification).Append("\n");
            // A list prints its type name rather than its items.
            sb.Append("  OemDriverIdentifications: ").Append(OemDriverIdentifications).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft honours the DataContract names, so keys come out as firstName, lastName
            // and so on.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any object that is not a DriverObject becomes null here and compares as not equal.
            return Equals(input as DriverObject);
        }

        /// <summary>
        /// Returns true if DriverObject instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverObject to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverObject input)
        {
            if (input == null)
                return false;

            // Strings compare ordinally and case-sensitively, and two nulls count as equal. Nested
            // objects compare by reference first, then by their own Equals. The identification
            // list is compared item by item in order, so [A, B] does not equal [B, A], and a null
            // list does not equal an empty one.
            return
                (
                    FirstName == input.FirstName ||
                    (FirstName != null &&
                    FirstName.Equals(input.FirstName))
                ) &&
                (
                    LastName == input.LastName ||
                    (LastName != null &&
                    LastName.Equals(input.LastName))
                ) &&
                (
                    ContactInfo == input.ContactInfo ||
                    (ContactInfo != null &&
                    ContactInfo.Equals(input.ContactInfo))
                ) &&
                (
                    TachoDriverIdentification == input.TachoDriverIdentification ||
                    (TachoDriverIdentification != null &&
                    TachoDriverIdentification.Equals(input.TachoDriverIdentification))
                ) &&
                (
                    OemDriverIdentifications == input.OemDriverIdentifications ||
                    OemDriverIdentifications != null &&
                    input.OemDriverIdentifications != null &&
                    OemDriverIdentifications.SequenceEqual(input.OemDriverIdentifications)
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
                // With every field null the result is the seed itself, 41. With one field set it
                // is 41 * 59 + that field's hash, that is 2419 plus the hash.
                int hashCode = 41;
                if (FirstName != null)
                    hashCode = hashCode * 59 + FirstName.GetHashCode();
                if (LastName != null)
                    hashCode = hashCode * 59 + LastName.GetHashCode();
                if (ContactInfo != null)
                    hashCode = hashCode * 59 + ContactInfo.GetHashCode();
                if (TachoDriverIdentification != null)
                    hashCode = hashCode * 59 + TachoDriverIdentification.GetHashCode();
                if (OemDriverIdentifications != null)
                    hashCode = hashCode * 59 + OemDriverIdentifications.Aggregate(0, (h, item) => h * 59 + (item == null ? 0 : item.GetHashCode()));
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
            // There are no rules across properties. This iterator yields nothing, so it never adds
            // a validation error.
            yield break;
        }
    }

}
