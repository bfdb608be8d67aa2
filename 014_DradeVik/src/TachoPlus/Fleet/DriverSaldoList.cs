using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;
using DradeVik.Tplus.Server;
using TachoPlus.Properties;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using Illustrator = TachoPlus.Personal.Illustrator;

namespace DradeVik.Windows.Forms
{
	/// <summary>
	/// The archive view's balance list: the given drivers' balances (saldo, legal saldo, holiday
	/// balance) on a day, as 040's ClientAdapter reads them from the day activities; drawn a page at
	/// a time.
	/// </summary>
	public class DriverSaldoList
	{
		private readonly List<string[]> _rows = new List<string[]>();
		private readonly DateTime _day;
		private int _rowPos;

		public DriverSaldoList(IEnumerable<EntityFilter> drivers, DateTime day)
		{
			_day = day;
			using (SqlConnection conn = new SqlConnection(CustomConfig.DefaultDbConnectionString))
			{
				conn.Open();
				foreach (EntityFilter driver in drivers)
				{
					if (driver.Key <= 0)
						continue;
					var row = ClientAdapter.GetDBDriverSaldoTima(conn, driver.Key, day, null,
						MainProperties.GSetting.PaneUser.UserTimeZone.Id, MainProperties.GSetting.PaneView.ShowUtc);
					if (row != null)
						_rows.Add(new string[] { driver.Value, ToHm(row.Saldo), ToHm(row.Saldo_law), ToHm(row.Saldo_vacation) });
				}
			}
		}

		/// <summary>
		/// Draws the list from where the last page ended. True when the page is full (the caller adds
		/// a page and calls again); false when done, zf.Y then below the list.
		/// </summary>
		public bool DrawSaldoList(Graphics graph, ref Rectangle zf, int maxY, Illustrator illustrator)
		{
			using (Font bold = new Font("Arial", 10f, FontStyle.Bold))
			using (Font font = new Font("Arial", 10f, FontStyle.Regular))
			{
				int height = (int)font.GetHeight() + 5;
				int[] columns = { 0, 300, 420, 540 };
				int y = zf.Y + 10;
				if (_rowPos == 0)
				{
					graph.DrawString(TextResources.GetText(2255, "Saldi per {0:dd.MM.yy}", _day), bold, Brushes.Black, zf.X, y);
					y += (int)(height * 1.5);
				}
				for (; _rowPos < _rows.Count; _rowPos++)
				{
					if (y + 10 * height > maxY)
						return true;
					for (int i = 0; i < columns.Length; i++)
						graph.DrawString(_rows[_rowPos][i], font, Brushes.Black, zf.X + columns[i], y);
					y += height;
				}
				zf.Y = y;
				_rowPos = 0;
				return false;
			}
		}

		private static string ToHm(int minutes)
		{
			return (minutes < 0 ? "-" : "") + string.Format("{0:0}:{1:00}", Math.Abs(minutes) / 60, Math.Abs(minutes) % 60);
		}
	}
}
