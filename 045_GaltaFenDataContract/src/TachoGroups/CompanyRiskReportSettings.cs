using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// The settings that identify the cooked company risk report
    /// </summary>
    [Serializable]
    [DataContract]
    public class CompanyRiskReportSettings
    {
        #region DataMembers
        /// <summary>
        /// The number of months used for the calculation
        /// </summary>
        [DataMember]
        public int NumberOfMonths { get; set; }
        #endregion

        /// <summary>
        /// The default covers the last 3 months when the caller does not set a number.
        /// </summary>
        public CompanyRiskReportSettings()
        {
            this.NumberOfMonths = 3;
        }

        /// <summary>
        /// Returns a clone of the settings.
        /// </summary>
        /// <returns>A clone object of the current instance</returns>
        public CompanyRiskReportSettings Clone()
        {
            // A shallow copy is enough while NumberOfMonths is the only member; a new member must
            // be added here too or clones lose it.
            return new CompanyRiskReportSettings
            {
                NumberOfMonths = this.NumberOfMonths
            };

        }
    }
}
