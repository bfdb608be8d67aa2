using System;
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// Tachograph driver information.
    /// </summary>
    [DataContract]
    public class DriverObjectTachoDriverIdentification : IEquatable<DriverObjectTachoDriverIdentification>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DriverObjectTachoDriverIdentification" /> class.
        /// </summary>
        /// <param name="driverIdentification">Driver identification.</param>
        /// <param name="cardIssuingMemberState">Member State (NIC country code) that issued the tachograph card.</param>
        public DriverObjectTachoDriverIdentification(string driverIdentification = default, string cardIssuingMemberState = default)
        {
            // Neither value is checked for length or format, and both are kept exactly as passed.
            DriverIdentification = driverIdentification;
            CardIssuingMemberState = cardIssuingMemberState;
        }

        /// <summary>
        /// Driver identification.
        /// </summary>
        /// <value>Driver identification.</value>
        [DataMember(Name = "driverIdentification", EmitDefaultValue = false)]
        public string DriverIdentification { get; set; }

        /// <summary>
        /// Member State (NIC country code) that issued the tachograph card.
        /// </summary>
        /// <value>Member State (NIC country code) that issued the tachograph card.</value>
        [DataMember(Name = "cardIssuingMemberState", EmitDefaultValue = false)]
        public string CardIssuingMemberState { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DriverObjectTachoDriverIdentification {\n");
            // Null values print as an empty string after the label.
            sb.Append("  DriverIdentification: ").Append(DriverIdentification).Append("\n");
            sb.Append("  CardIssuingMemberState: ").Append(CardIssuingMemberState).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The card number and member state appear under driverIdentification and
            // cardIssuingMemberState, and null ones are omitted.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Objects of any other type compare as not equal.
            return Equals(input as DriverObjectTachoDriverIdentification);
        }

        /// <summary>
        /// Returns true if DriverObjectTachoDriverIdentification instances are equal
        /// </summary>
        /// <param name="input">Instance of DriverObjectTachoDriverIdentification to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(DriverObjectTachoDriverIdentification input)
        {
            if (input == null)
                return false;

            // Two cards are equal only when both the identification and the issuing state match,
            // compared ordinally. The same number from two states counts as two different cards
            // here.
            return
                (
                    DriverIdentification == input.DriverIdentification ||
                    (DriverIdentification != null &&
                    DriverIdentification.Equals(input.DriverIdentification))
                ) &&
                (
                    CardIssuingMemberState == input.CardIssuingMemberState ||
                    (CardIssuingMemberState != null &&
                    CardIssuingMemberState.Equals(input.CardIssuingMemberState))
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
                // Fields are folded in order, so swapping the two values gives a different hash:
                // 41 * 59 + h(a), then that times 59 plus h(b).
                int hashCode = 41;
                if (DriverIdentification != null)
                    hashCode = hashCode * 59 + DriverIdentification.GetHashCode();
                if (CardIssuingMemberState != null)
                    hashCode = hashCode * 59 + CardIssuingMemberState.GetHashCode();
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
            // This never yields a result, so validation adds no error for this type.
            yield break;
        }
    }

}
