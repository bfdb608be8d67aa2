/*
 * Holds one stored tachograph reference record: type, dates, validation and parse states, raw
 * data, source and technical bytes, generation and an ignored-data list. IsNew and IsNotNull
 * derive persistence state from IxReference, and ParseSource turns the raw Source bytes into a
 * readable identifier for the two SourceStr properties.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Text;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ReferenceData
    {
        /// <summary>
        /// Code page 28591 maps each byte to exactly one character, so positions in the decoded
        /// string match indexes in the source array.
        /// </summary>
        private static Encoding latin1Encoding = Encoding.GetEncoding(28591); // Latin1


        public const string IxReferenceColumn = "ix_reference";

        public const string TypeColumn = "reftype";

        public const string FirstDateTimeColumn = "firstdtime";

        public const string LastDateTimeColumn = "lastdtime";

        public const string CollectionDateTimeColumn = "collection_dtime";

        public const string ValidationDateTimeColumn = "validation_dtime";

        public const string ValidationStateColumn = "validation_state";

        public const string ParseStateColumn = "parse_state";

        public const string DataColumn = "data";

        public const string SourceColumn = "source_id";

        public const string TechdataColumn = "techdata";

        public const string Initial_groupColumn = "initial_group";

        public const string ParseVersionColumn = "parse_version";

        public const string GenerationColumn = "generation";

        public const string UserIdColumn = "ix_user";

        public const string HasIgnoredDataColumn = "has_ignored_data";

        public const string PreviousDownloadDateTimeColumn = "previous_download_datetime";

        /// <summary>
        /// True whenever IxReference is zero or negative, the opposite of IsNotNull.
        /// </summary>
        public bool IsNew
        {
            get { return !IsNotNull; }
        }

        public bool IsNotNull
        {
            get { return IxReference > 0; }
        }

        /// <summary>
        /// DataContractSerializer does not call constructors, so these defaults, including the
        /// empty IgnoredDataList, apply only to objects created in code.
        /// </summary>
        public ReferenceData()
        {
            Type = ReferenceTypes.UndefinedType;
            CollectionDateTime = DateTime.MinValue;
            ValidationDateTime = DateTime.MinValue;
            PreviousDownloadDateTime = null;
            Data = null;
            Generation = DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion.Gen1;
            IgnoredDataList = new List<ReferenceIgnoredData>();
        }

        public ReferenceData(long refId) : this()
        {
            this.IxReference = refId;
        }
        [DataMember]
        public long IxReference { get; set; }
        [DataMember]
        public ReferenceTypes Type { get; set; }
        [DataMember]
        public DateTime FirstDateTime { get; set; }
        [DataMember]
        public DateTime LastDateTime { get; set; }
        [DataMember]
        public DateTime CollectionDateTime { get; set; }
        [DataMember]
        public DateTime? PreviousDownloadDateTime { get; set; }
        [DataMember]
        public DateTime ValidationDateTime { get; set; }
        [DataMember]
        public ValidationStates ValidationState { get; set; }
        [DataMember]
        public DBParsedStates ParseState { get; set; }
        [DataMember]
        public byte[] Data { get; set; }
        [DataMember]
        public byte[] Source { get; set; }

        /// <summary>
        /// Neither SourceStr property is a DataMember. Both decode Source again on every read, one
        /// with the nation name appended and one with it prefixed.
        /// </summary>
        public string SourceStr_CountryCodeBehind {get {return ParseSource(Source, Type, true);}}
        public string SourceStr { get { return ParseSource(Source, Type, false); } }
        [DataMember]
        public byte[] Techdata { get; set; }
        [DataMember]
        public long Initial_group { get; set; }
        [DataMember]
        public short ParseVersion { get; set; }
        [DataMember]
        public DradeVik.Tplus.TachographBaseTypes.Enums.DataStructureVersion Generation { get; set; }
        [DataMember]
        public long? UserId { get; set; }
        [DataMember]
        public bool HasIgnoredData { get; set; }
        [DataMember]
        public List<ReferenceIgnoredData> IgnoredDataList { get; set; }

        /// <summary>
        /// Null returns "UNK". Text starting with TACHODISC, and any other type except a driver
        /// card or a vehicle unit shorter than 17 bytes, is returned as decoded. For the two listed
        /// cases the first byte is named through NationNumeric, and the rest is decoded from index
        /// 2 when the second byte is below 23, otherwise from index 1. For example, bytes {n, 5,
        /// 'A', 'B'} give the nation name followed by "AB", or "AB (nation)" when CountryCodeBehind
        /// is true. This path reads src[1], so it needs at least two bytes.
        /// </summary>
        public static string ParseSource(byte[] src, ReferenceTypes type, bool CountryCodeBehind = false)
        {
            if (src == null)
            {
                return "UNK";
            }
            
            var s = latin1Encoding.GetString(src);
            if (!s.StartsWith("TACHODISC"))
            {
                if (type == ReferenceTypes.DriverCard || (type == ReferenceTypes.VehicleUnit && src.Length < 17))
                {
                    if (CountryCodeBehind)
                    {
                        if (src[1] < 23)
                        {
                            s = latin1Encoding.GetString(src, 2, src.Length - 2);
                        }
                        else
                        {
                            s = latin1Encoding.GetString(src, 1, src.Length - 1);
                        }
                        // If src[0] has no NationNumeric member, enum ToString yields the number
                        // itself.
                        s += " (" + ((GaltaFen.DataContract.TachoGroups.NationNumeric)src[0]).ToString() + ")";
                    }
                    else
                    {
                        s = ((GaltaFen.DataContract.TachoGroups.NationNumeric)src[0]).ToString();
                        if (src[1] < 23)
                        {
                            s += latin1Encoding.GetString(src, 2, src.Length - 2);
                        }
                        else
                        {
                            s += latin1Encoding.GetString(src, 1, src.Length - 1);
                        }
                    }
                }
            }

            return s.Trim();
        }
    }
}
