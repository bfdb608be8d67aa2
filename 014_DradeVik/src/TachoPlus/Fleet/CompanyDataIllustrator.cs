/*
 * Reads a stored card ID, company name and download date from the current user's registry and
 * draws them as a labelled block into the given Graphics. A bold heading comes first, then bold
 * labels in one column, with the values in a regular font 140 pixels to the right of the labels.
 * The caller's rectangle is passed by ref and gets back the position of the last row drawn.
 */
using System;
using System.Drawing;

using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities;
using Microsoft.Win32;
using DradeVik.RegistryUtility;
	
namespace TachoPlus.Fleet {
	/// <summary>
	/// CompanyDataIllustrator
	/// </summary>
	public class CompanyDataIllustrator {

		/// <summary>
		/// default constructor
		/// </summary>
		public CompanyDataIllustrator() {
		}

		/// <summary>
		/// Visualizes the CompanyCard in the passed <see cref="System.Drawing.Graphics"/>
		/// if successful
		/// </summary>
		public bool Illustrate(Graphics graph, ref Rectangle drawingArea, FontFamily fam, Brush brush) {
			// Hauptinhalt der Karte
			string id = null;
			string name = null;
			string date = null;
			// Differenzwerte auf Mess
			int difX = drawingArea.X; int difY = drawingArea.Y;
			id    = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "lCardID", "");
			name  = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "lCompName", "");
			date  = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\TachoPlus", "ldddate", "");
			// The block is inset 10 pixels from the area's corner. For an area at (0,0), the
			// heading lands at (15,20) and the labels at (20,60), (20,80) and (20,100).
			difX += 10; difY += 10;
			Font f = new Font(fam, 18, FontStyle.Bold);

			graph.DrawString("Unternehmenskarte", f, brush, difX+=5, difY+=10);
			f.Dispose();
			f = new Font(fam, 11, FontStyle.Bold);
			graph.DrawString("ID:", f, brush, difX+=5, difY+=40);
			graph.DrawString("Firma:", f, brush, difX, difY+=20);
			graph.DrawString("Heruntergeladen:", f, brush, difX, difY+=20);
			f.Dispose();
			f = new Font(fam, 10, FontStyle.Regular);
			difX+=140;
			// Steps back 40 pixels to the ID row, so the values share the label rows: x=160 and
			// y=60, 80, 100 in the (0,0) example.
			difY-=40;
			// The ID and the name are drawn only when a download date is also stored. With no
			// date, only the labels appear.
			if(id!=null && !id.Equals("") && date!=null && !date.Equals("")) {
				graph.DrawString(id, f, brush, difX, difY);
			}
			difY+=20;
			if(name!=null && !name.Equals("") && date!=null && !date.Equals("")) {
				graph.DrawString(name, f, brush, difX, difY);
			}
			difY+=20;
			if(date!=null && !date.Equals("")) {
				graph.DrawString(date, f, brush, difX, difY);
			}
			f.Dispose();
			// Only X and Y change, ending at (X+160, Y+100) for the last value row; width and
			// height stay as passed. The method returns true on every path.
			drawingArea.X = difX;
			drawingArea.Y = difY;
			return true;
		}
	}
}
