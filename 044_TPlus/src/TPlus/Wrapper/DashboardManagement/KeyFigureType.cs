/*
 * Names the kinds of dashboard key figure: backlog, drivers with data, and driver or vehicle
 * counts.
 */
namespace TPlus.Wrapper.DashboardManagement
{
    public enum KeyFigureType
    {
        Backlog,
        DriversWithData,
        DriverAmount,
        VehicleAmount,
        DriverAmountWithData,
        VehicleAmountWithData,
    }
}
