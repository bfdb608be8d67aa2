/*
 * Draws a company card block on a Graphics surface from three values in the current user's
 * registry: card ID, company name and download date. A bold heading and three bold labels are
 * drawn, with the values beside them in a smaller regular font, and the drawing position is handed
 * back through drawingArea.
 */
using DradeVik.Tplus.Utils;
using System;
using System.Drawing;

namespace TachoPlus.Personal.Reporting
{
	public class CompanyDataIllustrator
	{
		public CompanyDataIllustrator()
		{
		}

		/// <summary>
		/// ID and company name appear only when a download date is stored. Starting from (0, 0),
		/// the labels sit at x 20 on rows 60, 80 and 100, the values at x 160, and drawingArea ends
		/// at (160, 100) with its size unchanged. Always returns true.
		/// </summary>
		public bool Illustrate(Graphics graph, ref Rectangle drawingArea, FontFamily fam, Brush brush)
		{
			string ID = null;
			string cmpName = null;
			string dwnldDate = null;
			int x = drawingArea.X;
			int y = drawingArea.Y;
			ID = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "lCardID", "");
			cmpName = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "lCompName", "");
			dwnldDate = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "ldddate", "");
			x += 10;
			y += 10;
			Font f = new Font(fam, 18f, FontStyle.Bold);
			graph.DrawString("Unternehmenskarte", f, brush, x += 5, y += 10);
			f.Dispose();
			f = new Font(fam, 11f, FontStyle.Bold);
			graph.DrawString("ID:", f, brush, x += 5, y += 40);
			graph.DrawString("Firma:", f, brush, x, y += 20);
			graph.DrawString("Heruntergeladen:", f, brush, x, y += 20);
			f.Dispose();
			f = new Font(fam, 10f, FontStyle.Regular);
			x += 140;
			y -= 40;
			if (ID != null && !ID.Equals("") && dwnldDate != null && !dwnldDate.Equals(""))
			{
				graph.DrawString(ID, f, brush, x, y);
			}
			y += 20;
			if (cmpName != null && !cmpName.Equals("") && dwnldDate != null && !dwnldDate.Equals(""))
			{
				graph.DrawString(cmpName, f, brush, x, y);
			}
			y += 20;
			if (dwnldDate != null && !dwnldDate.Equals(""))
			{
				graph.DrawString(dwnldDate, f, brush, x, y);
			}
			f.Dispose();
			drawingArea.X = x;
			drawingArea.Y = y;
			return true;
		}
	}
}
