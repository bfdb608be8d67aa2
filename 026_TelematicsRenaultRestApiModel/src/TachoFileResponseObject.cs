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
    /// Answer to a tachograph file request: the file lists, a paging flag, an optional link to more
    /// data, and the server's request timestamp.
    /// </summary>
    [DataContract]
    public class TachoFileResponseObject :  IEquatable<TachoFileResponseObject>, IValidatableObject
    { 
        /// <summary>
        /// Newtonsoft uses this constructor when reading JSON and sets the properties afterwards.
        /// The constructor checks are skipped on that path, so required members can arrive null.
        /// </summary>
        [Newtonsoft.Json.JsonConstructorAttribute]
        protected TachoFileResponseObject() { }
        /// <summary>
        /// tachoFilesResponse, moreDataAvailable and requestServerDateTime are required;
        /// moreDataAvailableLink is optional. Outside the class, a call with no arguments binds
        /// here and throws.
        /// </summary>
        public TachoFileResponseObject(
        TachoFileResponseObjectTachoFilesResponse tachoFilesResponse = default,
        bool? moreDataAvailable = default,
        string moreDataAvailableLink = default,
        DateTime? requestServerDateTime = default        )
        {
            // to ensure "tachoFilesResponse" is required (not null)
            if (tachoFilesResponse == null)
            {
                // The checks run in this order, so only the first missing value is named.
                throw new InvalidDataException("tachoFilesResponse is a required property for TachoFileResponseObject and cannot be null");
            }
            else
            {
                this.TachoFilesResponse = tachoFilesResponse;
            }

            // to ensure "moreDataAvailable" is required (not null)
            if (moreDataAvailable == null)
            {
                throw new InvalidDataException("moreDataAvailable is a required property for TachoFileResponseObject and cannot be null");
            }
            else
            {
                this.MoreDataAvailable = moreDataAvailable;
            }

            // to ensure "requestServerDateTime" is required (not null)
            if (requestServerDateTime == null)
            {
                throw new InvalidDataException("requestServerDateTime is a required property for TachoFileResponseObject and cannot be null");
            }
            else
            {
                this.RequestServerDateTime = requestServerDateTime;
            }
            
                // Assigned only after all required checks pass. Null is allowed, and the member is
                // then left out of the JSON.
                this.MoreDataAvailableLink = moreDataAvailableLink;
        }

        /// <summary>
        /// Gets or Sets TachoFilesResponse
        /// </summary>
        [DataMember(Name="tachoFilesResponse", EmitDefaultValue=false)]
        public TachoFileResponseObjectTachoFilesResponse TachoFilesResponse { get; set; }

        /// <summary>
        /// Gets or Sets MoreDataAvailable
        /// </summary>
        [DataMember(Name="moreDataAvailable", EmitDefaultValue=false)]
        public bool? MoreDataAvailable { get; set; }

        /// <summary>
        /// Gets or Sets MoreDataAvailableLink
        /// </summary>
        [DataMember(Name="moreDataAvailableLink", EmitDefaultValue=false)]
        public string MoreDataAvailableLink { get; set; }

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
            sb.Append("class TachoFileResponseObject {\n");
            sb.Append("  TachoFilesResponse: ").Append(TachoFilesResponse).Append("\n");
            sb.Append("  MoreDataAvailable: ").Append(MoreDataAvailable).Append("\n");
            sb.Append("  MoreDataAvailableLink: ").Append(MoreDataAvailableLink).Append("\n");
            // The timestamp text follows the current culture; a null value appends nothing.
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
            return this.Equals(input as TachoFileResponseObject);
        }

        /// <summary>
        /// Returns true if TachoFileResponseObject instances are equal
        /// </summary>
        /// <param name="input">Instance of TachoFileResponseObject to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TachoFileResponseObject input)
        {
            if (input == null)
                return false;

            // Every member, including the link, must match; two nulls count as equal.
            return 
                (
                    this.TachoFilesResponse == input.TachoFilesResponse ||
                    (this.TachoFilesResponse != null &&
                    this.TachoFilesResponse.Equals(input.TachoFilesResponse))
                ) && 
                (
                    this.MoreDataAvailable == input.MoreDataAvailable ||
                    (this.MoreDataAvailable != null &&
                    this.MoreDataAvailable.Equals(input.MoreDataAvailable))
                ) && 
                (
                    this.MoreDataAvailableLink == input.MoreDataAvailableLink ||
                    (this.MoreDataAvailableLink != null &&
                    this.MoreDataAvailableLink.Equals(input.MoreDataAvailableLink))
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
                // Members are hashed in declaration order. All null gives 41; one member with hash
                // h gives 2419 + h.
                int hashCode = 41;
                if (this.TachoFilesResponse != null)
                    hashCode = hashCode * 59 + this.TachoFilesResponse.GetHashCode();
                if (this.MoreDataAvailable != null)
                    hashCode = hashCode * 59 + this.MoreDataAvailable.GetHashCode();
                if (this.MoreDataAvailableLink != null)
                    hashCode = hashCode * 59 + this.MoreDataAvailableLink.GetHashCode();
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
