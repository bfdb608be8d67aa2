using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    public enum LineOrientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// A separator line: a one-colour stroke along the middle of the control, across or down it.
    /// </summary>
    public class Line : Control
    {
        private Color _borderColor = SystemColors.ControlText;
        private LineOrientation _orientation = LineOrientation.Horizontal;

        public Line()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public Color BorderColor
        {
            get => _borderColor;
            set { _borderColor = value; Invalidate(); }
        }

        [DefaultValue(LineOrientation.Horizontal)]
        public LineOrientation Orientation
        {
            get => _orientation;
            set { _orientation = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(_borderColor))
            {
                if (_orientation == LineOrientation.Vertical)
                {
                    int x = Width / 2;
                    e.Graphics.DrawLine(pen, x, 0, x, Height - 1);
                }
                else
                {
                    int y = Height / 2;
                    e.Graphics.DrawLine(pen, 0, y, Width - 1, y);
                }
            }
        }
    }
}
