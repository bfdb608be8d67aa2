/*
 * Records one changed value for a change log as a name with its old and new texts.
 */
using System;

namespace GaltaFen.DataContract.Logging
{
    public class LogChange
    {
        /// <summary>
        /// A null or empty valueName throws ArgumentNullException. Empty old or new values are
        /// stored as null, so "" and null read the same afterwards.
        /// </summary>
        public LogChange(string valueName, string oldValue, string newValue)
        {
            if (String.IsNullOrEmpty(valueName))
            {
                throw new ArgumentNullException(nameof(valueName));
            }

            this.ValueName = valueName;
            this.OldValue = String.IsNullOrEmpty(oldValue) ? null : oldValue;
            this.NewValue = String.IsNullOrEmpty(newValue) ? null : newValue;
        }
        
        /// <summary>
        /// Turns each flag into trueText or falseText before calling the main constructor. For
        /// example, ("Active", true, false, "Yes", "No") gives OldValue "Yes" and NewValue "No".
        /// </summary>
        public LogChange(string valueName, bool oldValue, bool newValue, string trueText, string falseText) 
        : this(valueName, oldValue ? trueText : falseText, newValue ? trueText : falseText) { }

        /// <summary>Dates as their short date texts; no date is no text.</summary>
        public LogChange(string valueName, DateTime? oldValue, DateTime? newValue)
        : this(valueName, oldValue?.ToShortDateString(), newValue?.ToShortDateString()) { }

        public string OldValue { get; set; }
        public string NewValue { get; set; }
        public string ValueName { get; set; }
    }
}
