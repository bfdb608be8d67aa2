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
    /// One downloaded tachograph file with its vehicle identifier, receipt time, generation tag and
    /// raw bytes.
    /// </summary>
    [DataContract]
    public class TachoFilesObject :  IEquatable<TachoFilesObject>, IValidatableObject
    { 
        /// <summary>
        /// Newtonsoft uses this constructor when reading JSON and sets the properties afterwards,
        /// so ReceivedDateTime and Vin are not checked on that path.
        /// </summary>
        [Newtonsoft.Json.JsonConstructorAttribute]
        protected TachoFilesObject() { }
        /// <summary>
        /// Only receivedDateTime and vin are required; filename, tachoGen and fileContent may be
        /// null.
        /// </summary>
        public TachoFilesObject(
        string filename = default,
        DateTime? receivedDateTime = default,
        string vin = default,
        string tachoGen = default,
        byte[] fileContent = default        )
        {
            // to ensure "receivedDateTime" is required (not null)
            if (receivedDateTime == null)
            {
                throw new InvalidDataException("receivedDateTime is a required property for TachoFilesObject and cannot be null");
            }
            else
            {
                this.ReceivedDateTime = receivedDateTime;
            }

            // to ensure "vin" is required (not null)
            if (vin == null)
            {
                // Only null is rejected; an empty vin passes.
                throw new InvalidDataException("vin is a required property for TachoFilesObject and cannot be null");
            }
            else
            {
                this.Vin = vin;
            }
            
                this.Filename = filename;
            
                this.TachoGen = tachoGen;
            
                // The array is stored as given, so later writes to it by the caller change this
                // object's content.
                this.FileContent = fileContent;
        }

        /// <summary>
        /// Gets or Sets Filename
        /// </summary>
        [DataMember(Name="filename", EmitDefaultValue=false)]
        public string Filename { get; set; }

        /// <summary>
        /// Gets or Sets ReceivedDateTime
        /// </summary>
        [DataMember(Name="receivedDateTime", EmitDefaultValue=false)]
        public DateTime? ReceivedDateTime { get; set; }

        /// <summary>
        /// Gets or Sets Vin
        /// </summary>
        [DataMember(Name="vin", EmitDefaultValue=false)]
        public string Vin { get; set; }

        /// <summary>
        /// Gets or Sets TachoGen
        /// </summary>
        [DataMember(Name="tachoGen", EmitDefaultValue=false)]
        public string TachoGen { get; set; }

        /// <summary>
        /// Gets or Sets FileContent
        /// </summary>
        [DataMember(Name="fileContent", EmitDefaultValue=false)]
        public byte[] FileContent { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class TachoFilesObject {\n");
            sb.Append("  Filename: ").Append(Filename).Append("\n");
            sb.Append("  ReceivedDateTime: ").Append(ReceivedDateTime).Append("\n");
            sb.Append("  Vin: ").Append(Vin).Append("\n");
            sb.Append("  TachoGen: ").Append(TachoGen).Append("\n");
            // A byte array appends its type name, not its bytes, so file content never appears in
            // this text.
            sb.Append("  FileContent: ").Append(FileContent).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // FileContent is written as one base64 string, and a null array is omitted. Base64
            // grows the data by a third: 3000 bytes become 4000 characters.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as TachoFilesObject);
        }

        /// <summary>
        /// Returns true if TachoFilesObject instances are equal
        /// </summary>
        /// <param name="input">Instance of TachoFilesObject to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(TachoFilesObject input)
        {
            if (input == null)
                return false;

            return 
                (
                    this.Filename == input.Filename ||
                    (this.Filename != null &&
                    this.Filename.Equals(input.Filename))
                ) && 
                (
                    this.ReceivedDateTime == input.ReceivedDateTime ||
                    (this.ReceivedDateTime != null &&
                    this.ReceivedDateTime.Equals(input.ReceivedDateTime))
                ) && 
                (
                    this.Vin == input.Vin ||
                    (this.Vin != null &&
                    this.Vin.Equals(input.Vin))
                ) && 
                (
                    this.TachoGen == input.TachoGen ||
                    (this.TachoGen != null &&
                    this.TachoGen.Equals(input.TachoGen))
                ) && 
                (
                    this.FileContent == input.FileContent ||
                    (this.FileContent != null &&
                    this.FileContent.Equals(input.FileContent))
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
                // With all members null the hash is 41. Only non-null members are mixed in, in
                // declaration order.
                int hashCode = 41;
                if (this.Filename != null)
                    hashCode = hashCode * 59 + this.Filename.GetHashCode();
                if (this.ReceivedDateTime != null)
                    hashCode = hashCode * 59 + this.ReceivedDateTime.GetHashCode();
                if (this.Vin != null)
                    hashCode = hashCode * 59 + this.Vin.GetHashCode();
                if (this.TachoGen != null)
                    hashCode = hashCode * 59 + this.TachoGen.GetHashCode();
                if (this.FileContent != null)
                    hashCode = hashCode * 59 + this.FileContent.GetHashCode();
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
