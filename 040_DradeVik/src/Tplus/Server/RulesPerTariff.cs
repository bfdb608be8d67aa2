/*
 * Holds, for one tariff and its validity window, two lists of supplement rules, one list per
 * calculation type.
 */
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;

namespace Tplus.Server
{ 
    class RulesPerTariff
    {
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public int TariffId { get; set; }
        public List<SupplementRules> RulesShiftCalcType { get; set; }
        public List<SupplementRules> Rules024CalcType { get; set; }
    }
}
