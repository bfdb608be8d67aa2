/*
 * Accumulates infringement counts per number and per severity in fixed-size arrays that callers
 * fill, then sums them in BuildTotals. Array positions are InfringementNumber values cast to int.
 * The severe total skips the tachograph message numbers through
 * Infringement.IsInfringementNumberTachoGraphMessage. CalculatePrognosis scales the SI and VSI
 * totals over a period to a yearly rate.
 */
using DradeVik.Tplus;
using GaltaFen.DataContract.Infringements;
using System.Collections.Generic;
using System;
using DradeVik.Tplus.Entities;

namespace TachoPlus.Infringements
{
    public class InfringementCollectionTotals
    {
        public const int VSILimit = 3;
        /// <summary>
        /// All per-number arrays are this size, so only infringement numbers below 99 have a slot.
        /// </summary>
        public const int InfringementArraySize = 99;
        public int[] ArticleCount { get; set; }
        public int[] ArticleCountWB { get; set; }
        public InfringementAmount[] Amounts { get; set; }
        public InfringementAmount TotalAmount { get; set; }
        public int[] CountMI;
        public int[] CountSI;
        public int[] CountVSI;
        public int[] CountMSI;
        public int TotalMI;
        public int TotalSI;
        public int TotalVSI;
        public int TotalMSI;
        public int TotalSevereInfringements;
        public List<InfringementBaseWithFines> AdditionalInfringements { get; }

        public InfringementCollectionTotals()
        {
            ArticleCount = new int[InfringementArraySize];
            ArticleCountWB = new int[InfringementArraySize];
            Amounts = new InfringementAmount[InfringementArraySize];
            for (int i = 0; i < InfringementArraySize; i++)
            {
                Amounts[i] = new InfringementAmount();
            }
            TotalAmount = new InfringementAmount();
            CountMI = new int[InfringementArraySize];
            CountSI = new int[InfringementArraySize];
            CountVSI = new int[InfringementArraySize];
            CountMSI = new int[InfringementArraySize];
            AdditionalInfringements = new List<InfringementBaseWithFines>();
        }

        /// <summary>
        /// Call this after the count arrays are filled. The totals are reset first, so repeated
        /// calls do not double count. ArticleCountWB and Amounts are not summed here.
        /// </summary>
        public void BuildTotals()
        {
            TotalSevereInfringements = TotalMSI = TotalVSI = TotalSI = TotalMI = 0;
            for (int i = 0; i < InfringementArraySize; i++)
            {
                TotalMI += CountMI[i];
                TotalSI += CountSI[i];
                TotalVSI += CountVSI[i];
                TotalMSI += CountMSI[i];
            }
            for(int i=0; i < ArticleCount.Length; i++)
            {
                if (!Infringement.IsInfringementNumberTachoGraphMessage((InfringementNumber)i))
                {
                    // Infringement.IsInfringementNumberTachoGraphMessage Prüfung damit TG Kontrollmeldungen (21, 22 und 23) 
                    // nicht als schwere Verstösse gezäh∫lt werden
                    TotalSevereInfringements += ArticleCount[i];
                }
            }
        }

        /// <summary>
        /// Reads TotalSI and TotalVSI, so BuildTotals must run first or both are zero and no
        /// prognosis is made.
        /// </summary>
        public bool HasPrognosis(DateTime from, DateTime to, out int aTage, out float VSIperi, out float VSIgrad)
        {
            return CalculatePrognosis(TotalSI, TotalVSI, from, to, out aTage, out VSIperi, out VSIgrad);
        }

        public static bool CalculatePrognosis(int totalSI, int totalVSI, DateTime from, DateTime to, out int aTage, out float VSIperi, out float VSIgrad)
        {
            var calculated = false;
            VSIperi = VSIgrad = 0;
            // The day count is inclusive, so from and to 27 days apart give 28. Any fraction of a
            // day is truncated.
            aTage = (int)((to - from).TotalDays + 1);
            if (aTage >= 28 && (totalSI + totalVSI) > 0)
            {
                calculated = true;
                // SI counts are weighted by 1/VSILimit. For example, 6 SI and 1 VSI give 1 + 6/3 =
                // 3, and over 73 days VSIgrad = 3 / 73 × 365 = 15.
                VSIperi = (totalVSI + totalSI / (float)VSILimit);
                VSIgrad = VSIperi / aTage * 365;
            }
            return calculated;
        }
    }
}
