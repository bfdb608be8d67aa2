/*
 * Holds one translation key in two languages side by side: the key text and id, the source and
 * target translations with their ids, a resource name, an active flag and the last update time.
 */
using System;
using System.Runtime.Serialization;


namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class LanguageCombo
    {

        [DataMember()]
        public bool Active { get; set; }

        [DataMember()]
        public string Key { get; set; }

        [DataMember()]
        public long KeyId { get; set; }

        [DataMember()]
        public long FromTranslationId { get; set; }

        [DataMember()]
        public string FromTranslation { get; set; }

        [DataMember()]
        public long ToTranslationId { get; set; }

        [DataMember()]
        public string ToTranslation { get; set; }

        [DataMember()]
        public string Resource { get; set; }

        [DataMember()]
        public DateTime Updated { get; set; }


    }
}
