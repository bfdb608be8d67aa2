/*
 * Holds a read-only link between a user and a group, built either from a DataRow or from a
 * UserGroup entity; both constructors take the group's full path from GroupSet as the display
 * name, and fall back to "(null)" when none is found.
 */
using System;
using System.Data;
using System.Reflection;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Tplus.Data
{
	/// <summary>
	/// Summary description for UserGroupItem.
	/// </summary>
	public class UserGroupItem
	{
		/// <summary>
		/// Looked up once per type so Util.GetColumnName can give the row constructor the column
		/// names that match these UserGroup properties.
		/// </summary>
		static PropertyInfo IxUserGroupProp	= typeof(UserGroup).GetProperty("IxUserGroup");
        static PropertyInfo UseridProp		= typeof(UserGroup).GetProperty("Userid");
        static PropertyInfo GroupidProp		= typeof(UserGroup).GetProperty("Groupid");

        public UserGroupItem(DataRow row)
		{
			// Unboxing to long throws InvalidCastException if a column holds DBNull or a different
			// numeric type.
			ixUserGroup  = (long)row[Util.GetColumnName(IxUserGroupProp)];
			userid       = (long)row[Util.GetColumnName(UseridProp)];
			groupid      = (long)row[Util.GetColumnName(GroupidProp)];
			name         = GroupSet.GetFullPath(groupid);
			if (name == null) name = "(null)";
		}

		public UserGroupItem(UserGroup userGroup)
		{
			ixUserGroup  = userGroup.IxUserGroup;
			userid       = userGroup.Userid;
			groupid      = userGroup.Groupid;
			name         = GroupSet.GetFullPath(groupid);
			if (name == null) name = "(null)";
		}

		private long ixUserGroup;
		public  long IxUserGroup { get { return ixUserGroup; } }
		
		private long userid;
		public  long Userid      { get { return userid;      } }
		
		private long groupid;
		public  long Groupid     { get { return groupid;     } }

		private string name;
		public  string Name      { get { return name;        } }
		/// <summary>
		/// For example, name "Sales" with ixUserGroup 7 gives "Sales (7)".
		/// </summary>
		public  string LongName  { get { return String.Concat(name, " (", ixUserGroup , ")");} }

		public User ReadUser() 
		{
			// Each call queries the data store again.
			return DataStoreService.GetInstance().RetrieveUserByPK(userid);
		}
	}
}
