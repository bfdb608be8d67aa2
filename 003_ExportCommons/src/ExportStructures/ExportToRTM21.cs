using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using TachoPlus.Properties;
using DradeVik.Windows.Forms;
using GaltaFen.DataContract.Logging;

namespace ExportCommons.ExportStructures;

/// <summary>
/// The codes are explicit, so reordering members keeps the values 1 and 2.
/// </summary>
public enum TransactionType
{
    /// <summary>
    /// Hinzufügen
    /// </summary>
    Add = 1,
    /// <summary>
    /// Löschen
    /// </summary>
    Delete = 2
}

public enum BookingTypeRTM
{
    /// <summary>
    /// -1 marks an unknown type and can never collide with the codes 1 to 4.
    /// </summary>
    Unk = -1,
    /// <summary>
    /// Work
    /// </summary>
    Arbeit = 1,

    /// <summary>
    /// Travel
    /// </summary>
    Fahrt = 2,

    /// <summary>
    /// Break
    /// </summary>
    Pause = 3,

    /// <summary>
    /// Standby
    /// </summary>
    Bereitschaft = 4
}
