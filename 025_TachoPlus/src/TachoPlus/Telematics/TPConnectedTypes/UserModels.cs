/*
 * Defines data contracts for an app user. UserModels holds the stored Guid, the user name and the
 * device. UserInfoViewModel carries the same login without the Guid and adds a description.
 */
using System;
using System.Runtime.Serialization;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    [DataContract]
    public class UserModels
    {
        #region Properties
        [DataMember(Name = "Id")]
        public Guid Id { get; set; }
        [DataMember(Name = "Username")]
        public string Username { get; set; }
        [DataMember(Name = "DeviceId")]
        public string DeviceId { get; set; }
        #endregion
    }

    [DataContract]
    public class UserInfoViewModel
    {
        /// <summary>
        /// AppKey is serialized as Username, the same key UserModels uses for its Username
        /// property.
        /// </summary>
        [DataMember(Name = "Username")]
        public string AppKey { get; set; }
        [DataMember(Name = "DeviceId")]
        public string DeviceId { get; set; }
        [DataMember(Name = "Description")]
        public string Description { get; set; }
    }
}
