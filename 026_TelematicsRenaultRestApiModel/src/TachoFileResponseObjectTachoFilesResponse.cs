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
    /// Holds the two file lists of a tachograph answer: files from driver cards and files from
    /// vehicles. Either list may be null or empty.
    /// </summary>
    [DataContract]
    public class TachoFileResponseObjectTachoFilesResponse :  IEquatable<TachoFileResponseObjectTachoFilesResponse>, IValidatableObject
    { 
        /// <summary>
        /// Both lists are stored as given, not copied, so later changes by the caller show through.
        /// </summary>
        public TachoFileResponseObjectTachoFilesResponse(List<DriverCardFilesObject> driverCardFiles = default, List<TachoFilesObject> tachoFiles = default)
        {
            
                this.DriverCardFiles = driverCardFiles;
            
                this.TachoFiles = tachoFiles;
        }

        /// <summary>
        /// Gets or Sets DriverCardFiles
        /// </summary>
        [DataMember(Name="driverCardFiles", EmitDefaultValue=false)]
        public List<DriverCardFilesObject> DriverCardFiles { get; set; }

        /// <summary>
        /// Gets or Sets TachoFiles
        /// </summary>
        [DataMember(Name="tachoFiles", EmitDefaultValue=false)]
        public List<TachoFilesObject> TachoFiles { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class TachoFileResponseObjectTachoFilesResponse {\n");
            sb.Append("  DriverCardFiles: ").Append(DriverCardFiles).Append("\n");
            sb.Append("  TachoFiles: ").Append(TachoFiles).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Byte arrays inside the nested file objects are written as base64 strings.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as TachoFileResponseObjectTachoFilesResponse);
        }

        /// <summary>
        /// Returns true if TachoFileResponseObjectTachoFilesResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of TachoFileResponseObjectTachoFilesResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TachoFileResponseObjectTachoFilesResponse input)
        {
            if (input == null)
                return false;

            // Each list matches when both are null, when they are the same instance, or when their
            // items are equal one by one in order. The same files in a different order make the
            // objects unequal.
            return 
                (
                    this.DriverCardFiles == input.DriverCardFiles ||
                    (this.DriverCardFiles != null && input.DriverCardFiles != null &&
                    this.DriverCardFiles.SequenceEqual(input.DriverCardFiles))
                ) && 
                (
                    this.TachoFiles == input.TachoFiles ||
                    (this.TachoFiles != null && input.TachoFiles != null &&
                    this.TachoFiles.SequenceEqual(input.TachoFiles))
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
                // With both lists null the hash is 41. With both set it is (2419 + a) * 59 + b,
                // where a and b are hashes combined from the lists' items in order.
                int hashCode = 41;
                if (this.DriverCardFiles != null)
                    hashCode = hashCode * 59 + this.DriverCardFiles.Aggregate(17, (h, f) => h * 31 + (f == null ? 0 : f.GetHashCode()));
                if (this.TachoFiles != null)
                    hashCode = hashCode * 59 + this.TachoFiles.Aggregate(17, (h, f) => h * 31 + (f == null ? 0 : f.GetHashCode()));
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
