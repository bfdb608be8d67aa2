/*
 * Records the first and last event times of a download, the download date and a source value, all
 * as non-nullable DateTime.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Calendar
{
    /// <summary>
    /// None of the four members is nullable, so any member left unset arrives as DateTime.MinValue
    /// rather than as a missing value.
    /// </summary>
    [Serializable()]
    [DataContract()]

    public class ReferenceDownloadInfo
    {

        /// <summary>
        /// Az els dtumkategrihoz tartoz esemny idpontja
        /// </summary>
        [DataMember()]
        public DateTime FirstDownloadedEventDate { get; set; }


        /// <summary>
        /// Az utols dtumkategrihoz tartoz esemny idpontja
        /// </summary>
        [DataMember()]
        public DateTime LastDownloadedEventDate { get; set; }


        /// <summary>
        /// Letltsi dtum (azonost dtum)
        /// </summary>
        [DataMember()]
        public DateTime CollectionDate { get; set; }

        /// <summary>
        /// Letltsi napl ahonnan bemppoltuk
        /// </summary>
        [DataMember()]
        public DateTime DownloadSourceName { get; set; }
    }
}
