/*
 * The drawing surface of the main window (pn_zf): a panel that paints double-buffered, all in
 * WM_PAINT, so the day and week graphics don't flicker while the cursor is dragged or the view
 * is repainted. On a touch screen (the scout device) there is no right button: a left press held
 * still for LongPressTime milliseconds is reported as a right-button press instead, and the
 * release that follows as a right-button release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Tplus.controls
{
	public class FlickerFreeControl : Panel
	{
		private readonly Timer _longPressTimer = new Timer();
		private Point _pressLocation;
		private bool _leftDown;
		private bool _longPressed;

		public FlickerFreeControl()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			_longPressTimer.Tick += LongPressTimer_Tick;
		}

		/// <summary>
		/// Milliseconds a left press must be held still to count as a right-button press; 0 or
		/// less turns the long press off.
		/// </summary>
		public int LongPressTime { get; set; }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			_longPressed = false;
			_leftDown = e.Button == MouseButtons.Left;
			if (_leftDown && LongPressTime > 0)
			{
				_pressLocation = e.Location;
				_longPressTimer.Interval = LongPressTime;
				_longPressTimer.Start();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Moving further than the system drag size makes it a drag, not a long press.
			if (_leftDown && _longPressTimer.Enabled)
			{
				Size drag = SystemInformation.DragSize;
				if (Math.Abs(e.X - _pressLocation.X) > drag.Width || Math.Abs(e.Y - _pressLocation.Y) > drag.Height)
					_longPressTimer.Stop();
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			_longPressTimer.Stop();
			_leftDown = false;
			if (_longPressed && e.Button == MouseButtons.Left)
			{
				_longPressed = false;
				base.OnMouseUp(new MouseEventArgs(MouseButtons.Right, e.Clicks, e.X, e.Y, e.Delta));
				return;
			}
			base.OnMouseUp(e);
		}

		private void LongPressTimer_Tick(object sender, EventArgs e)
		{
			_longPressTimer.Stop();
			if (!_leftDown)
				return;
			_longPressed = true;
			base.OnMouseDown(new MouseEventArgs(MouseButtons.Right, 1, _pressLocation.X, _pressLocation.Y, 0));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_longPressTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
