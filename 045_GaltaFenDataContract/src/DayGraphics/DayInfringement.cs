/*
 * Day-graphic span that describes one infringement with its type, texts and icon name.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayInfringement : DayActivity
    {
        /// <summary>
        /// This Duration hides the inherited DayActivity.Duration. Code that holds the object as a
        /// DayActivity reads and writes the base value, not this one.
        /// </summary>
        [DataMember]
        public TimeSpan Duration { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string TextType { get; set; }

        [DataMember]
        public string LawText { get; set; }

        [DataMember]
        public string ArticleText { get; set; }

        [DataMember]
        public string Icon { get; set; }
    }
}
