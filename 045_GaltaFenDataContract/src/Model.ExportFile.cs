/*
 * Describes one exported file. Only the five DataMember members take part in
 * DataContractSerializer output, so RefType, ParseState, ValidationState, Generation, Data, Prefix
 * and FileFolder stay out of it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GaltaFen.DataContract.Enums;

namespace GaltaFen.DataContract
{
	[DataContract]
	public class ExportFile
	{
		[DataMember]
		public Int64 IxReference { get; set; }

		[DataMember]
		public String FileName { get; set; }

		[DataMember]
		public Boolean IsNoSig { get; set; }

		[DataMember]
		public Boolean IsRenamed { get; set; }

		[DataMember]
		public Boolean IsError { get; set; }

		public Int16 RefType { get; set; }
		public Int16 ParseState { get; set; }
		public Int16 ValidationState { get; set; }
		/// <summary>
		/// Generation is a raw byte here, not a DataStructureVersion.
		/// </summary>
		public Byte Generation { get; set; }

		public Byte[] Data { get; set; }
        public string Prefix { get; set; }
        public string FileFolder { get; set; }
    }
}
