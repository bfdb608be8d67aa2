/*
 * Extends TachoFileUploadData with validation state, parse state and generation, stored as plain
 * Int16 and Byte numbers rather than enums.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ReferenceExport : TachoFileUploadData
    {
        [DataMember]
        public Int16 ValidationState { get; set; }

        [DataMember]
        public Int16 ParseState { get; set; }

        [DataMember]
        public Byte Generation { get; set; }
    }
}
