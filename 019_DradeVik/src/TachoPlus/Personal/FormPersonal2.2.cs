/*
 * Releases the personal form's resources and declares the modes it can render in. Dispose
 * withdraws the card-scan registration first, then releases the designer component container if
 * there is one, and only then hands over to the base form.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using InfoBox;
using Microsoft.Win32;
using ProjectX.Funktionen;
using DradeVik.Commons;
using DradeVik.Crypto;
using DradeVik.GUI;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Encryption;
using DradeVik.Tplus.Entities.Persons;
using DradeVik.Tplus.ExceptionLogger;
using DradeVik.Tplus.TachoCard.CardContent;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.DragAndDrop;
using DradeVik.Windows.Forms;
using TachoPlus.Client.Best_Practice;
using TachoPlus.Commons;
using TachoPlus.Commons.Forms;
using TachoPlus.Entities.Persons;
using TachoPlus.Forms.Tacho;
using TachoPlus.Import;
using TachoPlus.Infringements;
using TachoPlus.Infringements.Base;
using TachoPlus.Infringements.Helpers;
using TachoPlus.Licensing;
using TachoPlus.Licensing.Tacho;
using TachoPlus.Logger;
using TachoPlus.LogViewer.DarstellerRahmen;
using TachoPlus.Parser;
using TachoPlus.ParserTreeView;
using TachoPlus.Personal.Configurations;
using TachoPlus.Personal.Geofencing;
using TachoPlus.Personal.TachoCard;
using TachoPlus.Personal.Vehicle;
using TachoPlus.Properties;
using TachoPlus.PsgLog;
using TachoPlus.Reader;
using TachoPlus.Registration;
using TachoPlus.SharedControls;
using TachoPlus.SharedControls.Forms;
using TachoPlus.StatisticalAnalysis;
using TachoPlus.TestExport;
using TachoPlus.TreiberKarte;
using TachoPlus.Upload;
using TplusEdit.XmlFunktionen;
using Tplus.Core.Enums;
using Tplus.Server;
using TPlusParser.TreeNodeExtensions;
using TPlusSmartcardApi.Helpers;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.Limits;
using GaltaFen.DataContract.TachoGroups;
using VU.Serial;
using ScreenshotPDFExport;
using TachoPlus.Microtachos;
using TachoPlus.Commons.Windows;
using CardReader;
using TachoPlus.Password;
using TachoPlus.Elo.ViewModel;
using TachoPlus.Elo.View;
using TachoPlus.Elo.Comment.ViewModel;
using TachoPlus.Elo.Manual.ViewModel;
using TachoPlus.Personal.Elo.ViewModel;
using TachoPlus.Personal.Elo.Columns;
using TachoPlus.Personal.Elo.Rows;
using TachoPlus.Personal;
using TachoPlus.Annual.ELB.ViewModel;
using TachoPlus.Annual.ELB;
using TachoPlus.Annual.Elo;
using TachoPlus.Annual;
using TachoPlus.GapAnalysis;
using TachoPlus.Personal.Reporting;
using Tplus.Entities.Collections.Groups;
using GaltaFen.DataContract.Lists;
using TachoPlus.Personal.Wizard;
using TachoPlus.SharedControls.Forms.ExpandableBottomPanel;
using TachoPlus.PanelManager;
using TachoPlus.SharedControls.Forms.MainFormBase;
using TachoPlus.SharedControls.Forms.ApplicationMenu.Items;
using TachoPlus.SharedControls.Forms.Ribbon.ContextTabs;
using TachoPlus.CardTerminalConfig;
using DradeVik.Tplus.Entities.Org.Organisations;
using DradeVik.Resources.Fonts;
using TachoPlus.SharedControls.Forms.ApplicationMenu;
using TachoPlus.SharedControls.Forms.Templates;
using TachoPlus.Personal.ListCorrections;
using DradeVik.Tplus.Entities.Vehicles;
using DradeVik.Tplus.Entities.Persons.Calendar;
using TachoPlus.SharedControlsLibraries.Export;
using DradeVik.Windows.Types;
using TachoPlus.Telematics.Entities;
using System.Timers;
using TachoPlus.Temperature;
using DradeVik.Windows;
using DradeVik.Tplus.Entities.Org.Kind;
using TachoPlus.SharedControls.Forms.CalendarManagement;
using TachoPlus.Personal.Data;
using System.Diagnostics.CodeAnalysis;
using TachoPlus.Personal.OpenProtocol;
using TPlusEntities.Helper;
using TachoPlus.Personal.ListCorrections.IntervalCorrections;
using TachoPlus.Personal.CSVExport;
using Tplus.DSS.VU;
using Tplus.DSS;
using TPlusSmartcardApi.Helpers.DriverCardHelper;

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
			bool flag = disposing && this.components != null;
			if (flag)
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
