/*
 * Stores one translated text for a language and a key, stamped with its update time.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class LanguageTranslation
    {
        /// <summary>
        /// Id and KeyId both carry Key, so tools that read these attributes treat the pair as one
        /// composite key.
        /// </summary>
        [Key()]
        [DataMember()]
        public long Id { get; set; }

        [DataMember()]

        public long LanguageId { get; set; }

        [Key()]
        [DataMember()]
        public long KeyId { get; set; }

        [DataMember()]
        public string Translation { get; set; }
        
        [DataMember()]
        public DateTime Updated { get; set; }
    }
}
