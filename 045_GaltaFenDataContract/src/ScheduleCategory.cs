/*
 * Describes a schedule category as a serializable data contract: identifier, display name,
 * optional colour, system flag and a TaskCategoryType, plus column-name constants for it. Two
 * categories are equal only when their Ids match, and hashing uses the same Id, so they key by
 * identity.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GaltaFen.DataContract
{
  [Serializable]
  [DataContract]
  public class ScheduleCategory : ModelBase
  {
    /// <summary>
    /// Sentinel with Id -1 and a single-space Name, so ToString yields " " rather than an empty
    /// string.
    /// </summary>
    public static readonly ScheduleCategory Empty = new ScheduleCategory
    {
      Id = -1,
      Name = " ",
      ColorAsRgb = null
    };

    public const string IdColumn = "Id";
    public const string NameColumn = "Name";
    public const string ColorColumn = "colorasrgb";
    public const string IsSystemColumn = "is_system";
    public const string TypeColumn = "type";

    [DataMember]
    public int Id { get; set; }
    
    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public int? ColorAsRgb { get; set; }

    [DataMember]
    public bool IsSystem { get; set; }

    [DataMember]
    public TaskCategoryType Type { get; set; }

    public override string ToString()
    {
      return Name;
    }

    protected bool Equals(ScheduleCategory other)
    {
      return Id == other.Id;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // Exact type match is required, so a subclass instance never equals a base instance with the
      // same Id.
      if (obj.GetType() != this.GetType()) return false;
      return Equals((ScheduleCategory) obj);
    }

    public override int GetHashCode()
    {
      return Id.GetHashCode();
    }
  }
}
