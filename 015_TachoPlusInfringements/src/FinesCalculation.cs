/*
 * Groups infringements into numbered "TE blocs", flags blocs that hold more than one infringement
 * as coincidences, and then turns each infringement's base amount into driver and company fines
 * summed per paragraph. PrepareTEBlocs must run before FineAmount, because the German rule reads
 * the Coincidence and IsHighestFineInBlock flags it sets. MakeCoincidense and UndoCoincidense
 * later merge or split blocs for entries flagged with TEBlocMarc. Each calculation builds a fresh
 * totals object on the instance. The rounding flag is static, so every instance uses the value
 * given by the most recent constructor call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Common.Infringement;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
    public partial class FinesCalculation
    {
        /// <summary>
        /// Static, so constructing any FinesCalculation overwrites it for all instances; only
        /// SetFineGermany reads it.
        /// </summary>
        private static bool FineAmountRoundingToNext5;
        private InfringementCountry _countryId;
        /// <summary>
        /// Replaced by ResetValues at the start of every calculation, so a totals object returned
        /// earlier is not changed by later calls on this instance.
        /// </summary>
        private InfringementCollectionTotals _infringementCollectionTotals;

        public FinesCalculation(InfringementCountry countryId, bool fineAmountRoundingToNext5 = false)
        {
            _countryId = countryId;
            FineAmountRoundingToNext5 = fineAmountRoundingToNext5;
            Initialize();
        }

        /// <summary>
        /// Mutates the list: it reorders it, removes overlapping Art6_3 entries outright, and
        /// rewrites TEBloc and the coincidence flags of every remaining entry. Sort uses the
        /// element type's default comparison, which the later passes rely on for week order.
        /// </summary>
        public static void PrepareTEBlocs<T>(List<T> infris) where T : InfringementBaseWithFines
        {
            // Sort now
            infris.Sort();
            // eliminate overlapping weeks (Umlappende Wochen)
            eliminateOverlappingWeeks(infris);
            // second run needed -- speziell für die Fälle mit drei Wochen (3,2,1 bzw. 1,2,3)
            eliminateOverlappingWeeks(infris);
            // prepare all as not coincidence (or invalid)
            prepareAllNotConicidence(infris);
            // Week grouping runs before day grouping, so a day infringement already pulled into a
            // week bloc passes that week's bloc number on to the Art7 entries it collects.
            prepareConicidence_Week(infris);
            prepareConicidence_Day(infris);
            MarkHighestFineInBloc(infris);
        }

        /// <summary>
        /// Gives every entry with TEBloc 0 or -1 a fresh number above the current maximum, in
        /// sorted order, and leaves existing positive numbers alone. Example: blocs 3, -1, 5, 0 in
        /// that order give a maximum of 5, so -1 becomes 6 and 0 becomes 7.
        /// </summary>
        public static void AdjustTeBlocs<T>(List<T> infris) where T : InfringementBaseWithFines
        {
            int i = 0;
            infris.Sort();
            foreach (var p in infris)
                if (p.TEBloc > i)
                    i = p.TEBloc;
            int crlBloc = i;
            foreach (var infriBaseWithInfriAmount in infris)
            {
                if (infriBaseWithInfriAmount.TEBloc == 0)
                {
                    crlBloc = ++i;
                    infriBaseWithInfriAmount.TEBloc = crlBloc;
                }
                else if (infriBaseWithInfriAmount.TEBloc == -1)
                {
                    crlBloc = ++i;
                    infriBaseWithInfriAmount.TEBloc = crlBloc;
                }
            }

            // Renumbering can leave a former coincidence alone in its bloc; such entries lose
            // Coincidence here. This pass never sets Coincidence to true.
            foreach (var t in infris)
                if (t.Coincidence)
                    if (!checkCoincidence(t.TEBloc, infris))
                        t.Coincidence = false;
        }

        /// <summary>
        /// Counts only infringements that are not blinded out; blinded ones end up with zero
        /// amounts.
        /// </summary>
        public InfringementCollectionTotals FineAmount<T>(IList<T> infringementCollection, string tarifName, DateTime fromDate, DateTime toDate) where T : InfringementBaseWithFines
        {
            return CalcFineAmount(infringementCollection, tarifName, fromDate, toDate, true);
        }

        //special method for blindouts
        public InfringementCollectionTotals FineAmountDeselected<T>(IList<T> infringementCollection, string tarifName, DateTime fromDate, DateTime toDate) where T : InfringementBaseWithFines
        {
            // Mirror image of FineAmount: counts only blinded-out infringements and zeroes the
            // amounts of all others.
            return CalcFineAmount(infringementCollection, tarifName, fromDate, toDate, false);
        }

        //special method for blindouts
        private InfringementCollectionTotals CalcFineAmount<T>(
            IList<T> infringementCollection,
            string tarifName,
            DateTime fromDate,
            DateTime toDate, bool isSelected) where T : InfringementBaseWithFines
        {
            ResetValues();

            // The end date is widened with AbsoluteEnd before the range test, so IsInDateRange
            // sees the adjusted end.
            toDate = toDate.AbsoluteEnd();

            for (var i = 0; i < infringementCollection.Count; i++)
            {
                var infri = infringementCollection[i];

                if (!infri.IsInDateRange(fromDate, toDate))
                    continue;


                #region set amount for every infringement

                // Base split, recomputed from InfriAmount on every call: these five numbers charge
                // only the company, numbers 31 to 35 charge only the driver, and all others charge
                // the driver InfriAmount and the company three times that. Example: InfriAmount
                // 100 gives Driver 100 and Company 300.
                if (infri.Number == InfringementNumber.Art31b_Temporeste ||
                    infri.Number == InfringementNumber.SignReader_195 ||
                    infri.Number == InfringementNumber.SignReader_196 ||
                    infri.Number == InfringementNumber.SignReader_197 ||
                    infri.Number == InfringementNumber.Art31g)
                {
                    infri.Amount.Driver = 0;
                    infri.Amount.Company = (float)infri.InfriAmount;
                }
                else if ((int)infri.Number >= 31 && (int)infri.Number <= 35)
                {
                    infri.Amount.Driver = (float)infri.InfriAmount;
                    infri.Amount.Company = 0;
                }
                else
                {
                    infri.Amount.Driver = (float)infri.InfriAmount;
                    infri.Amount.Company = (float)(infri.InfriAmount * 3);
                }


                // At most one country rule applies. The Portugal branch also fires when the tariff
                // name is the Portugal or Croatia catalogue, regardless of country. Any other
                // country keeps the base split unchanged.
                if (_countryId == InfringementCountry.Germany)
                    SetFineGermany(infri);
                else if (_countryId == InfringementCountry.Italy)
                    SetFineItaly(infri);
                else if (_countryId == InfringementCountry.Portugal || tarifName == TarifCatalog.Portugal.ToString() || tarifName == TarifCatalog.Croatia.ToString())
                    SetFine(infri);

                // Entries excluded in the current mode still have their amounts written, as zeros,
                // so they add nothing to the totals. This also leaves zeros on the infringement
                // objects themselves.
                if ((isSelected && infri.BlindOut) || (!isSelected && !infri.BlindOut))
                {
                    infri.Amount.Driver = 0;
                    infri.Amount.Company = 0;
                }

                //Set the Totals
                _infringementCollectionTotals.TotalAmount.Min += infri.Amount.Driver;
                // TotalAmount.Min accumulates driver fines and TotalAmount.Max accumulates company
                // fines.
                _infringementCollectionTotals.TotalAmount.Max += infri.Amount.Company;

                #endregion

                //WB contains only infringements not blindout
                if ((isSelected && !infri.BlindOut) || (!isSelected && infri.BlindOut))
                {
                    // Several infringement numbers share one index into the count and amount
                    // tables. Example: Art9_1 and Art9_3 both count under 5, and numbers 50 to 66
                    // together with Art21a_1 count under 50. Every other number uses its own enum
                    // value.
                    int paragraph;
                    //Define paragraphs
                    if (infri.Number == InfringementNumber.Art25_1 || infri.Number == InfringementNumber.Art19_3a ||
                        infri.Number == InfringementNumber.Art19_3b)
                    {
                        paragraph = 2;
                    }
                    else if (infri.Number == InfringementNumber.Art9_1 || infri.Number == InfringementNumber.Art9_3)
                    {
                        paragraph = 5;
                    }
                    else if (infri.Number == InfringementNumber.Art8_6 || infri.Number == InfringementNumber.Art8_7)
                    {
                        paragraph = 8;
                    }
                    else if (infri.Number == InfringementNumber.Art12_2 || infri.Number == InfringementNumber.Art12_7)
                    {
                        paragraph = 14;
                    }
                    else if (infri.Number == InfringementNumber.Art22_1 || infri.Number == InfringementNumber.Art22_2)
                    {
                        paragraph = 31;
                    }
                    else if (infri.Number == InfringementNumber.Art22_4 || infri.Number == InfringementNumber.Art22_5)
                    {
                        paragraph = 34;
                    }
                    else if ((int)infri.Number >= 50 && (int)infri.Number <= 66 ||
                             infri.Number == InfringementNumber.Art21a_1)
                    {
                        paragraph = 50;
                    }
                    else if (infri.Number == InfringementNumber.I67_Additional_infringement)
                    {
                        // Additional infringements are gathered for titling and sorting after the
                        // loop, and are still counted under their own number.
                        _infringementCollectionTotals.AdditionalInfringements.Add(infri);
                        paragraph = (int)infri.Number;
                    }
                    else paragraph = (int)infri.Number;

                    //add the infringement to the totalcollection
                    AddToInfringementCollectionTotals(_infringementCollectionTotals, infri, paragraph);
                    _infringementCollectionTotals.ArticleCountWB[paragraph]++;

                    // Severity classes other than these four are counted in the article tables but
                    // in no severity table.
                    switch (infri.SeverityClass)
                    {
                        case InfringementSeverity.MI:
                            _infringementCollectionTotals.CountMI[paragraph]++;
                            break;
                        case InfringementSeverity.SI:
                            _infringementCollectionTotals.CountSI[paragraph]++;
                            break;
                        case InfringementSeverity.VSI:
                            _infringementCollectionTotals.CountVSI[paragraph]++;
                            break;
                        case InfringementSeverity.MSI:
                            _infringementCollectionTotals.CountMSI[paragraph]++;
                            break;
                    }

                }
            }

            if (_infringementCollectionTotals.AdditionalInfringements.Count > 0)
            {
                // Titles take the first item of GetTitleAndDescription. The ordinal sort then
                // orders them by character code, so it is case-sensitive.
                _infringementCollectionTotals.AdditionalInfringements.ForEach(p => { p.AdditionalInfringementTitle = InfringementAdditional.GetTitleAndDescription(p).Item1; });
                _infringementCollectionTotals.AdditionalInfringements.Sort((p, q) => string.Compare(p.AdditionalInfringementTitle, q.AdditionalInfringementTitle, StringComparison.Ordinal));
            }

            return _infringementCollectionTotals;
        }

        // "private method" to reduce double code in method "calcFineAmount()"
        private static void AddToInfringementCollectionTotals<T>(InfringementCollectionTotals totals, T infri, int articleNr) where T : InfringementBaseWithFines
        {
            // Amounts[articleNr].Min and .Max hold driver and company sums, matching the
            // TotalAmount convention.
            totals.ArticleCount[articleNr]++;
            totals.Amounts[articleNr].Min += infri.Amount.Driver;
            totals.Amounts[articleNr].Max += infri.Amount.Company;
        }

        /// <summary>
        /// Doubles non-careless fines, halves coincident fines that are not the highest in their
        /// bloc, then optionally rounds up. Example: Driver 100, not careless, coincident but not
        /// highest: 200, then 100. A careless entry in the same position gives 50. Rounding 52.5
        /// gives ceil(10.5)·5 = 55, and exact multiples of 5 stay unchanged.
        /// </summary>
        private static void SetFineGermany<T>(T infri) where T : InfringementBaseWithFines
        {
            if (infri.Careless == false)
            {
                infri.Amount.Driver = infri.Amount.Driver * 2;
                infri.Amount.Company = infri.Amount.Company * 2;
            }

            if (infri.Coincidence && !(infri.IsHighestFineInBlock))
            {
                infri.Amount.Driver = infri.Amount.Driver / 2;
                infri.Amount.Company = infri.Amount.Company / 2;
            }

            if (FineAmountRoundingToNext5)
            {
                infri.Amount.Driver = (float)(Math.Ceiling(infri.Amount.Driver / 5d) * 5);
                infri.Amount.Company = (float)(Math.Ceiling(infri.Amount.Company / 5d) * 5);
            }
        }

        private static void SetFineItaly(InfringementBaseWithFines infri)
        {
            // Only the driver amount is reset; the company amount keeps the base split value from
            // CalcFineAmount.
            infri.Amount.Driver = (float)infri.InfriAmount;
            if (InfringementItalyIsNight(infri))
                infri.Amount.Driver = (float)Math.Round(infri.InfriAmount * (double)1.3333333, 2);
        }

        /// <summary>
        /// Italian fines rise by a third for an infringement committed at night, between 22:00 and
        /// 07:00 (the factor SetFineItaly applies); the start of the infringement decides.
        /// </summary>
        private static bool InfringementItalyIsNight(InfringementBaseWithFines infri)
        {
            // Hours 22, 23 and 0 to 6 count as night, so 06:59 counts and 07:00 does not.
            return infri.Start.Hour >= 22 || infri.Start.Hour < 7;
        }

        public static double GetInfringmentsPercent(int infractionIndex, IList<Infringement> listInfringements, double currentAmount)
        {
            // Returns currentAmount as a percentage of the Amount.Max of the chosen infringement.
            // Example: Max 400 and current 100 give 25. The division is floating-point, so a Max
            // of zero yields infinity, or NaN when currentAmount is also zero, rather than an
            // exception.
            var amount = listInfringements.Get(infractionIndex, null).Amount.Max;

            return (100f / amount) * currentAmount;
        }

        /// <summary>
        /// Set the fines from the minimum and maximum amount of the infringement
        /// </summary>
        private static void SetFine(InfringementBaseWithFines infri)
        {
            // Overrides the base split entirely, so for these catalogues InfriAmount has no effect
            // on the fines.
            infri.Amount.Driver = infri.Amount.Min;
            infri.Amount.Company = infri.Amount.Max;
        }

        //Mark the infringement with the highest fine in every bloc
        public static void MarkHighestFineInBloc<T>(List<T> infris) where T : InfringementBaseWithFines
        {
            var crlBloc = 0;
            T choosenInf = null;

            foreach (var infri in infris)
            {
                if (infri.Coincidence == false)
                    continue;
                if (infri.BlindOut)
                    continue;

                // crlBloc starts at 0 and prepared blocs are numbered from 1, so the first
                // coincident entry always opens a group.
                if (crlBloc != infri.TEBloc)
                {
                    if (choosenInf != null)
                        choosenInf.IsHighestFineInBlock = true;
                    crlBloc = infri.TEBloc;
                    choosenInf = infri;
                }
                else
                {
                    if (infri.InfriAmount > choosenInf.InfriAmount)
                        choosenInf = infri;
                }
            }

            if (choosenInf != null)
                choosenInf.IsHighestFineInBlock = true;
        }

        private void Initialize()
        {
            _infringementCollectionTotals = new InfringementCollectionTotals();
        }

        private void ResetValues()
        {
            // A new totals object, so counts and sums from an earlier call never carry over.
            _infringementCollectionTotals = new InfringementCollectionTotals();
        }

        #region Blocs

        //put day infringements lying within a daily driving infringement into its bloc
        private static void prepareConicidence_Day<T>(List<T> infris) where T : InfringementBaseWithFines
        {
            foreach (var dayInfri in infris)
            {
                if (dayInfri.BlindOut)
                    continue;
                if (dayInfri.Number != InfringementNumber.Art6_1 &&
                    dayInfri.Number != InfringementNumber.Art25_1 &&
                    dayInfri.Number != InfringementNumber.Art19_3a &&
                    dayInfri.Number != InfringementNumber.Art19_3b)
                    continue;

                foreach (var t in infris)
                {
                    if (!t.BlindOut &&
                        (t.Number == InfringementNumber.Art7_2 ||
                         t.Number == InfringementNumber.Art7_1 ||
                         t.Number == InfringementNumber.Art7_3 ||
                         t.Number == InfringementNumber.Art7_4) &&
                        t.Start >= dayInfri.PeriStart && t.Start <= dayInfri.PeriEnd)
                    {
                        t.TEBloc = dayInfri.TEBloc;
                        t.Coincidence = true;
                        dayInfri.Coincidence = true;
                    }

                    if (!t.BlindOut &&
                        (t.Number == InfringementNumber.Art7_1a ||
                         t.Number == InfringementNumber.Art7_1b) &&
                        t.Start >= dayInfri.PeriStart && t.Start <= dayInfri.PeriEnd.AddHours(6))
                    {
                        t.TEBloc = dayInfri.TEBloc;
                        t.Coincidence = true;
                        dayInfri.Coincidence = true;
                    }
                }
            }
        }

        //keep only the week with the higher injury value when two weeks overlap
        private static void eliminateOverlappingWeeks<T>(List<T> infris) where T : InfringementBaseWithFines
        {
            T lastWeek = null;
            int lastIndex = 0;

            for (int i = 0; i < infris.Count; i++)
            {
                var t = infris[i];
                if (t.Number != InfringementNumber.Art6_3)
                    continue;

                if (lastWeek == null)
                {
                    lastWeek = t;
                    lastIndex = i;
                }
                else if (lastWeek.PeriEnd > t.PeriStart)
                {
                    if (t.InjuryValue < lastWeek.InjuryValue)
                    {
                        infris.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        // Removing the earlier entry shifts the current one down to index i-1, and
                        // i-- keeps the loop on track. Because lastWeek is cleared, the surviving
                        // week is not compared with the next week in this pass, which is what the
                        // second call in PrepareTEBlocs covers.
                        infris.RemoveAt(lastIndex);
                        lastWeek = null;
                        i--;
                        lastIndex = i;
                    }
                }
                else
                {
                    lastWeek = t;
                    lastIndex = i;
                }
            }
        }

        //put infringements lying within a week infringement into its bloc
        private static void prepareConicidence_Week<T>(List<T> infris) where T : InfringementBaseWithFines
        {
            foreach (var weekInfri in infris)
            {
                if (weekInfri.BlindOut || weekInfri.Number != InfringementNumber.Art6_3)
                    continue;

                foreach (var t in infris)
                {
                    if (t.BlindOut)
                        continue;
                    if (t.Number != InfringementNumber.Art6_2 && !IsInWeekBloc(t.Number))
                        continue;
                    if (t.Start >= weekInfri.PeriStart && t.Start < weekInfri.PeriEnd.Date.AddDays(1))
                    {
                        t.TEBloc = weekInfri.TEBloc;
                        t.Coincidence = true;
                        weekInfri.Coincidence = true;
                    }
                }
            }

            foreach (var weekInfri in infris)
            {
                if (weekInfri.BlindOut || weekInfri.Number != InfringementNumber.Art6_2)
                    continue;

                foreach (var t in infris)
                {
                    if (t.BlindOut)
                        continue;
                    if (!IsInWeekBloc(t.Number))
                        continue;
                    if (t.Start >= weekInfri.PeriStart && t.Start < weekInfri.PeriEnd.Date.AddDays(1))
                    {
                        t.TEBloc = weekInfri.TEBloc;
                        t.Coincidence = true;
                        weekInfri.Coincidence = true;
                    }
                }
            }
        }

        /// <summary>
        /// Art6_2 and Art6_3 are not in this set, so Art6_2 entries can only be grouped by the
        /// Art6_3 pass.
        /// </summary>
        private static bool IsInWeekBloc(InfringementNumber number)
        {
            return number == InfringementNumber.Art6_1 ||
                   number == InfringementNumber.Art25_1 ||
                   number == InfringementNumber.Art19_3a ||
                   number == InfringementNumber.Art19_3b ||
                   number == InfringementNumber.Art7_1a ||
                   number == InfringementNumber.Art7_1b ||
                   number == InfringementNumber.Art8_2 ||
                   number == InfringementNumber.Art9_3 ||
                   number == InfringementNumber.Art8_5 ||
                   number == InfringementNumber.Art9_2 ||
                   number == InfringementNumber.Art12_2 ||
                   number == InfringementNumber.Art12_7 ||
                   number == InfringementNumber.Art8_8 ||
                   number == InfringementNumber.Art8_9 ||
                   number == InfringementNumber.Art7_2 ||
                   number == InfringementNumber.Art7_1 ||
                   number == InfringementNumber.Art7_3 ||
                   number == InfringementNumber.Art7_4;
        }

        //every infringement gets its own bloc
        private static void prepareAllNotConicidence<T>(List<T> infris) where T : InfringementBaseWithFines
        {
            int bloc = 0;
            infris.Sort();
            foreach (var t in infris)
            {
                t.TEBloc = ++bloc;
                t.TEBlocMarc = false;
                t.Coincidence = false;
                t.IsHighestFineInBlock = false;
            }
        }

        //a bloc is a coincidence when it holds at least two infringements
        private static bool checkCoincidence<T>(int bloc, List<T> infris) where T : InfringementBaseWithFines
        {
            // Stops counting at two, because only whether the bloc has at least two members
            // matters.
            int count = 0;
            foreach (var t in infris)
            {
                if (t.TEBloc == bloc)
                    count++;
                if (count >= 2)
                    break;
            }
            return count >= 2;
        }

        #endregion

        #region Sonderfälle: Doppelte Wochen, sehr schwere Verstöße

        /// <summary>
        /// Merges every non-blinded entry flagged with TEBlocMarc into the bloc of the flagged
        /// entry with the highest Amount.Driver; on a tie the first one wins. Driver amounts come
        /// from the last fine calculation. If no flagged entry has a driver amount above 0, they
        /// all receive bloc 0. Blinded entries keep their TEBlocMarc flag. infMarked only acts as a
        /// guard: a blinded one aborts the merge.
        /// </summary>
        public static void MakeCoincidense<T>(Infringement infMarked, List<T> infris) where T : InfringementBaseWithFines
        {
            var crlBlock = 0;
            double maxFine = 0;

            if (infMarked.BlindOut)
                return;

            //Choose Max
            foreach (var t in infris)
            {
                if (t.BlindOut)
                    continue;
                if (t.TEBlocMarc == false)
                    continue;
                if (t.Amount.Driver > maxFine)
                {
                    crlBlock = t.TEBloc;
                    maxFine = t.Amount.Driver;
                }
            }

            //Mark all
            foreach (var t in infris)
            {
                if (t.BlindOut)
                    continue;
                if (t.TEBlocMarc == false) continue;
                t.TEBloc = crlBlock;
                t.TEBlocMarc = false;
                t.Coincidence = true;
            }
        }

        //delete the coincidense 
        public static void UndoCoincidense<T>(Infringement infMarked, List<T> infris) where T : InfringementBaseWithFines
        {
            // Unlike MakeCoincidense, blinded entries are also unflagged here. Setting TEBloc to
            // -1 makes AdjustTeBlocs give each released entry its own new bloc above the current
            // maximum. It also clears Coincidence on remaining entries left alone in their bloc.
            foreach (var t in infris)
            {
                if (t.TEBlocMarc == false) continue;
                t.TEBloc = -1;
                t.TEBlocMarc = false;
                t.Coincidence = false;
            }
            AdjustTeBlocs(infris);
        }

        #endregion
    }
}
