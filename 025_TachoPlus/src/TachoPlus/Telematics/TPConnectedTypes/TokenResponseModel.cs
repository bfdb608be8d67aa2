/*
 * Maps a bearer token response through JsonProperty names, including the dotted ".issued" and
 * ".expires" keys. Those two are kept as strings and not parsed into dates, and the class is
 * internal to its assembly.
 */
using Newtonsoft.Json;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    class TokenResponseModel
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        [JsonProperty("userName")]
        public string Username { get; set; }
        [JsonProperty(".issued")]
        public string IssuedAt { get; set; }
        [JsonProperty(".expires")]
        public string ExpiresAt { get; set; } 
    }
}
