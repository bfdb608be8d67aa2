using DradeVik.Melrilin.Scans;
using DradeVik.Melrilin.Scard;

namespace DradeVik.Melrilin.Scan
{
    /// <summary>
    /// Represents the method that will handle card reader status notifications that might occurred during reading 
    /// data with the reader in asynchronous mode.
    /// </summary>
    /// <param name="status">The card reader status.</param>
    public delegate void CardReaderStatusHandler(ScStatus status);

    /// <summary>
    /// Represents the method that will handle data scanned event.
    /// </summary>
    /// <param name="scanData">The data.</param>
    public delegate void DataScanned(ScanData scanData);

}
