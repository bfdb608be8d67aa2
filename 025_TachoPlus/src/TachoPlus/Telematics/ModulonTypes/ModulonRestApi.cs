/*
 * DataContract types for login and register replies, each holding a Response string plus a Token
 * or an AuthCode.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Fleetboard.Restmatics.Model;
using TachoPlus.Telematics.Modulon;

namespace TachoPlus.Telematics.ModulonTypes
{
    [DataContract]
    public class LoginResponse
    {
        /// <summary>
        /// With EmitDefaultValue false, a null member is left out when a DataContract serializer
        /// writes the object.
        /// </summary>
        [DataMember(Name = "Response", EmitDefaultValue = false)]
        public string Response { get; set; }

        [DataMember(Name = "Token", EmitDefaultValue = false)]
        public string Token { get; set; }
    }

    [DataContract]
    public class RegisterResponse
    {
        [DataMember(Name = "Response", EmitDefaultValue = false)]
        public string Response { get; set; }

        [DataMember(Name = "AuthCode", EmitDefaultValue = false)]
        public string AuthCode { get; set; }
    }
}
