/*
 * A panel that draws its BackColor at an adjustable alpha over what lies behind it. The window is
 * created with the transparent extended style, and OnPaintBackground fills the client area with a
 * semi-transparent brush; setting Opacity repaints.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    public class TransparentPanel : Panel
    {
        /// <summary>
        /// Extended window style that lets sibling windows beneath paint first, so they show
        /// through.
        /// </summary>
        private const int WS_EX_TRANSPARENT = 0x20;
        private int opacity = 100;
        public int Opacity {
            get => opacity;
            set {
                // Opacity is a percentage; anything outside 0 to 100 throws.
                if (value < 0 || value > 100) {
                    throw new System.ArgumentException("Opacity: Value must be between 0 and 100");
                }
                this.opacity = value;
                this.Invalidate();
            }
        }

        public TransparentPanel() : base()
        {
            this.SetStyle(ControlStyles.Opaque, true);
        }

        protected override CreateParams CreateParams
        {
            get {
                var cp = base.CreateParams;
                cp.ExStyle |= WS_EX_TRANSPARENT;
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The percentage maps to alpha 0 to 255, e.g. 50 gives 50*255/100 = 127 by integer
            // division.
            using (var brush = new SolidBrush(System.Drawing.Color.FromArgb((Opacity * 255 / 100), this.BackColor.R, this.BackColor.G, this.BackColor.B)))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }
        }
    }
}
