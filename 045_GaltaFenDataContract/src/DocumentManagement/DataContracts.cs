using System;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.DocumentManagement
{
    /// <summary>
    /// Explicit values let a stored property type be read back independent of member order.
    /// </summary>
    public enum DocumentPropertyType { Boolean = 0, String = 1, Int = 2, Double = 3, Date = 4, DateTime = 5 }

    /// <summary>
    /// Internal document type used in an object store
    /// </summary>
    public enum DocumentInternalType { None = 0, ProfilePicture = 1, AdvisingForm = 2 }

    /// <summary>
    /// Internal document property type in an object store
    /// </summary>
    public enum DocumentInternalPropertyType { None = 0, AdvisingFormFromDate = 1, AdvisingFormToDate = 2,
        /// <summary>
        /// AdvisingForm properties start at 1; None (0) means no internal property.
        /// </summary>
        AdvisingFormDriverAdvised = 3, AdvisingFormDriverSigned = 4 }
}
