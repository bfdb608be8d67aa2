/*
 * Represents one identification of an event source, read from a query row with whitespace and
 * control characters trimmed from both ends of its text. MoveVehicleUnitToVehicle reassigns that
 * identification to another event source through an UPDATE built from the table and column names
 * of EventSourcesIdentifications, after a VehicleWrite role check.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;

using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Data
{
	/// <summary>
	/// Description of VehicleUnitItem.
	/// </summary>
	public class VehicleUnitItem
	{
		private string idString;
		private long ixEventSource;

		public VehicleUnitItem(DataRow row)
		{
			this.idString = ((string)row[Util.GetColumnName(IdentificationProp)]).Trim(' ', '\t', '\0', '\x1', '\n', '\r', '\x8');
			this.ixEventSource = (long)row[Util.GetColumnName(IxEventSourceProp)];
		}

		public static void AddElements(SelectionRule selRule)
		{
			selRule.AddElement(IdentificationProp);
			selRule.AddElement(IxEventSourceProp);
		}

		public string IdString
		{
			get{ return this.idString; }
		}

		public string IdText
		{
			get{ return VehicleUnitSet.IdToText(this.idString); }
		}

		public Byte[] Identification
		{
            // Built from the trimmed text with UTF-8, so characters removed by the trim are not in
            // these bytes.
            get { return System.Text.Encoding.UTF8.GetBytes(idString); }
		}
		public Int64 IxEventSource
		{
			get{ return this.ixEventSource; }
		}

		public bool MoveVehicleUnitToVehicle(long ixEventSource)
		{
			if (!Credential.CheckMsg(Credential.Role.VehicleWrite)) return false;

			// Moving to the event source it already has returns true without touching the
			// database.
			if (ixEventSource == this.IxEventSource)
				return true;
			// The target key is a long and is formatted into the statement as digits, while the
			// identification text is passed as a parameter.
			string stmt = String.Format("UPDATE {0} SET {1} = {2} WHERE {3} = @idString",
				Util.GetTableName(IdentificationProp), Util.GetColumnName(IxEventSourceProp),
				ixEventSource, Util.GetColumnName(IdentificationProp));

			DataStoreService dataStoreService = DataStoreService.GetInstance();
			SqlCommand cmd = new SqlCommand(stmt, dataStoreService.getSqlConnection());
			// The identification is sent as VarChar of size 30; the method returns true when at
			// least one row was updated.
			cmd.Parameters.Add("@idString", System.Data.SqlDbType.VarChar, 30).Value = this.idString;
			return cmd.ExecuteNonQuery() > 0;
		}

		private static PropertyInfo IdentificationProp = typeof(EventSourcesIdentifications).GetProperty("Identification");
		private static PropertyInfo IxEventSourceProp = typeof(EventSourcesIdentifications).GetProperty("IxEventSource");
	}
}
