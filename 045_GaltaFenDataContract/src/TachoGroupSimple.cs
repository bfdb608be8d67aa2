/*
 * Gives a group's id, name and full path with a nullable parent id, so a group can be sent with no
 * parent.
 */
using System;
using System.Runtime.Serialization;


namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class TachoGroupSimple
    {

       [DataMember()]
      public long GroupId { get; set; }

       [DataMember()]
      public long? ParentId { get; set; }

       [DataMember()]
      public string Name { get; set; }

       [DataMember()]
       public String FullPath { get; set; }


    }
}
