/*
 * Handles the personal form's user interaction: building toolbar buttons, taking in scanned card
 * or VU data, unattended batch output on activation, date stepping, and mouse work on the timeline
 * panel pn_zf. Scanned data enters through OnDataScanned, which resets the cursor and then reloads
 * and redraws the display. Clicks on pn_zf are hit-tested against several spot lists
 * (_toggleSpots, _iSpots, _infSpots, _ScaleSpots, _mSpots, GNSS spots). Mouse down places CAnfang
 * and CEnde and may set _cursor_ziehen and instant_display. Mouse move then drags CEnde while
 * _cursor_ziehen holds, and mouse up clears it and runs Instant_display, so the three handlers
 * share that state and run in that order.
 */
using ICSharpCode.SharpZipLib.Zip;

using DradeVik.Commons;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.controls;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms;
using TachoPlus.DbConfigLib;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Licensing;
using TachoPlus.Parser;
using TachoPlus.Properties;
using TachoPlus.SmartCardApi;
using TachoPlus.Telematics;
using GaltaFen.DataContract;

using static DradeVik.Resources.ResourceTPlusV3;



using static DradeVik.Tplus.Entities.TraficActivity.enumActivity;


namespace TachoPlus.Personal
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;

	using DradeVik.Tplus;
	using DradeVik.Tplus.Utils;
	using DradeVik.Windows.Forms;
	using TachoPlus.DbConfigLib;



	using static DradeVik.Resources.ResourceTPlusV3;


	using static DradeVik.Tplus.Entities.TraficActivity.enumActivity;


	using DradeVik.Tplus.controls;


	public partial class FormPersonal2
	{
		private void addMenuButton(ToolStrip toolStrip, string text, bool vertical, string icon, EventHandler menuAction, string toolTip, string name)
		{
			int breakon = 22;
			if (vertical)
			{
				breakon = 30;
			}

			ToolStripButton button = new ToolStripButton();
			button.AutoToolTip = true;
			// Only horizontal buttons get visible text, split at spaces by DivideText with breakon
			// (22 here) so long labels wrap under the image.
			if (!vertical)
			{
				button.Text = text.DivideText(breakon, StringUtils.DivideTextMode.SpaceCharSeparation);
			}

			button.ToolTipText = toolTip;
			button.Name = name;
			// GetObject returns null for an unknown resource name, which leaves the button without
			// an image rather than failing.
			button.Image = (Image)ResourceManager.GetObject(icon);
			button.ImageScaling = ToolStripItemImageScaling.None;
			if (vertical)
			{
				// Vertical buttons carry the label in Tag instead of Text, and AutoToolTip is off
				// so the tooltip comes only from ToolTipText.
				button.Tag = text;
				button.AutoToolTip = false;
				button.ImageAlign = ContentAlignment.MiddleRight;
				button.TextImageRelation = TextImageRelation.TextBeforeImage;
				button.TextAlign = ContentAlignment.MiddleRight;
			}
			else
			{
				button.ImageAlign = ContentAlignment.TopCenter;
				button.TextImageRelation = TextImageRelation.ImageAboveText;
			}

			button.Click += menuAction;
			toolStrip.Items.Add(button);
		}

		/// <summary>
		/// Returns -1 when the file does not exist, otherwise the plain sum of every byte value,
		/// read one byte at a time up to the length FileInfo reports; an empty file gives 0, and
		/// bytes 0x01 and 0xFF give 256.
		/// </summary>
		private long ChecksumFile(string fullPath)
		{
			long checksum = -1;

			if (File.Exists(fullPath))
			{
				checksum = 0;
				FileInfo fileInfo = new FileInfo(fullPath);
				using (FileStream stream = fileInfo.OpenRead())
				{
					long length = fileInfo.Length;
					for (int index = 0; index < length; index++)
					{
						checksum += stream.ReadByte();
					}
				}
			}

			return checksum;
		}

		private void ScanCard()
		{
			// The scan form is created once; later calls find CardReaderForm set and do nothing,
			// so the handlers are never attached twice.
			if (this.CardReaderForm == null)
			{
				this.CardReaderForm = new ScanForm();
				this.CardReaderForm.VisibleChanged += this._callBackScanFormHidden;
				this.CardReaderForm.SmartCardScanner.OnDataScanned += this._callBackDataScanned;
				this.CardReaderForm.SaveOnOK = false;
			}
		}
		private void UnregisterScanCard()
		{
		}


		private void OnDataScanned(ScanData scanData)
		{
			// Scanner callbacks may arrive on another thread, so the call is re-run on the UI
			// thread before any control is touched.
			if (InvokeRequired)
			{
				Invoke((MethodInvoker)delegate { OnDataScanned(scanData); });
				return;
			}

			if (scanData == null)
			{
				return;
			}

			if (scanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
			{
				_ccCardFile = false;
			}

			// Clearing CAnfang, CEnde and the cursor line drops any selection made on the previous
			// data.
			CEnde = DateTime.MinValue;
			CAnfang = DateTime.MinValue;
			pn_cursorLine.Visible = false;
			_currentScanData = scanData;
			_isDataSaved = false;
			_userChanged_anzDatum = false;
			if (scanData.ReferenceData.Type == ReferenceTypes.CardFile)
			{
				TimeSpan daysToGo;
				// Only dates are compared, so the time of day does not matter; this expects
				// Actuators to hold at least one entry.
				daysToGo = scanData.Actuators[0].CurrentIdentification.ValidUntil.Date.Subtract(DateTime.Now.Date);

				// 1 to 35 days left gives an information box, 0 or less gives the expired warning
				// with the sign flipped (3 days past shows 3), and more than 35 shows nothing; a
				// card valid until today counts as expired since 0 days.
				if ((daysToGo.Days) <= 35 && (daysToGo.Days > 0))
				{
					MessageBoxEx.Show(this, TextResources.GetText(5091, "Ihre Fahrerkarte wird in {0} Tage ablaufen", daysToGo.Days),
						TextResources.GetText(5092, "Fahrerkarte kurz vor Ablauf!"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else if ((daysToGo.Days) <= 0)
				{
					MessageBoxEx.Show(this, TextResources.GetText(5093, "Ihre Fahrerkarte ist seit {0} Tage abgelaufen", -daysToGo.Days),
						TextResources.GetText(5094, "Fahrerkarte abgelaufen!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			_isDataSaved = true;
			webBrowser.Visible = false;
			// The refresh runs in this order: bold dates from the events, card data, display
			// reset, then details.
			GetBoldDates(scanData.Events);
			LoadCardData();
			ResetDisplay();
			ShowDetails();
		}

		private void FormPersonal_Activated(object sender, EventArgs e)
		{
			// Activated can fire on every activation of the form, so these checks can run more
			// than once. A silent run without -pdf or -print converts .dse files; -print goes to the
			// batch below as -pdf does.
			if (FleetProperties.SilentMode && MainApp.OutputType == MainApp.enumOutputTyp.DTCOFile)
			{
				Visible = false;
				if (File.Exists(MainApp.InputPath))
				{
					// An input path that is a single file is processed with the ".pdf" extension
					// argument.
					ScanFileBatch(false, null, ".pdf", false);
				}
				else if (Directory.Exists(MainApp.InputPath))
				{
					DirectoryInfo dir = new DirectoryInfo(MainApp.InputPath);
					FileInfo[] files = dir.GetFiles("*.dse");
					int count = files.Count();

					if (count == 0)
					{
						// A directory without any .dse files ends the process with exit code 0.
						Environment.Exit(0);
					}

					int index = 0;
					foreach (FileInfo file in files)
					{
						index++;
						// GetFiles with a three-letter extension pattern also returns files whose
						// extension only begins with those letters, so the suffix is checked
						// again; index still counts every returned file.
						if (file.FullName.ToLowerInvariant().EndsWith(".dse"))
						{
							// The last argument is true for every file except the last one in the
							// array.
							ScanFileBatch(false, file.FullName, ".dsc", !(index == count));
						}
					}
				}
			}

			if (MainApp.OutputType == MainApp.enumOutputTyp.PDFFile || MainApp.OutputType == MainApp.enumOutputTyp.Printer)
			{
				Hide();
				notifyIcon.Visible = true;
				// An interval of 0 starts the batch at once; otherwise the timer polls every
				// Intervall seconds, for example 30 gives 30000 ms.
				if (MainApp.Intervall == 0)
				{
					StartScanFileBatch();
				}
				else
				{
					timer_checkforFile.Interval = 1000 * MainApp.Intervall;
					timer_checkforFile.Enabled = true;
				}
			}

			foreach (Control control in Controls)
			{
				// Exact type comparison is used, so subclasses of these controls keep their
				// background colour.
				if ((control.GetType() == typeof(Panel)
					|| control.GetType() == typeof(CheckBox)
					|| control.GetType() == typeof(Label)
					|| control.GetType() == typeof(ToolStripContainer)
					|| control.GetType() == typeof(GroupBox)
					|| control.GetType() == typeof(ToolBar)
					))
				{
					control.BackColor = Color.Transparent;
				}
			}

			// pn_Rahmen is set back to white after the loop, which would otherwise make it
			// transparent if it is a direct Panel child.
			pn_Rahmen.BackColor = Color.White;
		}

		private void timer_splash_Tick(object sender, EventArgs e)
		{
			// Stopping in the first tick makes this timer fire only once.
			timer_splash.Stop();
		}

		private void bt_cardReader_Click(object sender, EventArgs e)
		{
			// Zoom level 0 is applied through panelZoomen before the scan form is prepared, and
			// the old cursor is cleared.
			_zoomStufe = 0;
			panelZoomen();
			CEnde = DateTime.MinValue;
			CAnfang = DateTime.MinValue;
			pn_cursorLine.Visible = false;
			ScanCard();
		}

		private void pn_Rahmen_Layout(object sender, LayoutEventArgs e)
		{
			// Only at zoom level 0 does pn_zf follow the frame: width is the client width but at
			// least Size.Width - 25 (a frame 800 wide forces at least 775), and height is at least
			// 1024.
			if (_zoomStufe == 0)
			{
				pn_zf.Width = pn_Rahmen.ClientSize.Width;
				if (pn_zf.Width < pn_Rahmen.Size.Width - 25)
				{
					pn_zf.Width = pn_Rahmen.Size.Width - 25;
				}

				if (pn_zf.Height < 1024)
				{
					pn_zf.Height = 1024;
				}

				pn_zf.Invalidate();
			}
		}

		private void bt_DateCalender_Click(object sender, EventArgs e)
		{
			// The calendar is placed just under the date box, offset by the toolbox position.
			monthCalendar.Left = panel_toolbox.Left + anzDatum.Left + 5;
			monthCalendar.Top = anzDatum.Bottom + 5;
			if (!CompilationFlags.IsDataStandard)
			{
				try
				{
					// A date text that does not parse is ignored by the empty catch and the
					// calendar keeps its previous selection.
					monthCalendar.SelectionStart = DateTime.Parse(anzDatum.Text);
					monthCalendar.SelectionEnd = DateTime.Parse(anzDatum.Text);
				}
				catch
				{
				}
			}

			monthCalendar.Visible = true;
		}

		private void monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			// "{0:d}" writes the short date pattern of the current culture, the same form
			// DateTime.Parse reads back in the step buttons.
			anzDatum.Text = string.Format("{0:d}", monthCalendar.SelectionStart);
			_userChanged_anzDatum = true;

			monthCalendar.Visible = false;
            _ = string.Format("{0}", Convert.ToInt32(ViewModeCurrent));
            // Unlike the step buttons, a calendar pick refreshes at once instead of going through
            // timer_datechange_refresh.
            ResetDisplay();
        }

		private void bt_DateP_Click(object sender, EventArgs e)
		{
			try
			{
				// A date text that does not parse leaves everything unchanged, because the catch
				// swallows the exception.
				anzDatum.Text = string.Format("{0:d}", DateTime.Parse(anzDatum.Text).AddDays(1));
				_userChanged_anzDatum = true;
                _ = string.Format("{0}", Convert.ToInt32(ViewModeCurrent));

			    // Wichtig die Datenanzeige nicht beim Tedrücken verzögern :
			    timer_datechange_refresh.Stop(); 
				timer_datechange_refresh.Start ();
			}
			catch
			{
			}
		}

		private void bt_DateM_Click(object sender, EventArgs e)
		{
			try
			{
				// Same as the forward button but one day back, with the same deferred refresh.
				anzDatum.Text = string.Format("{0:d}", DateTime.Parse(anzDatum.Text).AddDays(-1));
				_userChanged_anzDatum = true;
                _ = string.Format("{0}", Convert.ToInt32(ViewModeCurrent));

                // Wichtig die Datenanzeige nicht beim Tedrücken verzögern :
                timer_datechange_refresh.Stop();
                timer_datechange_refresh.Start();
            }
            catch
			{
			}
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void OnMouseDown_pn_zf(object sender, MouseEventArgs e)
		{
			// Hit tests run in a fixed priority order: toggle spots, the remaining-times spot,
			// infringement icons, popups, timeline rows, list controls, and finally info spots;
			// several branches return early.
			pn_Rahmen.Focus();
			instant_display = false;
			panel_RemainingTimes.Visible = false;
			int newClickZeitpunkt;
			DateTime roundedBase;
			bool beforeClickedPanel = false;
			int tbUlayoutX = 0;
			int tbUlayoutY = 0;
			string tbUtext = "";
			int infNumber = 0;

			int mdx = e.X;

			ToggleSpot toggle = ToggleSpot.FindSpotWithin(e.Location, _toggleSpots);
			if (toggle != null)
			{
				toggle.IsOn = !toggle.IsOn;
				// The new toggle state is stored under the toggle's name so it is read back in
				// later sessions.
				RegistryUtils.WriteValueTachoUser(toggle.Name, toggle.IsOn);
				ResetDisplay();
				return;
			}

			// The hit box is 24 px wide, from spot.X - 4 to spot.X + 20, and 16 px high below
			// spot.Y, the same box used for infringement icons; this branch does not return.
			if (_dRoules != null && _dRoules.scheduler.spot != null
				&& mdx > _dRoules.scheduler.spot.X - 4
				&& mdx < _dRoules.scheduler.spot.X + 20
				&& e.Y > _dRoules.scheduler.spot.Y
				&& e.Y < _dRoules.scheduler.spot.Y + 16)
			{
				panel_RemainingTimes.Controls.Clear();
				RemainingDriveTimesControl rdtc =
					new RemainingDriveTimesControl();
				this.panel_RemainingTimes.Controls.Add(rdtc);
				panel_RemainingTimes.Height = rdtc.Height;
				panel_RemainingTimes.Width = rdtc.Width;
				panel_RemainingTimes.Left = _dRoules.scheduler.spot.X;
				// Keeps the panel 2 px inside pn_zf: with pn_zf 1000 wide, the panel 300 wide and
				// the spot at X 800, Left becomes 698.
				if (panel_RemainingTimes.Left + panel_RemainingTimes.Width > pn_zf.Size.Width - 2)
				{
					panel_RemainingTimes.Left = pn_zf.Size.Width - panel_RemainingTimes.Width - 2;
				}

				panel_RemainingTimes.Top = _dRoules.scheduler.spot.Y + 30;
				rdtc.ActualDateTime = _dRoules.scheduler.lastDataTime;
				List<TraficActivity>
					daydata = _dRoules.DaysFourAndAHalfPeriods(_dRoules.scheduler.lastDataTime.Date);
				TraficActivity
					ta = daydata.Get(daydata.Count - 1, null);
				if (ta != null)
				{
					TimeSpan
						driveTime = _dRoules.DurationUtc(TraficActivity.enumActivity.Drive, ta.StartUtc, ta.EndUtc);
					driveTime += _dRoules.DurationUtc(TraficActivity.enumActivity.LinkedDriveButAllowedWorkTime, ta.StartUtc, ta.EndUtc);
					TimeSpan
						pausTime = _dRoules.DurationUtc(TraficActivity.enumActivity.Paus, ta.StartUtc, ta.EndUtc);

					rdtc.DriveTillPause = driveTime;
				}
				else
				{
					rdtc.DriveTillPause = TimeSpan.Zero;
				}

				// The other figures are copied unchanged from the scheduler.
				rdtc.DriveTillEndDay = _dRoules.scheduler.lastDayDrive;
				rdtc.ExtendedDayDrive = _dRoules.scheduler.lastLongDriveCount;
				rdtc.DriveTillEndWeek = _dRoules.scheduler.weeklyDriveDone;
				rdtc.DriveLast2Weeks = _dRoules.scheduler.fortnightDriveDone;
				rdtc.lastWeekRest = _dRoules.scheduler.weeklyLongDone;
				rdtc.lastWeekRestLenght = _dRoules.scheduler.weeklyLongPauseBefore;
				rdtc.Show();
				panel_RemainingTimes.Visible = true;
			}

			foreach (PanelSpot iSpot in _iSpots)
			{
				// Every icon under the pointer adds the first infringement with the same start
				// time and number, so overlapping icons add up in one text box.
				if (mdx > iSpot.X - 4 && mdx < iSpot.X + 20 && e.Y > iSpot.Y && e.Y < iSpot.Y + 16)
				{
					foreach (Infringement i in _dRoules.Infringements)
					{
						if (i.Start == iSpot.Time && (int)i.Number == (int)iSpot.Value)
						{
							tbUlayoutX = iSpot.X;
							tbUlayoutY = iSpot.Y;
							tbUtext += i.DateTimeFromToText + Environment.NewLine + Infringement.ShortText(_dRoules.LawSettings, i)
								+ Environment.NewLine +
								"(" + Infringement.ArticleText(_dRoules.LawSettings, i) + ")" + Environment.NewLine;
							infNumber++;
							beforeClickedPanel = true;
							break;
						}
					}
				}
			}

			if (beforeClickedPanel)
			{
				// The box sits 18 px right of and 26 px above the icon, pulled back to stay 12 px
				// inside the right edge of pn_zf.
				tbUebertretung.Left = tbUlayoutX + 18;
				tbUebertretung.Top = tbUlayoutY - 26;
				if (tbUebertretung.Left + tbUebertretung.Width > pn_zf.Size.Width - 12)
				{
					tbUebertretung.Left = pn_zf.Size.Width - tbUebertretung.Width - 12;
				}

				tbUebertretung.Text = tbUtext;
				// More than one entry gets a vertical scroll bar.
				if (infNumber > 1)
				{
					tbUebertretung.ScrollBars = ScrollBars.Vertical;
				}
				else
				{
					tbUebertretung.ScrollBars = ScrollBars.None;
				}

				tbUebertretung.Visible = true;
				return;
			}
			else
			{
				tbUebertretung.Visible = false;
				// Buttons other than left or right stop here, once the infringement box is hidden.
				if (!(e.Button == MouseButtons.Left || e.Button == MouseButtons.Right))
				{
					return;
				}

				if (_infSpots != null)
				{
					PanelSpot spot = _infSpots.GetSpotUnder(mdx, e.Y, 15);
					if (spot != null)
					{
						Popup(e.X, e.Y, Color.Ivory, Font, spot.Value.ToString());
						return;
					}
				}

				beforeClickedPanel = false;
				if (_ScaleSpots == null)
				{
					return;
				}

				// Clearing the last catch rectangle makes the next mouse move recompute it; each
				// row's old cursor area is then invalidated so the previous cursor is erased.
				_pn_zf_mouseLastCatch = Rectangle.Empty;
				foreach (PanelSpot p in _ScaleSpots)
				{
					System.Drawing.Rectangle cursorRect = this._illustrator.CursorSpot(this.CAnfang, this.CEnde, p);
					if (cursorRect != System.Drawing.Rectangle.Empty)
					{
						pn_zf.Invalidate(cursorRect);
					}
				}

				foreach (PanelSpot p in _ScaleSpots)
				{
					_cursor_ziehen = false;
					// The band from 25 to 50 px below a row's top selects by event: CAnfang
					// becomes the clicked minute, the event found at that time gives CEnde, and
					// the event before it gives CAnfang.
					if (e.Y > p.Y + 25 && e.Y <= p.Y + 50)
					{
						bool con = false;
						if (e.Y > p.Y + 25)
						{
							con = true;
						}

						roundedBase = p.Time;
						newClickZeitpunkt = XToMinute((e.X));
						CAnfang = roundedBase.AddMinutes(newClickZeitpunkt);
						_actZeile = p.Y;

						// The event filter and date range are widened so the search is not limited
						// by an earlier filtering.
						_events.Filter = HelpersAnalyse.EventsFilterDriverAll;
						_events._fromDate = DateTime.MinValue;
						_events._toDate = DateTime.MaxValue;
						// Event times are kept in UTC, so the display time is converted before
						// searching and the results are converted back for display.
						_events.MoveFirst(TimeUtils.ToUtctime(CAnfang, ShowUtc, TimeZoneInfo));

						Event n = _events.GetActual();
						if (n != null)
						{
							CEnde = TimeUtils.ToDisplaytime(n.DateTime, ShowUtc, TimeZoneInfo);
							n = _events.GetPrevious();

							if (n != null && !n.IsDatastandards)
							{
								CAnfang = TimeUtils.ToDisplaytime(n.DateTime, ShowUtc, TimeZoneInfo);
								if (con == false)
								{
									if (e.Button == MouseButtons.Right)
									{
										CAnfang = CEnde;
									}
									else
									{
										CEnde = CAnfang;
									}

									_cursor_ziehen = false;
									return;
								}
								else
								{
									// con is true throughout this band, so a left click resets
									// CEnde to the clicked minute and starts dragging, while a
									// right click keeps the span between the two events.
									if (con == true && e.Button != MouseButtons.Right)
									{
										CEnde = p.Time.AddMinutes(newClickZeitpunkt);
										_cursor_ziehen = true;
										instant_display = true;
										return;
									}
									else
									{
										_cursor_ziehen = false;
										return;
									}
								}
							}
						}
					}

					// The band from 52 to 72 px below a row's top places a single cursor point at
					// the clicked minute.
					if (e.Y > p.Y + 52 && e.Y <= p.Y + 72)
					{
						beforeClickedPanel = true;
						roundedBase = p.Time;
						newClickZeitpunkt = XToMinute(e.X);
						CAnfang = roundedBase.AddMinutes(newClickZeitpunkt);
						_actZeile = p.Y;
						break;
					}
				}

				if (beforeClickedPanel)
				{
					// The snap window in minutes is 1 + CATCHPIXELS / _minuteSize; a right click
					// narrows it to 1, so it snaps only when the nearest event is less than a
					// minute away.
					int nbMinutesAroundAccumPoint = 1 + (int)(CATCHPIXELS / _minuteSize);
					if (e.Button == MouseButtons.Right)
					{
						nbMinutesAroundAccumPoint = 1;
					}

					DateTime nearestPoint = CAnfang;
					nearestPoint = HelpersAnalyse.FindNearest(CAnfang, _events, ShowUtc, TimeZoneInfo);
					if ((CAnfang - nearestPoint).TotalMinutes < nbMinutesAroundAccumPoint)
					{
						if ((CAnfang - nearestPoint).TotalMinutes > -nbMinutesAroundAccumPoint)
						{
							CAnfang = nearestPoint;
						}
					}

					// A point cursor starts with CEnde equal to CAnfang and turns on dragging, so
					// mouse moves can stretch it.
					CEnde = CAnfang;
					_cursor_ziehen = true;

					instant_display = true;
				}

				if (_mSpots != null)
				{
					foreach (PanelSpot spot in _mSpots)
					{
						// A spot without a value is the list header: its first 25 px expand every
						// infringement's details and the area from +30 to +55 collapses them all;
						// clearing _ScaleSpots and invalidating makes the repaint rebuild the
						// layout.
						if (spot.Value == null && e.Y > spot.Y && e.Y <= spot.Y + 20)
						{
							if (mdx > spot.X && mdx <= spot.X + 25)
							{
								for (int i = 0; i < _dRoules.Infringements.Count; i++)
								{
									_dRoules.Infringements.Get(i, null).ShowDetail = true;
								}

								_ScaleSpots.Clear();
								pn_zf.Invalidate();
								break;
							}
							else if (mdx > spot.X + 30 && mdx <= spot.X + 55)
							{
								for (int i = 0; i < _dRoules.Infringements.Count; i++)
								{
									_dRoules.Infringements.Get(i, null).ShowDetail = false;
								}

								_ScaleSpots.Clear();
								pn_zf.Invalidate();
								break;
							}
						}

						if (spot.Value != null && e.Y > spot.Y && e.Y <= spot.Y + 20)
						{
							// Per-infringement columns, measured from spot.X: -4 to 19 toggles the
							// blind-out override, 20 to 37 Coincidence, 38 to 55 Careless, and 56
							// to 78 the detail view.
							if (e.X > spot.X - 4 && e.X <= spot.X + 19)
							{
								((InfringementBaseWithFines)spot.Value).UpdateBlindOutOverride(!((InfringementBaseWithFines)spot.Value).BlindOut, null);
								pn_zf.Invalidate();
								break;
							}
							else if (
							e.X > spot.X + 20 && e.X <= spot.X + 37)
							{
								((Infringement)spot.Value).Coincidence = !((Infringement)spot.Value).Coincidence;
								pn_zf.Invalidate();
								break;
							}
							else if (
							e.X > spot.X + 38 && e.X <= spot.X + 55)
							{
								((Infringement)spot.Value).Careless = !((Infringement)spot.Value).Careless;
								pn_zf.Invalidate();
								break;
							}

							pn_cursorLine.Visible = false;
							if (e.X > spot.X + 56 && e.X <= spot.X + 78)
							{
								if (((Infringement)spot.Value).ShowDetail)
								{
									((Infringement)spot.Value).ShowDetail = false;
									_ScaleSpots.Clear();
									pn_zf.Invalidate();
									break;
								}
								else
								{
									((Infringement)spot.Value).ShowDetail = true;
									_ScaleSpots.Clear();
									pn_zf.Invalidate();
									break;
								}
							}
						}
					}
				}

				// Runs for every left or right click that reaches this point, including clicks
				// that already placed a cursor.
				FindInfoSpots(e);
			}
		}

		/// <summary>
		/// Returns false for null input; popup spots in _infSpots are checked first, then GNSS
		/// spots within 10 px vertically, and the result tells whether anything was shown.
		/// </summary>
		private bool FindInfoSpots(MouseEventArgs e)
		{
			bool spotFound = false;

			if (e == null)
			{
				return spotFound;
			}

			TachoPlus.Infringements.PanelSpot spot = this._infSpots?.GetSpotUnder(e.X, e.Y, 15);
			if (spot != null)
			{
				Popup(e.X, e.Y, Color.Ivory, this.Font, spot.Value?.ToString() ?? "");
				spotFound = true;
			}
			else if (this._illustrator != null)
			{
				const int maxVerticalMouseDiffPixels = 10;
				if ((spot = this._illustrator.GnssLocations.GetSpotUnder(e.X, e.Y, maxVerticalMouseDiffPixels)) != null)
				{
					DisplayGpsLocation(spot);   // if we find a spot, be sure not to display a popup
					spotFound = true;
				}
			}
			return spotFound;
		}

		private void DisplayGpsLocation(PanelSpot gpsLocationSpot)
		{
			// Only spots that carry an Event can be shown as a GPS position.
			if (gpsLocationSpot.Value == null || !(gpsLocationSpot.Value is Event))
			{
				return;
			}

			PanelSpot previousSpot = this._illustrator.GnssLocations.GetPrevious(gpsLocationSpot);
			if (!(previousSpot?.Value is Event))
			{
				// With _ScaleSpots null, later mouse down and mouse move handlers stop before
				// doing any cursor work.
				this._ScaleSpots = null;// we need only info spots to be selectable
			}

			// The previous GNSS spot's event, when there is one, is passed along so the control
			// gets both positions.
			GpsLocationControl gpsLocationControl = new GpsLocationControl((Event)gpsLocationSpot.Value, (Event)previousSpot?.Value, null);

			gpsLocationControl.EnablePositionLink = true;
			gpsLocationControl.SetSimpleView(true);

			this.DisplayControlInPanel(gpsLocationControl, gpsLocationSpot);
		}

		private void DisplayControlInPanel(UserControl control, PanelSpot spot)
		{
			// The control is wrapped in a new panel of the same size, added to pn_Rahmen and
			// brought to the front.
			Panel panel = new Panel();
			panel.Controls.Add(control);
			panel.Height = control.Height;
			panel.Width = control.Width;
			// spot is needed to locate panel : 
			// pn_Rahmen.DisplayRectangle is needed to compensate screen shifting due to scroolbar position :
			panel.Left = this.pn_Rahmen.DisplayRectangle.X + spot.X;
			// spot should be adjusted to avoid cutting right
			if (panel.Left + panel.Width > this.pn_zf.Size.Width - SystemInformation.VerticalScrollBarWidth)
			{
				// Keeps the panel out from under the vertical scroll bar.
				panel.Left = this.pn_zf.Size.Width - panel.Width - SystemInformation.VerticalScrollBarWidth;
			}

			int narrowCrossingTopCorrection = spot.Y;
			// Adding pn_zf.Top converts the spot's y from pn_zf into pn_Rahmen coordinates; the
			// panel appears 30 px below the spot.
			panel.Top = narrowCrossingTopCorrection + 30 + this.pn_zf.Top;

			panel.Visible = true;

			this.pn_Rahmen.Controls.Add(panel);
			panel.BringToFront();
		}

		private bool scrollDayUp()
		{
			// AutoScrollPosition reads back as negative offsets but is set with positive ones,
			// hence the sign flips here and below.
			if (pn_Rahmen.AutoScrollPosition.Y == 0)
			{
				return false;
			}

			// This walks DayPosYs from the end to the last day start above the current offset:
			// with starts 0, 400 and 800 and an offset of 500 it scrolls to 400, and from 400 it
			// scrolls to 0.
			for (int i = DayPosYs.Count - 1; i >= 0; i--)
			{
				if (-pn_Rahmen.AutoScrollPosition.Y > DayPosYs[i])
				{
					pn_Rahmen.AutoScrollPosition = new System.Drawing.Point(-pn_Rahmen.AutoScrollPosition.X, DayPosYs[i]);
					return true;
				}
			}

			return false;
		}

		private bool scrollDayDown()
		{
			// At the bottom, meaning the offset is at least the content height minus the client
			// height, it does not scroll.
			if (-pn_Rahmen.AutoScrollPosition.Y >= pn_zf.Height - pn_Rahmen.ClientSize.Height)
			{
				return false;
			}

			// Picks the first day start below the current offset: from 400 with starts 0, 400 and
			// 800 it scrolls to 800.
			foreach (int p in DayPosYs)
			{
				if (-pn_Rahmen.AutoScrollPosition.Y < p)
				{
					pn_Rahmen.AutoScrollPosition = new System.Drawing.Point(-pn_Rahmen.AutoScrollPosition.X, p);
					return true;
				}
			}

			return false;
		}

		private void OnMouseMove_pn_zf(object sender, MouseEventArgs e)
		{
			DateTime newdate = DateTime.MinValue;
			if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right)
			{
				return;
			}

			// While the pointer stays inside the last snapped minute or snap zone, nothing needs
			// recomputing.
			if (_pn_zf_mouseLastCatch.Contains(e.Location))
			{
				// _pn_zf_mouseLastCatch has already been computed for this Mouse Position.
				return;
			}

			Rectangle rect = Rectangle.Empty;
			if (_ScaleSpots == null)
			{
				return;
			}

			// pn_zf.Top is the negative scroll offset, so -pn_zf.Top is the y of the visible top
			// edge: scrolled by 300 px, any y below 300 lies above the view.
			if (e.Y < -pn_zf.Top)
			{
				// DoEvents can dispatch further mouse moves during the pause, so _semafore_Border
				// keeps the border scroll from starting again inside itself.
				if (_semafore_Border)
				{
					return;
				}
				_semafore_Border = true;
				if (scrollDayUp())
				{
					Application.DoEvents();
					Thread.Sleep(500);

					_semafore_Border = false;
					return;
				}
				_semafore_Border = false;
			}

			if (e.Y > pn_Rahmen.Height - pn_zf.Top)
			{
				if (_semafore_Border)
				{
					return;
				}
				_semafore_Border = true;
				if (scrollDayDown())
				{
					Application.DoEvents();
					Thread.Sleep(500);

					_semafore_Border = false;
					return;
				}
				_semafore_Border = false;
			}

			if (_cursor_ziehen)
			{
				foreach (PanelSpot p in _ScaleSpots)
				{
					// Each row's drag band is 80 px high from its top; the minute under the
					// pointer becomes the new date.
					if (e.Y > p.Y && e.Y <= p.Y + 80)
					{
						newdate = p.Time.Date;
						newdate = newdate.AddMinutes(XToMinute((e.X)));
						// The catch rectangle is one minute wide, centred on the minute, so
						// further moves within it are skipped.
						rect = new Rectangle(MinuteToX(newdate) - (int)(_minuteSize / 2), p.Y, (int)(_minuteSize + 0.5), 80);
						break;
					}
				}

				if (rect == Rectangle.Empty)
				{
					return;
				}

				if (e.Button == MouseButtons.Left)
				{
					if (_zoomStufe < 3)
					{
						// Below zoom level 3 a left drag snaps to an event within the snap window
						// and widens the catch zone to that many minutes on each side.
						int nbMinutesAroundAccumPoint = 1 + (int)(CATCHPIXELS / _minuteSize);
						DateTime nearestPoint = HelpersAnalyse.FindNearest(newdate, _events, ShowUtc, TimeZoneInfo);
						int nearestOffsetMinutes = (int)((newdate - nearestPoint).TotalMinutes);

						if (nearestOffsetMinutes < nbMinutesAroundAccumPoint && nearestOffsetMinutes > -nbMinutesAroundAccumPoint)
						{
							newdate = nearestPoint;
							// The widening is capped by the minutes to the next event, so the
							// catch zone does not swallow it.
							int nbMinutesIntegration = Math.Min(nbMinutesAroundAccumPoint, HelpersAnalyse.MinutesToNext(newdate, _events, ShowUtc, TimeZoneInfo));
							rect = new Rectangle(MinuteToX(newdate) - (int)(_minuteSize * nbMinutesIntegration), rect.Y, (int)(_minuteSize * nbMinutesIntegration * 2), 80);
						}
					}
				}

				_pn_zf_mouseLastCatch = rect;
				_pn_zf_mouseLastDay = newdate;

				CEnde = newdate;
			}
		}

		private void OnResize_pn_zf(object sender, EventArgs e)
		{
			// _minuteSize is pixels per minute across 24 hours with 10 px kept free: a width of
			// 1450 gives 1440 / 1440 = 1.0.
			_minuteSize = (pn_zf.Width - 10) / (24.0 * 60.0);
			// The cursor line is redrawn at CEnde for the new scale.
			SetCursorLine(CEnde);
		}

		private void OnMouseUp_pn_zf(object sender, MouseEventArgs e)
		{
			// Dragging ends on release; instant_display is set only by mouse downs that placed a
			// cursor.
			_cursor_ziehen = false;
			if (instant_display == true)
			{
				this.Instant_display();
			}
		}

		private void OnMouseEnter_pn_Rahmen(object sender, EventArgs e)
		{
			// Focusing the scrolling frame on entry lets it receive keyboard and mouse wheel
			// input.
			pn_Rahmen.Focus();
		}
	}
}
