/*
 * Enumerations for the severity of import messages, stored as short, and for the source of
 * imported data.
 */
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.Import.Enums
{
    public enum InfoType : short
    {
        Error = 0,
        Warning = 1,
        Info = 2
    }

    public enum ImportSource
    {
        Fleet = 0,
        NetBox = 1,
        Web = 2,
        DataPusher = 3,
        NetBoxWeb = 4
    }

}
