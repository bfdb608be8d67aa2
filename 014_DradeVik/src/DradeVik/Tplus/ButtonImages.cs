/*
 * Lists button image identifiers for use only inside this assembly.
 */
namespace DradeVik.Tplus
{
    internal enum ButtonImages
    {
        /// <summary>
        /// Later members count up from zero, so Delete is 1 and ToggleTeamOld is 36; inserting or
        /// reordering members shifts every later value.
        /// </summary>
        Card = 0,
        Delete,
        DiskChart,
        Display,
        Drive,
        DriverDisable,
        DriverNew,
        Drivers,
        Exit,
        Export,
        File,
        DBox,
        Form,
        HandInput,
        Print,
        Rest,
        Report1,
        Report2,
        Report3,
        Report4,
        Report5,
        Report6,
        Save,
        SendMail,
        Settings,
        ShowInfringments,
        Standby,
        VehicleDisable,
        VehicleNew,
        Vehicles,
        Melrilin,
        Work,
        ZoomIn,
        ZoomOut,
        ToggleTeam,
        Replace,
        ToggleTeamOld
    }
}
