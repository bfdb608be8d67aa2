namespace TachoPlus.Infringements
{
    /// <summary>
    /// Fine-tariff catalogs. The integer values are fixed explicitly, so stored or exchanged
    /// numbers keep their meaning. Add new entries with new numbers rather than renumbering
    /// existing ones.
    /// </summary>
    public enum TarifCatalog : int
    {
        /// <summary>
        /// Non défini
        /// </summary>
        Undefined =             0,
        /// <summary>
        /// tarifs Andalousie 2012
        /// </summary>
        Spain =                 1,
        /// <summary>
        /// Italie (DDL 26/07/2007)
        /// </summary>
        Italy_DDL_26_07_2007 =  2,
        /// <summary>
        /// tarifs hors national français
        /// </summary>
        FranceForeign =         3,
        /// <summary>
        /// tarifs français national
        /// </summary>
        FranceNational =        4,
        /// <summary>
        /// tarifs allemands
        /// </summary>
        Germany =               5,
        /// <summary>
        /// tarifs belges
        /// </summary>
        Belgium =               6,
        /// <summary>
        /// tarifs italiens
        /// </summary>
        Italy =                 7,
        /// <summary>
        /// tarifs roumain
        /// </summary>
        Rumania =               8,
        /// <summary>
        /// tarifs polonais
        /// </summary>
        Poland =                9,
        /// <summary>
        /// tarifs slovène
        /// </summary>
        Slovenia =              10,
        /// <summary>
        /// Hollande
        /// </summary>
        Netherlands =           11,
        /// <summary>
        /// Suisse
        /// </summary>
        Switzerland =           12,
        /// <summary>
        /// Autriche
        /// </summary>
        Austria =               13,
        /// <summary>
        /// Portugal
        /// </summary>
        Portugal =              14,
        /// <summary>
        /// Croatie
        /// </summary>
        Croatia =               15,

        /// <summary>
        /// Suède 2013
        /// </summary>
        Sweden =               16

    }
}
