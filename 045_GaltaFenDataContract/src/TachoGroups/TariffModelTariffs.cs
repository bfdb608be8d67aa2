/*
 * Link record that pairs a tariff with a tariff model and a ValidFrom date. Its column constants
 * are lowercase names without underscores.
 */
using System;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    public class TariffModelTariffs
    {
        #region Constants

        public const string TariffModelIdColumn = "tariffmodelid";
        public const string TariffIdColumn = "tariffid";
        public const string ValidFromColumn = "validfrom"; 

        #endregion

        public int TariffModelId { get; set; }
        public int TariffId { get; set; }
        public DateTime ValidFrom { get; set; }
    }
}
