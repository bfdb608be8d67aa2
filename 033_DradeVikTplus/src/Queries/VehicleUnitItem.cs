/*
 * Builds a display entry for one vehicle unit identification row and turns its tachograph
 * technical data into readable text. The constructor reads the id, generation and event source
 * from a row shaped by VehicleUnitSet's query. It turns the id into text and, when technical data
 * is present and allowed, appends the short summary from ParseVuTechInfo. ParseVuTechInfo decodes
 * the byte block into identification and sensor-pairing records and fills a short and an extended
 * summary. MoveVehicleUnitToVehicle reassigns the identification to another event source in the
 * database.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using DradeVik.Resources;
using DradeVik.Data;

using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;


namespace DradeVik.Tplus.Queries
{
	/// <summary>
	/// Summary description for VehicleUnitItem.
	/// </summary>
	public class VehicleUnitItem
	{
		public DataStructureVersion Generation { get; private set; }
		internal VehicleUnitItem(DataRow row, int dbCodepage, CommonSettings gSettings)
		{
			IdString = (string)row["ix_identification"];
			Generation = (DataStructureVersion)Convert.ToByte(row["generation"]);
			IdText = EventSourceIdentificationUtils.IdToText(IdString, dbCodepage);
			// Technical data is appended only for a non-empty byte array, and only when
			// ShowTechdata is on or no settings are given.
			if (row["techdata"] is byte[] techdata && techdata.Length > 0 && (gSettings?.Default.ShowTechdata ?? true))
			{
				IdText += " " + ParseVuTechInfo(techdata, false, Generation);
                // Gen2 units get a " Gen2" marker after the summary.
                IdText += " " + (Generation.IsGen2() ? " Gen2" : "");
            }
            IxEventSource = (long)row["eventsource"];
		}
		public string IdString { get; }
		public string IdText { get; }
		internal long IxEventSource { get; }
		public bool MoveVehicleUnitToVehicle(long ixEventSource, SqlConnection conn)
		{
			// Nothing is written when the unit already belongs to the target, and that case still
			// counts as success.
			if (ixEventSource == IxEventSource) return true;
			var cmd = $"UPDATE t_evntsources_ids SET eventsource = {ixEventSource} WHERE ix_identification = @idString";
			using (SqlCommand updateCmd = new SqlCommand(cmd, conn))
			{
				updateCmd.CommandTimeout = 300;
				updateCmd.Parameters.Add("@idString", SqlDbType.VarChar, 30).Value = IdString;
				// Succeeds only if at least one identification row was updated.
				return updateCmd.ExecuteNonQuery() > 0;
			}
		}
		internal static string ParseVuTechInfo(byte[] techdata, bool extended, DataStructureVersion generation)
		{
			string infoStr = "";
			string infoStrExt = "";
			ParseVuTechInfo(techdata, ref infoStrExt, ref infoStr, generation);
			// Both summaries are always built; the flag only picks which one is returned.
			return extended ? infoStrExt : infoStr;
		}
		public static void ParseVuTechInfo(byte[] techdata, ref string techinfoStringExtended, ref string techinfoString, DataStructureVersion generation)
		{
			BsBufferItem buffer = new BsBufferItem(techdata);
			VuIdentification vuId;
			SensorPaired sPaired;
			// Gen1 data holds one identification and one sensor record, while later generations
			// hold record arrays whose last entry is used.
			if (generation == DataStructureVersion.Gen1)
			{
				vuId = new VuIdentification(buffer, generation);
				sPaired = new SensorPaired(buffer, generation);
			}
			else
			{
				VuIdentificationRecordArray vuIdRA = new VuIdentificationRecordArray(buffer, generation);
				vuId = vuIdRA.GetLastRecord();
				VuSensorPairedRecordArray vuSpRA = new VuSensorPairedRecordArray(buffer, generation);
				sPaired = vuSpRA.GetLastRecord();
			}
			if (generation == DataStructureVersion.Gen1)
            {
				if (vuId.VuManufacturerName.Name.Length > 0)
				{
					string mfgName = vuId.VuManufacturerName.Name;
					int endIdx = mfgName.Length;
					// Names over 30 characters are cut at the first space from index 15 on; for
					// example, a 40-character name with that space at index 20 keeps 20
					// characters, and with no such space it is cut at 30.
					if (endIdx > 30)
						endIdx = mfgName.IndexOf(' ', 15);
					if (endIdx < 0 || endIdx > 30)
						endIdx = 30;
					mfgName = mfgName.Substring(0, endIdx).Trim();
					techinfoStringExtended = mfgName;
					endIdx = mfgName.Length;
					// The short form repeats the cut with a 12-character cap and a space searched
					// from index 8.
					if (endIdx > 12)
						endIdx = mfgName.IndexOf(' ', 8);
					if (endIdx < 0 || endIdx > 12)
						endIdx = 12;
					techinfoString = mfgName.Substring(0, endIdx).Trim();
				}
			}
			else
				techinfoStringExtended = techinfoString = vuId.VuManufacturerName.Name;

			if (vuId.VuApprovalNumber.Length > 0)
			{
				techinfoString += " " + (string)vuId.VuApprovalNumber;
				techinfoStringExtended += " " + (string)vuId.VuApprovalNumber;
			}

			if (vuId.VuPartNumber.Length > 0)
			{
				techinfoStringExtended += " VUPart: " + (string)vuId.VuPartNumber;
				techinfoString += " VUPart: " + (string)vuId.VuPartNumber;
			}

			if (vuId.VuSoftwareIdentification.VuSoftwareVersion.Length > 0)
			{
				string infostr = " " +
					TextResources.GetText(4760, "V: {0} {1}", new object[] { vuId.VuSoftwareIdentification.VuSoftwareVersion,
					vuId.VuSoftwareIdentification.VuSoftInstallationDate.DateValue.ToShortDateString() });
				techinfoString += infostr;
				techinfoStringExtended += infostr;
			}
			// Serial numbers and sensor details go only into the extended summary.
			if (vuId.VuSerialNumber.ToString().Length > 0)
				techinfoStringExtended += " " + TextResources.GetText(4761, "SN: {0}", new object[] { vuId.VuSerialNumber });
			if (sPaired.SensorApprovalNumber.Length > 0)
				techinfoStringExtended += " " + TextResources.GetText(4762, "Sensor: {0}", new object[] { sPaired.SensorApprovalNumber });
			if (sPaired.SensorSerialNumber.ToString().Length > 0)
				techinfoStringExtended += " " + TextResources.GetText(4761, "SN: {0}", new object[] { sPaired.SensorSerialNumber });
		}

    }
}
