/*
 * Takes uploaded tachograph files as ASP.NET Core form files and reports one result per file
 * through the nested result type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;


namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class TachoFileInfo
    {
        /// <summary>
        /// Required fails with the given message only when no array is bound; an empty array is not
        /// null and passes.
        /// </summary>
        [Required(ErrorMessage = "Please select file.")]
        [Display(Name = "Browse File")]
        public IFormFile[] Files { get; set; }

        /// <summary>
        /// Neither Files nor UploadInfo carries DataMember, so a data contract serializer skips
        /// both.
        /// </summary>
        public List<TachoFileresult> UploadInfo { get; set; }
        public class TachoFileresult
        {
            [DataMember()]
            public Guid Id { get; set; }
            [DataMember()]
            public string Name { get; set; }
            [DataMember()]
            public long Length { get; set; }
            [DataMember()]
            public string Type { get; set; }
            [DataMember()]
            public string Result { get; set; }
        }

     }
}
