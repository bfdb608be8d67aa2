/*
 * Bit flags naming why master data changed; TarifChange through SaldoVacation and the two actuator
 * moves sit on the same bits as GroupDriverChangedReasons.
 */
namespace DradeVik.Tplus
{
    /// <summary>
    /// Enum of reasons about the change of masterdata
    /// </summary>
    [System.Flags]
    public enum MasterdataChangeReason
    {
        /// <summary>
        /// None is 0, so HasFlag(None) is true for every value.
        /// </summary>
        None = 0,
        TarifChange = 1,
        TimaChange = 2,
        StartCalculation = 16,
        DateStart = 32,
        TargetTime = 128,
        SaldoIntern = 256,
        SaldoLaw = 512,
        SaldoVacation = 1024,
        VehicleInternalFlagChanged = 2048,
        ActuatorMovedOut = 4096,
        ActuatorMovedIn = 8192,
        ForcedByOperator = 32768,
        VersionUpdate_2_13_19 = 65536,
    }
}
