/*
 * Maps a date range onto a virtual integer scroll position so the X axis can show any power-of-two
 * slice of it. Tick labels and series line widths are chosen to suit the visible span. The start
 * time and a days-per-unit scale turn scroll bar units into OLE Automation dates, and the zoom
 * track bar value is the base-2 exponent of the thumb length. Track bar changes reach SetZoom
 * through ValueChanged. Scroll, drag and centering calls all go through SetAxis, which raises
 * Scrolled; SetInterval raises Rescaled. A red vertical cursor line can be shown, and zooming
 * keeps it in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Dradevik.Tplus.ChartHelper
{
	public class RescaledEventArgs : EventArgs
	{
		public Axis Axis { get; set; }
		public RescaledEventArgs(Axis axis)
		{
			Axis = axis;
		}
	}

	public class TimeAxis
	{
		ScrollBar _scrollBar=null;
		TrackBar _zoomBar;
		Chart _chart;
		Axis _axis;
		Annotation _cursor;

		public event EventHandler<RescaledEventArgs> Rescaled;
		public event EventHandler<RescaledEventArgs> Scrolled;

		/// <param name="start">Pradzia</param>
		/// <param name="end">Pabaiga</param>
		/// <param name="maxZoomed"> Maksimalus padidinimas, tai yra koks mazziausias laiko vienetas rodomas</param>
		/// <param name="scrollBar">Atskiras rodiklis </param>
		/// <param name="zoomBar">Atskiras rodiklis </param>
		public TimeAxis(Chart chart, Axis axis, DateTime start, DateTime end, TimeSpan maxZoomed, ScrollBar scrollBar, TrackBar zoomBar)
		{
			_chart = chart;
			_axis = axis;

			_zoomBar = zoomBar;

			if (_zoomBar == null)
			{
				_zoomBar = new TrackBar();
			}

			// Level n shows 2^n scroll units; the bar starts at the maximum, 30, so the thumb
			// fills the bar and the full range is visible.
			_zoomBar.Maximum = 30;
			_zoomBar.Minimum = 10;
			_zoomBar.Value = _zoomBar.Maximum;
			_zoomBar.SmallChange = 1;
			_zoomBar.LargeChange = 5;
			_zoomBar.TickFrequency = 5;
			_zoomBar.ValueChanged += new EventHandler(_zoomBar_ValueChanged);


			_scrollBar = scrollBar;

			if (_scrollBar == null)
			{
				_scrollBar = new HScrollBar();
			}

			// 2^30 units give a fine integer position while staying inside the int range that
			// ScrollBar uses.
			_scrollBar.Maximum = 1 << _zoomBar.Value;
			_scrollBar.LargeChange = _scrollBar.Maximum;
			_scrollBar.SmallChange = _scrollBar.LargeChange / 16;
			_scrollBar.Scroll += new ScrollEventHandler(bar_Scroll);

			// The cursor line is bound to this X axis and stays hidden until SetCursor places it.
			_cursor = new VerticalLineAnnotation();
			_cursor.LineColor = Color.Red;
			_cursor.Y = 0;
			_cursor.Height = 100;
			_cursor.ClipToChartArea = FindChartAreaName();
			_cursor.AxisX = _axis;
			_cursor.Visible = false;
			_cursor.X = 0;
			_chart.Annotations.Add(_cursor);

			initScale(start, end, maxZoomed);
		}

		/// <summary>
		/// Unhooks the axis from its scroll and zoom bars and takes its cursor line off the chart, so
		/// that an axis built after it on the same bars is the only one to move them.
		/// </summary>
		public void Detach()
		{
			_zoomBar.ValueChanged -= new EventHandler(_zoomBar_ValueChanged);
			_scrollBar.Scroll -= new ScrollEventHandler(bar_Scroll);
			_chart.Annotations.Remove(_cursor);
		}

		public void SetCursor(DateTime pos)
		{
			ScrollToVisible(pos);
			_cursor.X = pos.ToOADate();
			_cursor.Visible = true;
		}

		/// <summary> Nukeiciamas grafikas tokiu atveju, kai pos pozicijos rodoma nesimato</summary>
		public void ScrollToVisible(DateTime pos)
		{
			double d = pos.ToOADate();
			// The axis Minimum and Maximum hold only the visible window, so this tests visibility,
			// not the whole data range.
			if (d < _axis.Minimum || d > _axis.Maximum)
				ScrollToCenter(pos);
		}

		/// <summary> Nukeiciamas grafikas tokiu atveju, kai pos pozicija isdestoma grafiko idealiai viduryje</summary>
		public void ScrollToCenter(DateTime pos)
		{
			// Any exception from the conversion or the scroll bar assignments is discarded, and
			// whatever was set before it stays.
			try
			{
				// Converts the date to a scroll unit index, then places the thumb so the index
				// sits at its middle, clamped at both ends.
				int idx = (int)((pos.ToOADate() - _offset) / _scale);
				if (idx - _scrollBar.LargeChange/2 < 0)
					_scrollBar.Value = 0;
				else if (idx + _scrollBar.LargeChange / 2 > _scrollBar.Maximum)
					_scrollBar.Value = _scrollBar.Maximum - _scrollBar.LargeChange;
				else
					_scrollBar.Value = idx - _scrollBar.LargeChange / 2;
				_chart.ChartAreas.SuspendUpdates();
				SetAxis();
				_chart.ChartAreas.ResumeUpdates();
			}
			catch
			{
			}

		}

		/// <summary> Laiko X asi (data ir laikas) rodomas piksele</summary>
		/// <returns>Laikas, kuris yra toje pixely koordinatėje</returns>
		public DateTime XPixelTime(int pixelX)
		{
			return DateTime.FromOADate(_axis.PixelPositionToValue(pixelX));
		}

		/// <summary> Nu ciamas grafikas </summary>
		/// <param name="pixel">'+' ekrano desinen, '-' ekrano kair </param>
		public void Scroll(int pixel)
		{
			// Gives scroll units per pixel of the visible plot width. Subtracting means a drag to
			// the right moves the window to earlier times, so the data follows the mouse.
			double scale = _scrollBar.LargeChange / (_axis.ValueToPixelPosition(_axis.Maximum) - _axis.ValueToPixelPosition(_axis.Minimum));
			int candidate = _scrollBar.Value - (int)(pixel * scale);
			// A move past either end is dropped entirely rather than clamped.
			if (candidate >= 0 && candidate <= _scrollBar.Maximum - _scrollBar.LargeChange)
			{
				_scrollBar.Value = candidate;
				_chart.ChartAreas.SuspendUpdates();
				SetAxis();
				_chart.ChartAreas.ResumeUpdates();
			}
		}

		public bool ZoomIn()
		{
			// A smaller track bar value means a narrower span, so zooming in steps down.
			if (_zoomBar.Value <= _zoomBar.Minimum)
			{
				return false;
			}

			_zoomBar.Value--;

			return true;
		}

		public bool ZoomOut()
		{
			if (_zoomBar.Value >= _zoomBar.Maximum)
			{
				return false;
			}

			_zoomBar.Value++;

			return true;
		}

		private double _scale=1.0;
		private double _offset=1.0;
		
		/// <summary>
		/// The loop raises the lowest zoom level until its span covers maxZoomed. Example: for a
		/// one-day range one unit is 2^-30 day, and one minute needs about 745,654 units, so
		/// Minimum ends at 20, a span of about 1.4 minutes.
		/// </summary>
		void initScale(DateTime start, DateTime end, TimeSpan maxZoomed)
		{
			// start time coordinates in the units of axis
			_offset = start.ToOADate();
			// the scale between axis and scrollbar
			// initially axis and scrollbar coincide
			_scale = (end.ToOADate() - _offset) / _scrollBar.Maximum;

			// minimum zoom still covers maxZoomed
			while ( _zoomBar.Minimum < _zoomBar.Maximum && (1 << _zoomBar.Minimum) < (maxZoomed.TotalDays / _scale) )
			{
				++_zoomBar.Minimum;
			}

			_chart.ChartAreas.SuspendUpdates();
			_axis.IntervalType = DateTimeIntervalType.Days;
			_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
			SetAxis();
			SetInterval();
			_chart.ChartAreas.ResumeUpdates();
		}

		void SetZoom()
		{
			// linear axis adaptation
			double ratio = 0.5;

			// The zoom anchor defaults to the middle of the current view, with ratio 0.5.
			int target = _scrollBar.Value + _scrollBar.LargeChange / 2;
			if (_cursor.Visible && _cursor.X > _axis.Minimum && _cursor.X < _axis.Maximum)
			{
				// When the cursor is visible, it becomes the anchor and ratio becomes its fraction
				// across the view, so it stays at the same place on screen.
				target = (int) ((_cursor.X - _offset) / _scale);
				ratio = (target - _scrollBar.Value) / (double)_scrollBar.LargeChange;
			}

			_scrollBar.LargeChange = 1 << _zoomBar.Value; // exponent
			_scrollBar.SmallChange = _scrollBar.LargeChange / 16;
			// Example: LargeChange 2^20, Value 1,000,000 and cursor index 1,262,144 give ratio
			// 0.25; zooming to 2^19 gives advance 131,072 and Value 1,131,072, which keeps the
			// cursor a quarter of the way into the view.
			int advance = (int)(_scrollBar.LargeChange * ratio);
			// Clamps so the window stays between 0 and Maximum minus LargeChange.
			if ( target < advance )
			{
				_scrollBar.Value = 0;
			}
			else if (target - advance > _scrollBar.Maximum - _scrollBar.LargeChange)
			{
				_scrollBar.Value = _scrollBar.Maximum - _scrollBar.LargeChange;
			}
			else
			{
				_scrollBar.Value = target - advance;
			}

			_chart.ChartAreas.SuspendUpdates();
			SetAxis();
			SetInterval();
			_chart.ChartAreas.ResumeUpdates();
		}

		void SetAxis()
		{
			if (_scrollBar == null || _axis == null)
				return;
			// The axis limits are the thumb position and length turned back into dates with the
			// offset and scale from initScale.
			_axis.Minimum = _offset + _scrollBar.Value * _scale;
			_axis.Maximum = _axis.Minimum + _scrollBar.LargeChange * _scale;

			if (Scrolled != null)
				Scrolled(this, new RescaledEventArgs(_axis));
		}

		void SetInterval()
		{
			// Length is in days because the axis holds OLE Automation dates, so each branch
			// compares it with a fraction of a day.
			double length = _axis.Maximum - _axis.Minimum;

			// at least 20 full days: YEARS/MONTHS/DAYS, step in DAYS
			if (length > 20) // 20D
			{
				_axis.IntervalType = DateTimeIntervalType.Days;     //Y-m-d
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
				_axis.LabelStyle.Format = "d";
				_axis.Interval = 10;
				_axis.MinorGrid.Interval = 2;
				ChangeBorderWidthForAllChartSeries(/*isBold*/false);
			}
			// less than 20 days: DAYS, step in 2 DAYS
			else if (length > 4) // 4D
			{
				_axis.IntervalType = DateTimeIntervalType.Days;     // m-d or y-mm-dd
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
				_axis.LabelStyle.Format = "d";
				_axis.Interval = 2;
				_axis.MinorGrid.Interval = 1 / 2.0;
				ChangeBorderWidthForAllChartSeries(/*isBold*/false);
			}
			// less than few days: DAYS (12H), step in 2H
			else if (length > 1) // 1D
			{
				_axis.IntervalType = DateTimeIntervalType.Days;     // Jan 15
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
				_axis.LabelStyle.Format = "g";
				_axis.Interval = 1 / 2.0;
				_axis.MinorGrid.Interval = 1 / 12.0;   // 2 hours
				ChangeBorderWidthForAllChartSeries(/*isBold*/false);
			}
			// less than a full day: DAYS (3H), step in half hours
			else if (length > 6/24.0) // 6H
			{
				// Example: a 12-hour view, length 0.5, is above 6/24 and at most 1, so it lands in
				// this branch.
				_axis.IntervalType = DateTimeIntervalType.Days;     // Jan 15 12AM or Jan 15 7:30
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
				_axis.LabelStyle.Format = "g";
				_axis.Interval = 1 / 8.0;   // every 3 hours
				_axis.MinorGrid.Interval = 1 / 48.0;   // half hour
				ChangeBorderWidthForAllChartSeries(/*isBold*/false);
			}
			// less than several hours: DAYS (half hour), step in 5min
			else if (length > 1 / 24.0) // 1H
			{
				_axis.IntervalType = DateTimeIntervalType.Days;     // 7:30PM
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
				_axis.LabelStyle.Format = "t";
				_axis.Interval = 1 / 48.0;   // half hour
				_axis.MinorGrid.Interval = 1 / 288.0;  // 5min
				ChangeBorderWidthForAllChartSeries(/*isBold*/false);
			}
			// less than an hour: MINUTES (by 5), step in MINUTES
			else if (length > 1 / 144.0) // 10min
			{
				_axis.IntervalType = DateTimeIntervalType.Days;    // 7:30PM
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
				_axis.LabelStyle.Format = "t";
				_axis.Interval = 1 / 288.0;  // 5min
				_axis.MinorGrid.Interval = 1 / 1440.0; // min
				ChangeBorderWidthForAllChartSeries(/*isBold*/false);
			}
			// less than 10 min: MINUTES, step in 10 SECONDS
			else if (length > 1 / 720.0) // 2min
			{
				_axis.IntervalType = DateTimeIntervalType.Days;    // 7:30PM
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Days;
				_axis.LabelStyle.Format = "t";
				_axis.Interval = 1 / 1440.0; // min
				_axis.MinorGrid.Interval = 1 / 8640.0; // 10sec
				// From this span downward, every series is drawn 3 wide instead of 1.
				ChangeBorderWidthForAllChartSeries(/*isBold*/true);
			}
			// less than 2 min: 10 SECONDS, step in 2 SECONDS
			else if (length > 1 / 4320.0) // 20sec
			{
				// From here the interval type is seconds, so the Interval values below count
				// seconds rather than days.
				_axis.IntervalType = DateTimeIntervalType.Seconds; // 7:30:15
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Seconds;
				_axis.LabelStyle.Format = "T";
				_axis.Interval = 10;
				_axis.MinorGrid.Interval = 2;
				ChangeBorderWidthForAllChartSeries(/*isBold*/true);
			}
			// less than 20 sec: 2 SECONDS, step in 1\2 SECONDS
			else if (length > 1 / 21600.0) // 4sec
			{
				_axis.IntervalType = DateTimeIntervalType.Seconds;     // 7:30:15
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Seconds;
				_axis.LabelStyle.Format = "T";
				_axis.Interval = 2;
				_axis.MinorGrid.Interval = 1 / 2.0;
				ChangeBorderWidthForAllChartSeries(/*isBold*/true);
			}
			// less than few seconds: 1\2 SECONDS, step in SEC/10
			else if (length > 1 / 86400.0) // 1sec
			{
				_axis.IntervalType = DateTimeIntervalType.Seconds; // Sec.ff
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Seconds;
				_axis.LabelStyle.Format = "s.ff";
				_axis.Interval = 1 / 2.0;
				_axis.MinorGrid.Interval = 1 / 10.0;
				ChangeBorderWidthForAllChartSeries(/*isBold*/true);
			}
			// SEC/10, step in SEC/50
			else     // >0
			{
				_axis.IntervalType = DateTimeIntervalType.Seconds; // Sec.ff
				_axis.MinorGrid.IntervalType = DateTimeIntervalType.Seconds;
				_axis.LabelStyle.Format = "s.ff";
				_axis.Interval = 1 / 10.0;
				_axis.MinorGrid.Interval = 1 / 50.0;
				ChangeBorderWidthForAllChartSeries(/*isBold*/true);
			}

			// Raised after every interval update, both from initScale and from each zoom.
			if (Rescaled != null)
				Rescaled(this, new RescaledEventArgs(_axis));
		}

		private string FindChartAreaName()
		{
			foreach (ChartArea ca in _chart.ChartAreas)
			{
				if (ca.AxisX == _axis || ca.AxisX2 == _axis)
					return ca.Name;
			}
			return _chart.ChartAreas[0].Name;
		}

		private void ChangeBorderWidthForAllChartSeries(bool isBold)
		{
			// Applies to every series on the chart, not only those plotted on this axis.
			foreach (Series s in _chart.Series)
			{
				s.BorderWidth = isBold ? 3 : 1;
			}
		}

		void _zoomBar_ValueChanged(object sender, EventArgs e)
		{
			// Runs on any value change, whether the user drags the bar or ZoomIn and ZoomOut step
			// it.
			SetZoom();
		}

		void bar_Scroll(object sender, ScrollEventArgs e)
		{
			// Suspending updates lets the axis change redraw once.
			_chart.ChartAreas.SuspendUpdates();
			SetAxis();
			_chart.ChartAreas.ResumeUpdates();
		}

	}
}
