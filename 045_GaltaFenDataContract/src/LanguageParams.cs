/*
 * Carries the filter and sort inputs for translation queries as plain strings.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class LanguageParams
    {
        /// <summary>
        /// It has no DataMember, so a data contract serializer leaves it out.
        /// </summary>
        public Guid ReferenceId { get; set; }

        [DataMember()]
        public string TranslationId { get; set; }

        [DataMember()]
        public string OrderBy { get; set; }

        [DataMember()]
        public string SortBy { get; set; }



    }
}
