/*
 * Carries one outgoing e-mail: sender address and name, a list of recipients, subject and body.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract()]
    public class EmailMessage

    {
        [DataMember()]
        public string FromEmail { get; set; }
        [DataMember()]
        public string FromName { get; set; }
        /// <summary>
        /// Recipients stays null unless set, and no attribute here requires any field, so an empty
        /// message can pass through.
        /// </summary>
        [DataMember()]
        public List<string> Recipients { get; set; }
        [DataMember()]
        public string Subject { get; set; }
        [DataMember()]
        public string Body { get; set; }
    }
}
