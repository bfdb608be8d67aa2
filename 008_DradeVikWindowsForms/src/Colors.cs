using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// Background painting shared by the program's windows (the Personal main window's Paint hands its
    /// Graphics here).
    /// </summary>
    public static class Colors
    {
        /// <summary>
        /// Fills the client area of sender (a control) from top to bottom with a gradient from the light
        /// system control colour to the control's BackColor. Anything that is no control, or an empty
        /// client area, paints nothing.
        /// </summary>
        public static void GetBackgroundColors(object sender, Graphics graphics)
        {
            var control = sender as Control;
            if (control == null || control.ClientRectangle.Width <= 0 || control.ClientRectangle.Height <= 0)
            {
                return;
            }
            using (var brush = new LinearGradientBrush(control.ClientRectangle, SystemColors.ControlLightLight, control.BackColor, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(brush, control.ClientRectangle);
            }
        }
    }
}
