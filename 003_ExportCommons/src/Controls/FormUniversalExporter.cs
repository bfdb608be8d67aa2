using System;
using System.Globalization;
using Calendar = DradeVik.Windows.Forms.Controls.Calendar;
using DradeVik.Tplus.Utils;

namespace ExportCommons.Controls
{
    /// <summary>
    /// The universal exporter's date memory the export panels share: a calendar's date stored in the user's
    /// registry key (as its OLE automation date).
    /// </summary>
    public static class FormUniversalExporter
    {
        /// <summary>Shows the date stored under name, or defaultDate when none (or no date) is stored.</summary>
        public static void SetDateFromRegistry(Calendar calendar, string name, DateTime defaultDate)
        {
            object value = RegistryUtils.ReadValueTachoUser(name, null);
            calendar.DateTime = value is double d ? DateTime.FromOADate(d)
                : double.TryParse(Convert.ToString(value), NumberStyles.Float, CultureInfo.CurrentCulture, out d) ? DateTime.FromOADate(d) : defaultDate;
        }
    }
}
