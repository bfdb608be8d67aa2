/*
 * Gives models a change state that starts as Added, with three bool views on it. All four members
 * are hidden from XML serialization and, lacking DataMember, from the data contract too.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using JsonPropertyAttribute = Newtonsoft.Json.JsonPropertyAttribute;

namespace GaltaFen.DataContract
{
	[Serializable]
	[DataContract]
	public abstract class ModelBase
	{
		[Browsable(false)]
		[XmlIgnore]
		public virtual bool IsDeleted
		{
			get { return EntityState == EntityState.Deleted; }
			// Setting false leaves the state as it is, so IsDeleted = false never undeletes.
			set { EntityState = value ? GaltaFen.DataContract.EntityState.Deleted : EntityState; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public virtual bool IsDirty
		{
			get { return EntityState != EntityState.Unchanged; }
			set { EntityState = value ? GaltaFen.DataContract.EntityState.Changed : EntityState; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public virtual bool IsNew
		{
			get { return EntityState == EntityState.Added; }
			// Unlike the other two setters, false here resets the state to Unchanged, so IsNew =
			// false on a Changed object also clears IsDirty.
			set { EntityState = value ? EntityState.Added : EntityState.Unchanged; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public virtual EntityState EntityState { get; set; } = EntityState.Added;
	}
}
