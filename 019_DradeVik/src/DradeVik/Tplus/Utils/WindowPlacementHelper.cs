/*
 * Keeps a window's place between sessions: the main window saves it when it closes and restores
 * it when it loads. The normal (not maximised) bounds and whether the window was maximised are
 * stored as one text value, "left;top;width;height;maximized", under the window's name in the
 * current user's program key. A minimised window is restored as normal, and bounds that lie on
 * no screen any more (a monitor removed) are not applied.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DradeVik.Tplus.Utils
{
    public static class WindowPlacementHelper
    {
        private static string ValueName(Form form)
        {
            return form.Name + "_WindowPlacement";
        }

        public static void SaveWindowPlacement(Form form)
        {
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            string value = string.Join(";",
                bounds.Left.ToString(CultureInfo.InvariantCulture),
                bounds.Top.ToString(CultureInfo.InvariantCulture),
                bounds.Width.ToString(CultureInfo.InvariantCulture),
                bounds.Height.ToString(CultureInfo.InvariantCulture),
                (form.WindowState == FormWindowState.Maximized).ToString());
            RegistryUtils.WriteValueTachoUser(ValueName(form), value);
        }

        /// <summary>
        /// Applies the stored place; nothing happens when none is stored or it cannot be read.
        /// </summary>
        public static void LoadLastWindowPlacement(Form form)
        {
            string[] parts = Convert.ToString(RegistryUtils.ReadValueTachoUser(ValueName(form), "")).Split(';');
            int left, top, width, height;
            bool maximized;
            if (parts.Length != 5
                || !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out left)
                || !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out top)
                || !int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out width)
                || !int.TryParse(parts[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out height)
                || !bool.TryParse(parts[4], out maximized)
                || width <= 0 || height <= 0)
            {
                return;
            }

            Rectangle bounds = new Rectangle(left, top, width, height);
            bool onScreen = false;
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(bounds))
                    onScreen = true;
            }
            if (!onScreen)
                return;

            form.StartPosition = FormStartPosition.Manual;
            form.WindowState = FormWindowState.Normal;
            form.Bounds = bounds;
            if (maximized)
                form.WindowState = FormWindowState.Maximized;
        }
    }
}
