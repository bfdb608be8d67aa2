/*
 * Animates a busy indicator of twelve radial strokes. A Windows Forms timer moves the transition
 * segment one step per tick and repaints, while OnPaint picks each stroke's colour from its index
 * relative to that segment. The timer runs only while the control is enabled: OnEnabledChanged
 * starts and stops it. A disabled control paints every stroke in the inactive colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// A busy indicator: a ring of segments in which one segment, the transition segment, moves
    /// round while the control is enabled. Segments behind it may stay active (filled) or go back
    /// to the inactive colour. Disabling the control stops the movement.
    /// </summary>
    public class SpinningProgress : Control
    {
        /// <summary>
        /// Fixes both the valid range of TransistionSegment (0-11) and the 30-degree angle between
        /// strokes.
        /// </summary>
        private const int SegmentCount = 12;
        private readonly Timer _timer;
        private Color _activeSegmentColour = Color.FromArgb(35, 146, 33);
        private Color _inactiveSegmentColour = Color.FromArgb(218, 218, 218);
        private Color _transistionSegmentColour = Color.FromArgb(129, 242, 121);
        private int _transistionSegment;
        private bool _behindTransistionSegmentIsActive = true;

        public SpinningProgress()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // The timer's Tick is raised on the UI thread, so Invalidate can be called directly
            // from the handler.
            _timer = new Timer { Interval = 100 };
            _timer.Tick += (s, e) => IncrementTransisionSegment();
            // The timer starts at once only if the control is already enabled when it is built.
            _timer.Enabled = Enabled;
        }

        public Color ActiveSegmentColour { get => _activeSegmentColour; set { _activeSegmentColour = value; Invalidate(); } }
        public Color InactiveSegmentColour { get => _inactiveSegmentColour; set { _inactiveSegmentColour = value; Invalidate(); } }
        public Color TransistionSegmentColour { get => _transistionSegmentColour; set { _transistionSegmentColour = value; Invalidate(); } }

        /// <summary> Whether the segments already passed stay in the active colour.</summary>
        public bool BehindTransistionSegmentIsActive { get => _behindTransistionSegmentIsActive; set { _behindTransistionSegmentIsActive = value; Invalidate(); } }

        /// <summary> The index (0-11) of the moving segment.</summary>
        public int TransistionSegment
        {
            get => _transistionSegment;
            set
            {
                // Only the public setter checks the range; IncrementTransisionSegment writes the
                // field itself and stays in range through the modulo.
                if (value < 0 || value >= SegmentCount)
                    throw new ArgumentOutOfRangeException(nameof(value), "TransistionSegment must be between 0 and " + (SegmentCount - 1));
                _transistionSegment = value;
                Invalidate();
            }
        }

        /// <summary> Milliseconds between two steps of the transition segment.</summary>
        [DefaultValue(100D)]
        public double AutoIncrementFrequency
        {
            get => _timer.Interval;
            // The cast truncates before the floor of 1 applies, so 0.5 becomes 0 and then 1 ms;
            // the getter returns the whole-millisecond value.
            set => _timer.Interval = Math.Max(1, (int)value);
        }

        private void IncrementTransisionSegment()
        {
            // Wraps from 11 to 0, so when segments behind stay active the filled arc empties and
            // starts again.
            _transistionSegment = (_transistionSegment + 1) % SegmentCount;
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Keeps the animation in step with Enabled; re-enabling resumes from the current
            // segment.
            _timer.Enabled = Enabled;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // For a 40x60 control: size 40, outer radius 19, inner radius 9.5, pen width 4,
            // centred at (20, 30).
            float size = Math.Min(Width, Height);
            float outer = size / 2f - 1;
            float inner = outer / 2f;
            var centre = new PointF(Width / 2f, Height / 2f);
            float penWidth = Math.Max(1f, size / 10f);

            for (int i = 0; i < SegmentCount; i++)
            {
                Color colour;
                // With the transition at 5 and BehindTransistionSegmentIsActive set, strokes 0-4
                // are active, stroke 5 is the transition and strokes 6-11 are inactive.
                if (i == _transistionSegment)
                    colour = _transistionSegmentColour;
                else if (i < _transistionSegment && _behindTransistionSegmentIsActive)
                    colour = _activeSegmentColour;
                else
                    colour = _inactiveSegmentColour;

                // Segment 0 points up; the ring runs clockwise.
                double angle = Math.PI * 2 * i / SegmentCount - Math.PI / 2;
                var from = new PointF(centre.X + (float)(Math.Cos(angle) * inner), centre.Y + (float)(Math.Sin(angle) * inner));
                var to = new PointF(centre.X + (float)(Math.Cos(angle) * outer), centre.Y + (float)(Math.Sin(angle) * outer));
                // A disabled control ignores the chosen colour, so even the transition stroke is
                // drawn inactive.
                using (var pen = new Pen(Enabled ? colour : _inactiveSegmentColour, penWidth) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                {
                    g.DrawLine(pen, from, to);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
