/*
 * Categorizes supplements with values from -1 to 6; 4 has no member.
 */
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Transactions;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Enums;
using GaltaFen.DataContract.Infringements;
namespace GaltaFen.DataContract.Calendar
{
    public enum SupplementsCategory
    {
        /// <summary>
        /// -1 is not the default of 0, so an unset field of this type reads as SupplementInternal,
        /// not as SupplementUndefined.
        /// </summary>
        SupplementUndefined = -1,

        SupplementInternal = 0,

        SupplementWork = 1,

        SupplementAbcence = 2,

        SupplementExpence = 3,

        SupplementCorrection = 5,

        SupplementWage = 6,
    }
}
