/*
 * Adds mouse handling to a chart so that its time axis, once created, can be scrolled by dragging
 * and zoomed with the wheel. The helper keeps one chart and one chart area and builds TimeAxis and
 * SpeedAxis objects on that area's X and Y axes. Mouse input goes only to the most recent
 * TimeAxis; the speed axis is driven only by its own controls. The handlers are removed again when
 * the chart is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Tplus.ChartHelper;

namespace Dradevik.Tplus.ChartHelper
{
	public class ChartHelper
	{
		private Chart _chart;
		private ChartArea _area;

		/// <summary>Uz OM programuotas grafikas</summary>
		public Chart Chart
		{
			get { return _chart; }
		}

		/// <summary>Grafikines srities </summary>
		public ChartArea Area
		{
			get { return _area; }
		}

		/// <summary>Pagalbinis grafiku palaikymas</summary>
		/// <param name="chart">Grafikas, suformatuotas kuriamo modulio OM</param>
		/// <param name="area">Grafikine sritis. Pagal nutylejima - pirma sarase</param>
		public ChartHelper(Chart chart, ChartArea area)
		{
			_chart = chart;
			_area = area;
			AddZoomAndScroll();
		}

		/// <summary>Pagalbinis grafiku palaikymas</summary>
		/// <param name="chart">Grafikas, suformatuotas kuriamo modulio OM</param>
		public ChartHelper(Chart chart)
			: this(chart, chart.ChartAreas[0])
		{
		}

		/// <summary>
		/// Replaced on each TimeAxisX call; the mouse handlers ignore input while it is null.
		/// </summary>
		TimeAxis _timeAxisX;
		SpeedAxis _speedAxisY;

		/// <summary>Laiko asis (X) </summary>
		/// <param name="start">Pradzia</param>
		/// <param name="end">Pabaiga</param>
		/// <param name="maxZoomed">Maksimalus padidinimas, tai yra koks mazziausias laiko vienetas rodomas</param>
		/// <param name="scrollbar">Atskiras rodiklis</param>
		/// <param name="zoomBar">Atskiras rodiklis</param>
		/// <returns>Laiko asies objektas, naudojamas isorineje valdymo logikoje</returns>
		public TimeAxis TimeAxisX(DateTime start, DateTime end, TimeSpan maxZoomed, ScrollBar scrollbar, TrackBar zoomBar)
		{
			_timeAxisX?.Detach();
			_timeAxisX = new TimeAxis(_chart, _area.AxisX, start, end, maxZoomed, scrollbar, zoomBar);
			return _timeAxisX;
		}

		public SpeedAxis SpeedAxisY(int start, int end, ScrollBar scrollbar, TrackBar zoomBar)
		{
			_speedAxisY?.Detach();
			_speedAxisY = new SpeedAxis(_chart, _area.AxisY, start, end, scrollbar, zoomBar);
			return _speedAxisY;
		}

		private void AddZoomAndScroll()
		{
			// Wheel events go to the focused control, so MouseEnter takes focus for the chart and
			// MouseLeave hands it back to the parent.
			_chart.MouseEnter += new EventHandler(MouseEnter);
			_chart.MouseLeave += new EventHandler(MouseLeave);
			_chart.MouseWheel += new MouseEventHandler(MouseWheel);
			_chart.MouseMove += new MouseEventHandler(MouseMove);
			_chart.MouseDown += new MouseEventHandler(MouseDown);
			_chart.Disposed += new EventHandler(Disposed);
		}

		private void MouseLeave(object sender, EventArgs e)
		{
			if (_chart.Focused)
				_chart.Parent.Focus();
		}

		private void MouseEnter(object sender, EventArgs e)
		{
			if (!_chart.Focused)
				_chart.Focus();
		}

		private void Disposed(object sender, EventArgs e)
		{
			// Removal works with new delegate instances because delegates compare equal by target
			// and method.
			_chart.MouseEnter -= new EventHandler(MouseEnter);
			_chart.MouseLeave -= new EventHandler(MouseLeave);
			_chart.MouseWheel -= new MouseEventHandler(MouseWheel);
			_chart.MouseMove -= new MouseEventHandler(MouseMove);
			_chart.MouseDown -= new MouseEventHandler(MouseDown);
			_chart.Disposed -= new EventHandler(Disposed);
		}
		/// <summary>
		/// Drag anchor; it is set on a press of any button, and MouseMove scrolls only while the
		/// left button is held.
		/// </summary>
		Point? _downFrom = null;
		private void MouseDown(object sender, MouseEventArgs e)
		{
			_downFrom = e.Location;
		}

		private void MouseMove(object sender, MouseEventArgs e)
		{
			Point current = e.Location;
			if (_downFrom != null && _timeAxisX != null)
			{
				if (current.X != _downFrom.Value.X &&
					e.Button == MouseButtons.Left)
				{
					// Scrolls by the horizontal pixel distance since the previous event, then
					// moves the anchor so that each move scrolls only by its own delta.
					_timeAxisX.Scroll(current.X - _downFrom.Value.X);
					_downFrom = current;
				}
			}
		}

		private void MouseWheel(object sender, MouseEventArgs e)
		{
			if (_timeAxisX != null)
			{
				// A positive wheel delta narrows the time span; zero or negative widens it.
				if (e.Delta > 0)
					_timeAxisX.ZoomIn();
				else
					_timeAxisX.ZoomOut();
			}
		}
	}
}
