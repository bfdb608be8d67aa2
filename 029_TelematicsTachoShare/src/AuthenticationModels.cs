/*
 * Data shapes of a token reply from the OAuth server. They are read from JSON by their snake_case
 * names and are also marked for data-contract and XML serialisation. A Token carries the access
 * and refresh strings, a lifetime and a list of services, each naming a service with its account
 * and user. The authenticator stores the parsed Token in the shared connection settings, and later
 * requests read it from there.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Telematics.TachoShare
{
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    [DataContract]
    public class Token
    {
        [DataMember][XmlElement][JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [DataMember][XmlElement][JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        [DataMember][XmlElement][JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }
        [DataMember][XmlElement][JsonProperty("services")]
        public List<Services> Services { get; set; }
    }

	public class Services
	{
        [DataMember][XmlElement][JsonProperty("serviceName")]
        public string ServiceName { get; set; }
        [DataMember][XmlElement][JsonProperty("serviceProperties")]
        public ServiceProperties ServiceProperties { get; set; } 

    }
    public class ServiceProperties
	{
        [DataMember][XmlElement][JsonProperty("accountname")]
        public string AccountName { get; set; }
        [DataMember][XmlElement][JsonProperty("username")]
        public string UserName { get; set; }

    }
}
