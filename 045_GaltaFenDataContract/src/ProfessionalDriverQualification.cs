/*
 * A qualification or course definition. Constants give the column name for each property, and Id,
 * Name and the course flag are marked required for data-annotation validation.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ProfessionalDriverQualification
    {
        public const string IdColumn = "Id";

        public const string NameColumn = "Name";

        public const string IsProfessionalQualificationCourseColumn = "IsProfessionalQualificationCourse";

        public const string DescriptionColumn = "Description";

        [DataMember]
        [Required]
        public int Id { get; set; }

        [DataMember]
        [Required]
        public String Name { get; set; }

        [DataMember]
        [Required]
        public bool IsProfessionalQualificationCourse { get; set; }

        [DataMember]
        public String Description { get; set; }
    }
}
