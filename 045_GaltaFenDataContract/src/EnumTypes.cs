using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    /// <summary>
    /// Starts at 1, so the members that follow are numbered 2 to 5 by position; inserting or
    /// reordering members shifts the stored numbers.
    /// </summary>
    public enum CountrySpec
    {
        EU = 1,
        FRA,
        SPA,
        TachoPlus,
        DAS,

        // Names the reference export (044's ExportWrapper) uses that have no counterpart above: members of their
        // own, past 017's ScanData.CountrySpec values (Sweden 6, NEW 7), to which ExportWrapper casts for the names.
        Belarus = 8,
        Lithuania = 9,
        Kazakhstan = 10,
    }

    /// <summary>
    /// This enum is not for general use, pure DB tooling!
    /// </summary>
    public enum DBParsedStates : ushort
    {
        /// <summary>
        /// Backed by ushort; values are explicit because they are stored in the database.
        /// </summary>
        NotParsed = 0,
        Parsing = 1,
        Parsed = 2,
        StoredOnly = 3,
        Skipped = 4
    }

    /// <summary>
    /// Used to define state of objects when saving in DataAccess Layer
    /// </summary>
    public enum EntityState
    {
        /// <summary>
        /// Unchanged is 0, so a new instance starts as Unchanged unless it is set.
        /// </summary>
        Unchanged = 0,
        Added = 1,
        Changed = 2,
        Deleted = 3
    }
}
