using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;
using Illustrator = TachoPlus.Personal.Illustrator;

namespace DradeVik.Tplus.Data
{
	/// <summary>
	/// The archive view's calibration list: the calibration records of a vehicle's unit (the VU
	/// calibration events), date and record, drawn a page at a time as ControlCompanyList draws the
	/// company and control records.
	/// </summary>
	internal class CalibrationList
	{
		private readonly List<string[]> _rows = new List<string[]>();
		private readonly string _vehiclePlate;
		private int _rowPos;

		internal CalibrationList(EntityFilter vehicleFilter)
		{
			_vehiclePlate = vehicleFilter.Value;
			using (SqlConnection conn = new SqlConnection(CustomConfig.DefaultDbConnectionString))
			using (SqlCommand cmd = new SqlCommand(
				"SELECT e.edatetime, e.evalue FROM t_events e JOIN t_evntsources_ids ei ON ei.id = e.eventsource_id" +
				" WHERE ei.eventsource = @vehicle AND e.esubtype IN (@record, @extended) ORDER BY e.edatetime", conn))
			{
				cmd.Parameters.AddWithValue("@vehicle", vehicleFilter.Key);
				cmd.Parameters.AddWithValue("@record", (int)EventSubtypes.VuCalibrationRecord);
				cmd.Parameters.AddWithValue("@extended", (int)EventSubtypes.VuCalibrationRecordExtended);
				conn.Open();
				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						_rows.Add(new string[] { System.DateTime.SpecifyKind(reader.GetDateTime(0), System.DateTimeKind.Utc).ToLocalTime().ToString("g"), System.Convert.ToString(reader.GetValue(1)).Replace(';', ' ') });
			}
		}

		/// <summary>
		/// Draws the list from where the last page ended. True when the page is full (the caller adds
		/// a page and calls again); false when done, zf.Y then below the list.
		/// </summary>
		internal bool DrawList(Graphics graph, ref Rectangle zf, int maxY, Illustrator illustrator)
		{
			using (Font bold = new Font("Arial", 10f, FontStyle.Bold))
			using (Font font = new Font("Arial", 10f, FontStyle.Regular))
			{
				int height = (int)font.GetHeight() + 5;
				int y = zf.Y + 10;
				if (_rowPos == 0)
				{
					graph.DrawString(TextResources.GetText(0, "Kalibrierungen für Fahrzeug") + " " + _vehiclePlate, bold, Brushes.Black, zf.X, y);
					y += (int)(height * 1.5);
				}
				for (; _rowPos < _rows.Count; _rowPos++)
				{
					if (y + 10 * height > maxY)
						return true;
					graph.DrawString(_rows[_rowPos][0], font, Brushes.Black, zf.X, y);
					graph.DrawString(_rows[_rowPos][1], font, Brushes.Black, new RectangleF(zf.X + 150, y, zf.Width - 150, height));
					y += height;
				}
				zf.Y = y;
				_rowPos = 0;
				return false;
			}
		}
	}
}
