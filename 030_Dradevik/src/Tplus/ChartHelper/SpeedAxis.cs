/*
 * Drives a numeric Y axis with a three-level zoom track bar and a scroll bar whose thumb covers
 * the visible range. A zoom change arrives through the track bar's ValueChanged event, which
 * recomputes the view, resizes the thumb, aligns it with the view and resets the tick interval. Scrolling then
 * moves that fixed-size window along the axis. ZoomIn and ZoomOut only step the track bar value
 * and let the event do the work. A missing control is replaced by a new, unattached one, so the
 * logic still runs.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Tplus.ChartHelper
{
	public class SpeedAxis
	{
		ScrollBar _scrollBar = null;
		TrackBar _zoomBar;
		Chart _chart;
		Axis _axis;

		private const int ZoomBarViewMinimum = 1;
		private const int ZoomBarViewMaximum = 3;
		/// <summary>
		/// Level the current view was built for; SetZoom compares against it to tell zooming in
		/// from zooming out.
		/// </summary>
		int _previousZoomBarValue;

		public SpeedAxis(Chart chart, Axis axis, int start, int end, ScrollBar scrollBar, TrackBar zoomBar )
		{
			_chart = chart;
			_axis = axis;

			_zoomBar = zoomBar;

			if (_zoomBar == null)
			{
				_zoomBar = new TrackBar();
			}

			_zoomBar.Maximum = ZoomBarViewMaximum;
			_zoomBar.Minimum = ZoomBarViewMinimum;
			_zoomBar.Value = _zoomBar.Minimum;
			_previousZoomBarValue = _zoomBar.Value;
			_zoomBar.SmallChange = 1;
			_zoomBar.LargeChange = 1;
			_zoomBar.ValueChanged += new EventHandler(_zoomBar_ValueChanged);


			_scrollBar = scrollBar;

			if (_scrollBar == null)
			{
				_scrollBar = new VScrollBar();
			}

			_scrollBar.Maximum = end;
			_scrollBar.Minimum = start;

			// The thumb is as long as the whole range, so level 1 shows everything and the bar has
			// no room to move.
			_scrollBar.LargeChange = _scrollBar.Maximum;
			_scrollBar.SmallChange = _scrollBar.LargeChange / 16;
			_scrollBar.Scroll += new ScrollEventHandler(bar_Scroll);

			InitScale();
		}

		/// <summary>
		/// Unhooks the axis from its scroll and zoom bars, so that an axis built after it on the
		/// same bars is the only one to move them.
		/// </summary>
		public void Detach()
		{
			_zoomBar.ValueChanged -= new EventHandler(_zoomBar_ValueChanged);
			_scrollBar.Scroll -= new ScrollEventHandler(bar_Scroll);
		}

		public bool ZoomIn()
		{
			if (_zoomBar.Value >= _zoomBar.Maximum)
			{
				return false;
			}

			_zoomBar.Value++;

			return true;
		}

		public bool ZoomOut()
		{
			if (_zoomBar.Value <= _zoomBar.Minimum)
			{
				return false;
			}

			_zoomBar.Value--;

			return true;
		}

		int GetScrollBarValue()
		{
			// Inverts the bar so a value of zero gives the top of the axis. Example: Maximum 200,
			// LargeChange 50, Value 0 gives 150, so SetYAxis shows 150 to 200.
			int v = _scrollBar.Maximum - _scrollBar.LargeChange - _scrollBar.Value;

			if (v < 0)
			{
				v = 0;
			}

			return v;
		}

		void SetScrollBarValue( int value )
		{
			_scrollBar.Value = _scrollBar.Maximum - _scrollBar.LargeChange - value;
		}

		void InitScale()
		{
			SetInterval();
		}

		void SetZoom()
		{
			double minimum = _axis.ScaleView.ViewMinimum;
			double maximum = _axis.ScaleView.ViewMaximum;
			int center = (int)(minimum + (maximum - minimum) / 2);

			if (_zoomBar.Value == ZoomBarViewMinimum)
			{
				minimum = _axis.Minimum;
				maximum = _axis.Maximum;
			}
			else if (_zoomBar.Value < _previousZoomBarValue)
			{
				// Zooming out doubles the span around the same center, and the clamps below cut it
				// back to the axis limits.
				double addition = (maximum - minimum) / 2.0;
				minimum -= addition;
				maximum += addition;
			}
			else
			{
				// Zooming in halves the span around its center each step: a view of 0..200 at
				// level 1 becomes 50..150 at level 2, then 75..125 at level 3.
				int speed = _zoomBar.Value - _previousZoomBarValue;
				double addition = (maximum - center) / 2.00;

				for (int i = 1; i < Math.Abs(speed); i++)
				{
					addition += ((maximum - (center + addition)) / 2.00);
				}

				if (speed < 0)
				{
					addition = -(addition * 2);
				}

				minimum += addition;
				maximum -= addition;
			}

			if (minimum < _axis.Minimum)
			{
				minimum = _axis.Minimum;
			}

			if (maximum > _axis.Maximum)
			{
				maximum = _axis.Maximum;
			}

			_previousZoomBarValue = _zoomBar.Value;
			_axis.ScaleView.Zoom(minimum, maximum);
			// The thumb length follows the visible span, so one page of scrolling moves by exactly
			// one view.
			_scrollBar.LargeChange = (int)(maximum - minimum);
			_scrollBar.SmallChange = _scrollBar.LargeChange / 16;

			SetScrollBarValue((int)minimum);

			SetInterval();
		}

		void SetYAxis()
		{
			int min = GetScrollBarValue();
			int max = min + _scrollBar.LargeChange;

			if (max > _axis.Maximum)
			{
				max = (int)_axis.Maximum;
			}

			if (min < _axis.Minimum)
			{
				min = (int)_axis.Minimum;
			}

			_axis.ScaleView.Zoom(min, max);
		}

		void SetInterval()
		{
			_axis.Minimum = 0;
			int lenght = (int)_axis.ScaleView.ViewMaximum - (int)_axis.ScaleView.ViewMinimum;
			// Aims for about fourteen intervals across the view, with the bounds truncated to
			// integers first; a 100-unit view gives a tick every 7.14.
			_axis.Interval = lenght / 14.0;
		}

		void _zoomBar_ValueChanged(object sender, EventArgs e)
		{
			if (_zoomBar.Value != _previousZoomBarValue)
			{
				SetZoom();
			}
		}
	
		void bar_Scroll(object sender, ScrollEventArgs e)
		{
			// At level 1 the whole range is already shown, so scroll events are ignored.
			if (_zoomBar.Value == ZoomBarViewMinimum)
			{
				return;
			}
	
			_chart.ChartAreas.SuspendUpdates();
			SetYAxis();
			_chart.ChartAreas.ResumeUpdates();
		}

	}
}
