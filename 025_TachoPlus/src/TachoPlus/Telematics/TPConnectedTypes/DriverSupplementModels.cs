/*
 * Defines request bodies for a driver's supplement entry and for a supplement definition,
 * validated through DataAnnotations attributes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using TachoPlus.Telematics.EhFleetWebservice;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    public class DriverSupplementModelRequest
    {
        /// <summary>
        /// Required on a non-nullable value type such as int, Guid, short or bool is always
        /// satisfied. A field missing from the request arrives as 0, Guid.Empty or false and still
        /// passes validation.
        /// </summary>
        [Required]
        public int SupplementId { get; set; }
        [Required]
        public Guid DriverId { get; set; }
        [Required]
        public SupplementType SupplementType { get; set; }
        [Required]
        public short Type { get; set; }
        [Required]
        public short Mode { get; set; }
        [Required]
        public int Code { get; set; }
        [Required]
        public DateTimeOffset DateCreation { get; set; }
        /// <summary>
        /// Value must be present, non-empty and at most 20 characters long. ExpenseValue has no
        /// attribute and defaults to 0.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string Value { get; set; }
        [Required]
        public bool IsSystemEntry { get; set; }
        public double ExpenseValue { get; set; }
    }
    public class SupplementModelRequest
    {
        [Required]
        public int SupplementId { get; set; }
        [Required]
        public int stpTyp { get; set; }
        [Required]
        public int stpPosition { get; set; }
        [Required]
        public int stpColor { get; set; }
        [Required]
        public int stpAccountFlag { get; set; }
        [Required]
        public int stpLawFLag { get; set; }
        [Required]
        public int stpAttest { get; set; }
        [Required]
        public double stpValue { get; set; }
        /// <summary>
        /// The text limits are 3 characters for stpShort, 20 for stpLtext and 100 for
        /// stpExplanation. stpDefaultValue is the only optional number and stays null when absent.
        /// </summary>
        [Required]
        [StringLength(3)]
        public string stpShort { get; set; }
        [Required]
        [StringLength(20)]
        public string stpLtext { get; set; }
        [Required]
        [StringLength(100)]
        public string stpExplanation { get; set; }
        public double? stpDefaultValue { get; set; }
    }
}
