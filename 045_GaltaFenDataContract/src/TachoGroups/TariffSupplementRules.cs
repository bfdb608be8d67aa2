/*
 * Link record that pairs a tariff id with a supplement rule id. Two column constants name the
 * storage fields.
 */
using System;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    public class TariffSupplementRules
    {
        #region Constants

        public const string TariffIdColumn = "tariff_id";
        public const string SupplementRulesIdColumn = "supplement_rules_id"; 

        #endregion


        public int TariffId { get; set; }
        public int SupplementRulesId { get; set; }
    }
}
