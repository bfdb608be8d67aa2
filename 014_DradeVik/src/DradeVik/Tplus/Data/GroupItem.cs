/*
 * Holds a read-only copy of a group's name, id and parent id. It is built from a root name, from a
 * DataRow whose column names come from Group's properties through Util.GetColumnName, or from a
 * Group object. It adds display strings and can reload the full Group by id.
 */
using System;
using System.Data;
using System.Reflection;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Data
{
    public class GroupItem
    {
        private string name;
        private long ixGroup;
        private long parent;
        
        /// <summary>
        /// Each property is looked up once per type, and Util.GetColumnName maps it to the column
        /// that the row constructor reads.
        /// </summary>
        private static PropertyInfo IxGroupProp = typeof(Group).GetProperty("IxGroup");
        private static PropertyInfo NameProp = typeof(Group).GetProperty("Name");
        private static PropertyInfo ParentProp = typeof(Group).GetProperty("Parent");
        
        /// <summary>
        /// A root item gets id 0 and parent -1, the same parent value the row constructor uses for
        /// DBNull.
        /// </summary>
        public GroupItem(string rootName)
        {
            this.name = rootName;
            this.ixGroup = 0;
            this.parent = -1;
        }
        public GroupItem(DataRow row)
        {
            this.name = row[Util.GetColumnName(NameProp)] as string;
            // `as string` also yields null for DBNull, so Alpha and LongName never see a null
            // name.
            if(this.name == null) this.name = "(null)" ;
            // The cast only succeeds when the column holds a boxed long; an int or DBNull throws
            // InvalidCastException.
            this.ixGroup = (long) row[Util.GetColumnName(IxGroupProp)];
            if(row[Util.GetColumnName(ParentProp)].GetType() == typeof(DBNull))
                this.parent = -1;
            else
                this.parent = (long) row[Util.GetColumnName(ParentProp)];
        }
        public GroupItem(Group group)
        {
            this.name = group.Name ;
            this.ixGroup = group.IxGroup ;
            this.parent = group.Parent ;
        }

        public long IxGroup
        {
            get{return ixGroup;}
        }
        public string Name
        {
            get{return name;}
        }
        public long Parent
        {
            get{return parent;}
        }
        public string Alpha
        {
            get
            {
                // An empty name gives "?", and "Sales" gives "S".
                if(name.Length > 0)
                    return name.Substring(0,1);
                return "?";
            }
        }
        public string LongName
        {
            // For example, name "Sales" with id 12 gives "Sales (12)".
            get{return name + " (" + ixGroup + ")";}
        }
        public Group ReadGroup()
        {
            return DataStoreService.GetInstance().RetrieveGroupByPK(this.ixGroup);
        }
    }
}
