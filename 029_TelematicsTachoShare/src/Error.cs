/*
 * OAuth error reply: the error code and optional description that the authenticator checks on 400
 * and 401.
 */
using Newtonsoft.Json;

namespace Telematics.TachoShare {
    [JsonObject(MemberSerialization.OptIn)]
    class Error
    {
        [JsonProperty("error")]
        public string ErrorCode { get; set; }
        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    }
}
