/*
 * A serializable language record. Id is marked as the data-annotation key and is required.
 * LangCode, LangId, Culture and LangLabel carry the other codes and the display label.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class Language
    {
        [Key]
        [DataMember]
        [Required(ErrorMessage = "Id is Required")]
        public long Id { get; set; }

        [DataMember]
        public string LangCode { get; set; }

        [DataMember]
        public int LangId { get; set; }

        [DataMember]
        public string Culture { get; set; }

        [DataMember]
        public string LangLabel { get; set; }
    }
}
