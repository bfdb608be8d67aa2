/*
 * Serializable container that ships a list of article infractions with a string-to-string
 * dictionary of article descriptions. Both members start null until they are assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Infringements
{
    [DataContract]
    [Serializable]
    public class ArticleInfractionCollection
    {
        [DataMember]
        public List<ArticleInfraction> ArticleInfractions { get; set; }

        [DataMember]
        public Dictionary<string, string> ArticleDescriptions { get; set; }
    }
}
