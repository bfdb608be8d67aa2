namespace DriverSupplement
{
    /// <summary>
    /// Numbering starts at one, so zero is never a valid category and later members follow on from
    /// it.
    /// </summary>
    public enum SupplementsCategory
    {
        /**
         * <summary>
         * Work supplement related to Record Sheet work
         * </summary>
         */
        SupplementWork = 1,
        /**
         * <summary>
         * Work supplement related to Record Sheet absence
         * </summary>
         */
        SupplementAbcence,
        /**
         * <summary>
         * Work supplement related to expences
         * </summary>
         */
        SupplementExpence
    }
}
