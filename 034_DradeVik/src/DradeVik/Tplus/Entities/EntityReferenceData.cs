/*
 * Plain record tying an entity's id and type to a source id, a typed byte reference, its last
 * collection time and a generation.
 */
using System;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Entities
{
	public class EntityReferenceData
	{
		public string SourceId { get; set; }
		public long EntityId { get; set; }
		public EntityType EntityType { get; set; }
		public ReferenceTypes ReferenceType { get; set; }
		public byte[] ReferenceData { get; set; }
		public DateTime LastCollection { get; set; }
		public byte Generation { get; set; }
	}
}
