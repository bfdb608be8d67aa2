/*
 * The rights of a user, as bits of t_users.role (bigint). Admin holds every right of the low 32
 * bits (GaltaFen.DataContract.Enums.TachoUserRole.Admin = 0xFFFFFFFF); 0x10000000 is the admin bit
 * the settings copy tests, 0x80000000 the "global settings" bit GlobalSettings.CopyUsers sets.
 */
using System;

namespace DradeVik.Tplus.Credentials
{
    [Flags]
    public enum Role : long
    {
        None = 0,
        Login = 0x1,
        User = 0x2,
        RestrictedUser = 0x4,
        Fleet = 0x8,
        Exporter = 0x10,
        ArchSelGroups = 0x20,
        DriverWrite = 0x40,
        VehicleWrite = 0x80,
        GroupWrite = 0x100,
        MODIFY_DRIVER_DATA = 0x200,
        MODIFY_VEHICLE = 0x400,
        NoteText = 0x800,
        DocumentsDelete = 0x1000,
        TelematicService = 0x2000,
        DatabasePropertiesRead = 0x4000,
        ViewExtendedFileInfo = 0x8000,
        SetPrintFKeysFooterOrHeader = 0x10000,
        RenderConfigurationDialog = 0x20000,
        DashboardSettings = 0x40000,
        EditDriverProfessionalQualificationsSettings = 0x80000,
        InfringementSettings_ = 0x100000,
        InfringementSettingsEdit_ = 0x200000,
        InfringementSettingsAdmin = 0x400000,
        INTEGRATED_NODES_EXTERN_SETTINGS = 0x800000,
        INTEGRATED_NODES_ADMIN_SETTINGS = 0x1000000,
        SettingsAdmin = 0x2000000,
        DbAdmin = 0x4000000,
        AdminStatus = 0x10000000,
        GlobalSettings = 0x80000000,
        Admin = 0xFFFFFFFF,
        ALL = Admin,
        // Added for 019's InfringementReportSettings (switching off the guided country entry); no
        // counterpart above. The free bit below AdminStatus, so Admin holds it.
        gefüehrteLandeingabeAbschalten = 0x8000000,
    }
}
