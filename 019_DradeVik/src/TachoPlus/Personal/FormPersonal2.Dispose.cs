/*
 * Releases the personal form's resources and declares the modes it can render in. Dispose
 * withdraws the card-scan registration first, then releases the designer component container if
 * there is one, and only then hands over to the base form.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using InfoBox;
using Microsoft.Win32;
using DradeVik.Commons;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms;
using TachoPlus.Infringements;
using TachoPlus.Licensing;
using TachoPlus.Parser;
using TachoPlus.ParserTreeView;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using Tplus.Server;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Personal;
using TachoPlus.Personal.Reporting;
using System.Timers;
using DradeVik.Windows;
using System.Diagnostics.CodeAnalysis;

namespace TachoPlus.Personal
{
	public partial class FormPersonal2 : Form
	{
		/// <summary>
		/// Runs for both explicit disposal and finalization. Only the component container depends
		/// on disposing being true. The card-scan registration is withdrawn in either case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Comes before any disposal, so the unregistration runs while the form's components
			// still exist.
			this.UnregisterScanCard();
			// The container is disposed only on explicit disposal and only if it was created. When
			// disposing is false, managed objects are left to their own finalization, as the
			// standard .NET dispose pattern expects.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// Called last on every path, so the base form releases its window and handles after
			// this form's own parts.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Distinguishes on-screen display from two print variants, grayscale and color.
		/// </summary>
		private enum IllustrationMode
		{
			Screen,
			PrintGrayScale,
			PrintColor
		}
	}
}
