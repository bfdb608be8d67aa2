/*
 * Serializable data contract that pairs a law article with its severity class, both held as plain
 * strings.
 */
using System.Runtime.Serialization;
using System;

namespace GaltaFen.DataContract.Infringements
{
    [DataContract]
    [Serializable]
    public class ArticleInfraction
    {
        [DataMember]
        public string LawArticle { get; set; }

        [DataMember]
        public string SeverityClass { get; set; }
    }
}
