namespace DradeVik.Tplus.Utils.KellermannCompareNetObjects
{
    /// <summary>
    /// Marks a class as having a primary key that is formed by a string.
    /// Use for uniqueness detection, using the <see cref="PrimaryKeyStringComparer"/> class.
    /// </summary>
    public interface IPrimaryKeyString
    {
        /// <summary>
        /// Gets the primary key value.
        /// </summary>
        /// <value>The primary key value.</value>
        string PrimaryKeyString { get; }
    }
}
