using System;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;

namespace Tplus.Server
{
    /// <summary>
    /// Validity window: the rule sets below apply only from ValidFrom to ValidTo for the tariff
    /// identified by TariffId.
    /// </summary>
    internal class RulesPerTariff
    {
        // A holder that has list of supplement rules per tariff with respective effective dates.
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public List<SupplementRules> RulesShiftCalcType { get; set; }
        /// <summary>
        /// Rules calculated over the full 24-hour day, separate from the shift-based set.
        /// </summary>
        public List<SupplementRules> Rules024CalcType { get; set; }

        public int TariffId { get; set; }
    }
}
