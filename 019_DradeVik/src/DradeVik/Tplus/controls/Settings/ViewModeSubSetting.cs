/*
 * The view a ViewModeSettings / ViewModeColumnSettings pane edits. The panes store their values
 * under (int)ViewModeSubSetting, and ViewModeColumnSettings keeps its column lists under the ids
 * "1" to "6" in this same order, so the numbers must not change.
 */
namespace DradeVik.Tplus.controls.Settings
{
    public enum ViewModeSubSetting
    {
        /// <summary>No view chosen: ViewModeSettings refuses to load with it.</summary>
        None = 0,
        DayViewDriver = 1,
        WeekViewDriver = 2,
        Reserve = 3,
        Correction = 4,
        DayViewVehicle = 5,
        WeekViewVehicle = 6,
        Infringements = 7,
        Reports = 8,
    }
}
