using System;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// One supplement entry of a driver's day (a row of t_driver_supplement: work, absence,
    /// expenses, wage or saldo correction), with the texts and flags of its supplement type.
    /// The newer form of 014's DriverSupplement.DaySupplement (DradeVik/Tplus/Roules/TaActivity.cs):
    /// its fields, plus the category, the row's identity, the correction entry and the account and
    /// law flags that 033's DaysSupplements fills and the week report, the tooltips and the
    /// supplement dialog read.
    /// </summary>
    public class DaySupplement
    {
        public SupplementsCategory Type;
        public long IxDriver;
        public int Id;
        public DateTime Date;

        public int WorkCode;
        public int AbsenceCode;
        public int CorrectionCode;
        public int ExpenceMarks;
        public TimeSpan WorkTime;
        public SupplementModes WorkMode;
        public SupplementModes AbsenceMode;
        public SupplementModes CorrectionMode;
        public TimeSpan AbsenceTime;
        public TimeSpan CorrectionTime;
        public float ExpenceValue;
        public float SupplWageValue;
        public TimeSpan SaldoOvertime;
        public TimeSpan SaldoLawOvertime;
        public string Comment;
        public string CorrectionComment;

        /// <summary>
        /// Whether the supplement type counts for the account (minimum wage totals) and for the
        /// law's working time.
        /// </summary>
        public bool WorkAccountFlag;
        public bool WorkLawFlag;
        public bool AbsenceAccountFlag;
        public bool AbsenceLawFlag;
        public bool CorrectionAccountFlag;
        public bool CorrectionLawFlag;

        /// <summary>
        /// Colours of the supplement types as ARGB values.
        /// </summary>
        public int WorkColor;
        public int AbsenceColor;
        public int CorrectionColor;

        public string Vehicle;
        public int kmDriven
        {
            get
            {
                // The value is 0 when there is no start reading (0) or when the end is not above
                // the start. For example, 1200 to 1350 gives 150, and 0 to 1350 gives 0.
                if (this.KmEnd > this.KmStart && this.KmStart != 0)
                    return this.KmEnd - this.KmStart;
                else
                    return 0;
            }
        }
        public string WorkString;
        public string AbsenceString;
        public string CorrectionString;
        public string WorkShort;
        public string AbsenceShort;
        public string CorrectionShort;
        public int KmStart;
        public int KmEnd;

        /// <summary>
        /// Adds a remark to Comment unless it is empty or Comment holds it already; remarks are
        /// joined with "; ".
        /// </summary>
        public void AddCommentOnce(string remark)
        {
            if (string.IsNullOrEmpty(remark))
                return;
            if (string.IsNullOrEmpty(Comment))
                Comment = remark;
            else if (Comment.IndexOf(remark, StringComparison.Ordinal) < 0)
                Comment += "; " + remark;
        }
    }
}
