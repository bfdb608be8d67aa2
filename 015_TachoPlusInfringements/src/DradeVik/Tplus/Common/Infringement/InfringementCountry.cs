namespace DradeVik.Tplus.Common.Infringement
{
    /// <summary>
    /// Country whose fine tariff applies (the setting Country_idx holds it; LawSettings.TarifCountry
    /// and 019's readers cast it to this enum). The numbers are those of TarifCatalog (and of 014's
    /// InfriCountries.Country); countries without a catalogue there follow from 17 on. Callers
    /// compare by order (for example "above Italy_2007"), so keep the values as they are.
    /// </summary>
    public enum InfringementCountry
    {
        None = 0,
        Spain = 1,
        Italy_2007 = 2,
        FranceForeign = 3,
        FranceNational = 4,
        Germany = 5,
        Belgium = 6,
        Italy = 7,
        Rumania = 8,
        Poland = 9,
        Slovenia = 10,
        Netherlands = 11,
        Switzerland = 12,
        Austria = 13,
        Portugal = 14,
        Croatia = 15,
        Sweden = 16,

        // Names the tree uses that have no catalogue above: members of their own.
        EC = 17,
        gb = 18,
        Denmark = 19,
        Norwegen = 20,
        Finnland = 21,
        Island = 22,
        Russland = 23,
        OldRussland = 24,
        Luxemburg = 25,
        Lithuania = 26,
        Latvia = 27
    }
}
