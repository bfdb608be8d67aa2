using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Runtime.Serialization;

namespace TachoPlus.Infringements
{
    [DataContract(Name = "InfringementBase", Namespace = "http://www.dradevik.ch")]
    public class InfringementBaseWithFines : InfringementBase
    {
        private string _tbNumber;

        public InfringementBaseWithFines()
        {
            Amount = new InfringementAmount();
        }

        public InfringementAmount Amount { get; set; }
        public DateTime PeriEnd { get; set; }
        public DateTime PeriStart { get; set; }
        public bool InfrikindIsUndefined => Infrikind == InfringementKind.noKind;
        /// <summary>
        /// Reads the override value, so BlindOut follows OverrideBlindOut; the unaltered value is
        /// reached through BlindOutBase.
        /// </summary>
        public bool BlindOut => base.BlindOutOverride;

        /// <summary>
        /// Overrides the BlindOut-value of the infringement.s
        /// </summary>
        /// <param name="hide">True if the infringement should to be set to an infringement that is NOT shown to the driver (can be empty). 
        /// False if the infringement should to be set back to its original value.</param>
        public bool OverrideBlindOut(bool hide)
        {
            this.BlindOutOverride = hide;
            return this.BlindOutOverride;
        }

        public bool BlindOutBase { get { return base.BlindOut; } set { base.BlindOut = value; } }

        /// <summary>
        /// Returns 0 and stores nothing when no persist function or connection is set; the override
        /// is changed in memory either way.
        /// </summary>
        public int UpdateBlindOutOverride(bool blindOutOverride, System.Data.IDbConnection conn)
        {
            this.BlindOutOverride = blindOutOverride;
            return PersistOverrideFunction != null && conn != null ? this.PersistOverrideFunction(this, conn) : 0;
        }

        public string AdditionalInfringementTitle { get; set; }
        /// <summary>
        /// Never returns null: an unset number reads as an empty string.
        /// </summary>
        public string TBNumber { get { return _tbNumber ?? string.Empty; } set { this._tbNumber = value; } }
    }
}
