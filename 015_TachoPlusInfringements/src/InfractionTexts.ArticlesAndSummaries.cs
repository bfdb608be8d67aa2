/*
 * Produces report texts for infringements: legal article references, law names, severity and type
 * headings, a yearly VSI prognosis line, and summary rows built from aggregated totals. Article
 * lookup runs through ArticleSpecialWorkLaw, which answers its own cases and falls back to
 * CommonInfringementArticle, whose results depend on the tariff name string; the Swiss variant
 * stands apart. GetInfringementSummaries walks a fixed article order and creates one row per
 * counted article via NewInfringementSummary. The additional-infringement slot is the exception:
 * AddAdditionalInfringementsSummary expands it by appending to and changing rows in the same list.
 * Texts come from TextResources.GetText by numeric id, each call carrying a default text.
 */
using System.Collections.Generic;
using TachoPlus.Infringements;
using DradeVik.Resources;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus;
using GaltaFen.DataContract.Calendar;
using DradeVik.Tplus.CommonProperties;


namespace TachoPlus.Infringements
{
	public static partial class InfractionTexts
	{
		/// <summary>
		/// Maps an infringement number to its legal article reference, choosing the text by tariff
		/// name. The tariff is matched by ordinal, case-sensitive string equality with a
		/// TarifCatalog member name, so a name differing in case or spacing takes the non-German
		/// branch.
		/// </summary>
		private static string CommonInfringementArticle(InfringementNumber number, string tarifname)
		{
			// Three company-storage numbers yield an empty string and every other unlisted number
			// yields "---"; both are plain literals, not lookups.
			switch (number)
			{
				case InfringementNumber.TachographImproperUse_I:
				case InfringementNumber.TachographImproperUse_V:
				case InfringementNumber.TachographImproperUse_VI:
				case InfringementNumber.TachographImproperUse_II:
					if (tarifname == TarifCatalog.Germany.ToString())
					{
						return TextResources.GetText(8961, "§23.1,2 FPersV / Art.34.7 VO(EU)165/2014");
					}
					else
					{
						return TextResources.GetText(6538, "VO(EU)165/2014 Art.34.7");
					}
				// Under the German tariff ManualSwitching shares the same text id and default as
				// the improper-use cases above; other tariffs get a separate Art.34.5 text.
				case InfringementNumber.ManualSwitching:
					if (tarifname == TarifCatalog.Germany.ToString())
					{
						return TextResources.GetText(8961, "§23.1,2 FPersV / Art.34.7 VO(EU)165/2014");
					}
					else
					{
						return TextResources.GetText(8605, "VO(EU)165/2014 Art.34.5");
					}
				case InfringementNumber.DriverCardImproperUse_I:
				case InfringementNumber.DriverCardImproperUse_II:
					if (tarifname == TarifCatalog.Germany.ToString())
					{
						return TextResources.GetText(8962, "§23 Abs 2 Nr.7 FPersV / Art.34.3b VO(EU)165/2014");
					}
					else
					{
						return TextResources.GetText(6540, "VO(EU)165/2014 Art.34.3b");
					}
				// Both results here are fixed literals that are not passed through
				// TextResources.GetText.
				case InfringementNumber.NonEntryOfIntermediateBreakRest:
					if (tarifname == TarifCatalog.Germany.ToString())
					{
						return "§23 StVO, §31 StVZO, §36 DGUV 70, BGG 915, VO(EU)165/2014 Art. 34 5b ii";
					}
					else
					{
						return "VO(EU)165/2014 Art. 34 5b ii";
					}
				// This branch tests the Croatia tariff rather than Germany; every other tariff,
				// Germany included, gets the 8939 text.
				case InfringementNumber.SwissTachographMalfunction_ArticleText:
					if (tarifname == TarifCatalog.Croatia.ToString())
					{
						return TextResources.GetText(6474, "Art. 7 CR Work law");
					}
					else
					{
						return TextResources.GetText(8939, "Art.7.1 RL 2002/15 EG");
					}
				case InfringementNumber.CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_I:
				case InfringementNumber.CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_II:
				case InfringementNumber.CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_III:
					return "";
				default:
					return "---";
			}
		}


		/// <summary>
		/// Swiss counterpart of CommonInfringementArticle with no tariff parameter; ManualSwitching
		/// is not listed here, so it yields "---", while the empty-string cases match the common
		/// method.
		/// </summary>
		private static string CommonInfringementArticleSwiss(InfringementNumber number)
		{
			switch (number)
			{
				case InfringementNumber.TachographImproperUse_I:
				case InfringementNumber.TachographImproperUse_V:
				case InfringementNumber.TachographImproperUse_VI:
				case InfringementNumber.TachographImproperUse_II:
					return TextResources.GetText(7865, "Art.14b Abs. 1");
				case InfringementNumber.DriverCardImproperUse_I:
				case InfringementNumber.DriverCardImproperUse_II:
					return TextResources.GetText(7866, "Art.14b Abs. 3");
				case InfringementNumber.NonEntryOfIntermediateBreakRest:
					return TextResources.GetText(7867, "SVG Art.29");
				case InfringementNumber.CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_I:
				case InfringementNumber.CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_II:
				case InfringementNumber.CompanyHasNotStoredOrReceivedVehicleUnitInformationOutsideCompanyPremises_III:
					return "";
				default:
					return "---";
			}
		}


		/// <summary>
		/// Resolves the article text for driving, rest and work-time infringements under the given
		/// law settings, and hands every unlisted number to CommonInfringementArticle with
		/// lawSettings.TariffName, so the tariff checks there also apply through this method.
		/// </summary>
		private static string ArticleSpecialWorkLaw(LawSettings lawSettings, InfringementNumber number, int lawNr)
		{
			switch (number)
			{
				// Three different non-article markers are in use: "" here, "--" for the daily
				// limit case, and "---" from the common fallback for unmapped numbers; code
				// comparing the result must keep them apart.
				case InfringementNumber.DrivingTimeWithoutBreakAfter360_UK:
					return "";
				case InfringementNumber.DailyDrivingTimeLimitExceeded:
					return "--";
				case InfringementNumber.DailyDrivingTimeExceeded_I:
				case InfringementNumber.NumberOfReducedDailyRestsLimitExceeded:
				case InfringementNumber.NumberOfSpreadOverDailyWorkingPeriodsLimitExceeded:
					// Most cases join an article text and the regulation text with a single space,
					// each looked up separately; if the lookups return the strings shown, this
					// gives "Art.6.1 + Art.12.1 VO(EG) 561/2006".
					return TextResources.GetText(8940, "Art.6.1 + Art.12.1") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.DailyDrivingTimeExceeded_II:
					return TextResources.GetText(8903, "Art.6.1") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.NoTwoWeeklyDailyRests:
					return TextResources.GetText(8904, "Art.7.1,2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.NotEnoughDailyRest:
					return TextResources.GetText(8904, "Art.7.1,2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.BreakTimingsAfter4Hours_I:
					return TextResources.GetText(8941, "Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.BreakTimingsAfter4Hours_II:
					return TextResources.GetText(8941, "Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				// These cases return only lawSettings.LawName, with no article prefix.
				case InfringementNumber.NumberOfReducedWeeklyRestsExceeded:
					return lawSettings.LawName;
				case InfringementNumber.NoTwoReducedWeeklyRests:
					return TextResources.GetText(8941, "Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.WeeklyDrivingTimeExceeded_I:
					return TextResources.GetText(1619, "Art. 6.2 VO (EG) 561/2006") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.WeeklyDrivingTimeExceeded_II:
					return TextResources.GetText(8942, "Art.6.3") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.WeeklyRestdayHasNotStarted:
					return lawSettings.LawName; // specific
				case InfringementNumber.NoReducedWeeklyRestsIn2Weeks:
					return TextResources.GetText(8943, "Art.8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.SuspectedWeeklyRestBeforeReducedWeeklyRest:
					// The article and the law name are joined with " + ", as in the threshold
					// cases below.
					return TextResources.GetText(8943, "Art.8.1,6") + " + " + lawSettings.LawName;
				case InfringementNumber.ReducedWeeklyRestOutsideBase:
					return TextResources.GetText(8944, "Art.8.1,5") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.Art8_3_1a:
				case InfringementNumber.Art8_3_1b:
				case InfringementNumber.Art8_3_2:
					return lawSettings.LawName;
				case InfringementNumber.TachographMalfunctionMoreThan20Days:
				case InfringementNumber.TachographMalfunctionMoreThan30Days:
				case InfringementNumber.NoTachographMalfunctionRegistered:
					return TextResources.GetText(2277, "Meldung vom Tachograph");
				case InfringementNumber.PreviousWorkingDayMissing_I:
				case InfringementNumber.PreviousWorkingDayMissing_II:
					return TextResources.GetText(8915, "Art.8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				case InfringementNumber.WorkingTimeLimitExceeded:
					return TextResources.GetText(1612, "RL 2002/15/EG");
				// The threshold cases join with " + " and append the law name, giving "Art.8.1,6 +
				// " followed by LawName when the lookup returns the shown text.
				case InfringementNumber.WeeklyRestThreshold:
					return TextResources.GetText(8943, "Art.8.1,6") + " + " + lawSettings.LawName;
				case InfringementNumber.WeeklyRestThresholdToTwoWeeklyRests:
					return TextResources.GetText(8945, "Art.8.6,6b") + " + " + lawSettings.LawName;
				case InfringementNumber.NoManualStatusSwitchSpeeding_I:
					return TextResources.GetText(8916, "Art.34") + " " + TextResources.GetText(8890, "VO(EU) 165/2014");
				case InfringementNumber.PreviousWorkingDayMissing:
					return TextResources.GetText(8912, "Art. 8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
				// This group carries only the regulation text, with no article number.
				case InfringementNumber.BreakTimingsAfter3Hours:
				case InfringementNumber.DrivingTimeOutsideOperationalArea:
				case InfringementNumber.NoSuspiciousTachographMalfunction:
				case InfringementNumber.OnTimeDailyRestTooShort:
				case InfringementNumber.ExceededContinuousDrivingTimeUntil300Min:
				case InfringementNumber.ExceededContinuousDrivingTimeUntil390Min:
				case InfringementNumber.LastDailyRestTooShort:
				case InfringementNumber.FailedToTakeToRequiredTimeOff:
				case InfringementNumber.FailedToTakeRequiredRestDuringTransportOperationInTwoWeeks:
				case InfringementNumber.FailedToTakeRequiredReducedWeeklyStopsInTwoWeekPeriod:
				case InfringementNumber.FailedToHaveDailyOrWeeklyRestPeriodInTime:
				case InfringementNumber.DrivingTimeLimitToDrivingTimeBreakExceeded:
				case InfringementNumber.ManualSpeedingTimesInCompanyRegulation:
				case InfringementNumber.TachographMalfunctionTyre:
				case InfringementNumber.ChangeOutDatedDriverCard:
				case InfringementNumber.DidntIssueDriverCard:
					return TextResources.GetText(8902, "VO(EG) 561/2006");

				// Unlisted numbers, including the tachograph and driver-card cases, are resolved
				// by CommonInfringementArticle.
				default:
					return CommonInfringementArticle(number, lawSettings.TariffName);
			}
		}


		/// <summary>
		/// Returns a display name for a law setting; Laws.None gives an empty string and unlisted
		/// values give "---".
		/// </summary>
		public static string LawText(Laws law, CommonSettings gSettings)
		{
			switch (law)
			{
				case Laws.None: return "";
				case Laws.EU_3820_85: return TextResources.GetText(8946, "VO(EWG) 3820/85 + VO(EWG) 3821/85 (alt)");
				case Laws.EU_561_2006: return TextResources.GetText(8947, "VO(EG) 561/2006 + VO(EU) 165/2014 + RL 2002/15/EG");
				case Laws.CH_ARV1_95: return TextResources.GetText(1180, "CH ARV 1/95");
				case Laws.CH_ARV1_2011: return TextResources.GetText(8460, "CH ARV 1");
				case Laws.CH_ARV2_98: return TextResources.GetText(1181, "CH ARV 2");
				case Laws.AETR: return TextResources.GetText(1991, "AETR Güterverkehr");
				case Laws.ArbZG_DE: return TextResources.GetText(3396, "ArbZG (DE)");
				case Laws.AETR_2010: return TextResources.GetText(4255, "AETR 2010");
				case Laws.FPVOiVEU561_DE: return TextResources.GetText(8948, "DE FPersV i.V.m. VO(EG) 561/2006");
				case Laws.FPVOiVEU561_DE_LB3p: return TextResources.GetText(8976, "DE FPersV Linienbus grösser 3Km");
				case Laws.FPVOiVEU561_DE_LB3m: return TextResources.GetText(8977, "DE FPersV Linienbus bis 3Km");
				case Laws.EU_561_2006_NO_ArbZG: return TextResources.GetText(8949, "VO(EG) Nr. 561/2006 ohne Arbeitszeit");
				// The three workLaw variants append the name from
				// gSettings.SpecificWorkLaw.GetRuleName for rule 1, 2 or 3, passing a default
				// built from the ArbZG/Tarifvertrag text, a space and the same digit; gSettings is
				// dereferenced only in these three cases.
				case Laws.EU_561_2006_workLaw_S1: return TextResources.GetText(8950, "VO(EG) Nr. 561/2006") + " + " + gSettings.SpecificWorkLaw.GetRuleName(1, TextResources.GetText(6194, "ArbZG/Tarifvertrag") + " 1");
				case Laws.EU_561_2006_workLaw_S2: return TextResources.GetText(8950, "VO(EG) Nr. 561/2006") + " + " + gSettings.SpecificWorkLaw.GetRuleName(2, TextResources.GetText(6194, "ArbZG/Tarifvertrag") + " 2");
				case Laws.EU_561_2006_workLaw_S3: return TextResources.GetText(8950, "VO(EG) Nr. 561/2006") + " + " + gSettings.SpecificWorkLaw.GetRuleName(3, TextResources.GetText(6194, "ArbZG/Tarifvertrag") + " 3");
				case Laws.LI_ARV_2011: return TextResources.GetText(7950, "LI ARV/2011 i.V.m. EU(VO)561/2006");
				case Laws.LI_AETR: return TextResources.GetText(8005, "LI AETR/2010");
				case Laws.CH_ARV2_98_100pTaxi: return TextResources.GetText(8129, "CH ARV 2 Vollzeit Taxi");
				default: return "---";
			}
		}


		/// <summary>
		/// Builds summary rows in the order of InfringementSorting.InfringementCollectionOrder.
		/// isPrint chooses which count array decides whether an article appears: ArticleCount when
		/// printing, ArticleCountWB otherwise. These arrays and those read in
		/// NewInfringementSummary are indexed by the article number itself, so they must cover
		/// every value in the order array.
		/// </summary>
		public static List<InfringementSummary> GetInfringementSummaries(InfringementCollectionTotals totals, LawSettings lawSettings, string tarifName, bool isPrint, bool groupAdditionalInfringements)
		{
			List<InfringementSummary> summaries = new List<InfringementSummary>();

			int[] numbers = InfringementSorting.InfringementCollectionOrder;
			// The loop starts at index 1, so the first entry of the order array is never
			// summarized.
			for (int i = 1; i < numbers.Length; i++)
			{
				int nr = numbers[i];

				if ((totals.ArticleCountWB[nr] > 0 && (!isPrint)) || (isPrint && totals.ArticleCount[nr] > 0))
				{
					// The additional-infringement slot is expanded into its own rows instead of
					// one total row, and continue skips the normal row for that number.
					if (nr == (int)InfringementNumber.I67_Additional_infringement)
					{
						AddAdditionalInfringementsSummary(summaries, totals, lawSettings, tarifName, groupAdditionalInfringements);
						continue;
					}

					// Ordinary articles always get their counts copied (addTotals true) and take
					// their amounts from the Amounts array.
					summaries.Add(NewInfringementSummary(totals, nr, lawSettings, tarifName, true));
					
				}
			}
			return summaries;
		}


		/// <summary>
		/// Creates one summary row: the title comes from TitleText, counts are copied only when
		/// addTotals is true, and amounts come from the totals arrays or, when additionalInfri is
		/// given, from that single infringement.
		/// </summary>
		private static InfringementSummary NewInfringementSummary(InfringementCollectionTotals infringementCollectionTotals, int articleNr, LawSettings lawSettings, string tarifName, bool addTotals, InfringementBaseWithFines additionalInfri = null)
		{
			InfringementSummary summary = new InfringementSummary();
			summary.ArticleNr = articleNr;

			InfringementNumber number = (InfringementNumber)articleNr;
			summary.InfractionText = TitleText(lawSettings, number, tarifName, false);
			// For these five tariffs IsTotalWithDecimals is set false; for any other tariff it
			// keeps the value the new InfringementSummary starts with.
			if (tarifName == TarifCatalog.Portugal.ToString() || tarifName == TarifCatalog.Croatia.ToString()
				|| tarifName == TarifCatalog.Sweden.ToString() || tarifName == TarifCatalog.Switzerland.ToString()
				|| tarifName == TarifCatalog.Belgium.ToString())
				summary.IsTotalWithDecimals = false;

			if (addTotals)
			{
				summary.TotalArticleCount = infringementCollectionTotals.ArticleCount[articleNr];
				summary.TotalMI = infringementCollectionTotals.CountMI[articleNr];
				summary.TotalSI = infringementCollectionTotals.CountSI[articleNr];
				summary.TotalVSI = infringementCollectionTotals.CountVSI[articleNr];
				summary.TotalMSI = infringementCollectionTotals.CountMSI[articleNr];
			}

			if (additionalInfri == null)
			{
				// In the aggregated case the Min of the article's amount becomes the driver total
				// and Max the company total.
				summary.InfringementAmount = infringementCollectionTotals.Amounts[articleNr];
				summary.TotalDriver = infringementCollectionTotals.Amounts[articleNr].Min;
				summary.TotalCompany = infringementCollectionTotals.Amounts[articleNr].Max;
			}
			else
			{
				summary.InfringementAmount = additionalInfri.Amount;
				summary.TotalDriver = additionalInfri.Amount.Driver;
				summary.TotalCompany = additionalInfri.Amount.Company;
			}
			return summary;
		}

		private static void AddAdditionalInfringementsSummary(List<InfringementSummary> list, InfringementCollectionTotals infringementCollectionTotals, LawSettings lawSettings, string tarifName, bool groupAllInOneSummary)
		{
			// Walks AdditionalInfringements in list order and either starts a new row or folds the
			// entry into the last row of list. Folding happens when grouping is requested, or when
			// the entry has the same title (by Equals) and the same driver amount as the
			// immediately preceding entry, so equal entries separated by a different one get
			// separate rows.
			for (int i = 0; i < infringementCollectionTotals.AdditionalInfringements.Count; i++)
			{
				InfringementBaseWithFines adInfri = infringementCollectionTotals.AdditionalInfringements[i];
				InfringementBaseWithFines prevAdInfri = i > 0 ? infringementCollectionTotals.AdditionalInfringements[i - 1] : null;

				InfringementSummary sum;
				if (prevAdInfri != null)
				{
					if (groupAllInOneSummary || (adInfri.AdditionalInfringementTitle.Equals(prevAdInfri.AdditionalInfringementTitle) && adInfri.Amount.Driver == (prevAdInfri).Amount.Driver))
					{
						// The last element of list is the row used for the previous entry, because
						// the first entry always appends a row and each later entry either appends
						// or reuses that last row. A folded entry adds only to the count; the row
						// keeps the title and amounts of the entry that created it.
						sum = list[list.Count - 1];
					}
					else
					{
						// Rows for additional infringements are created with addTotals false and
						// get the entry's own title in place of the TitleText result.
						sum = NewInfringementSummary(infringementCollectionTotals, (int)adInfri.Number, lawSettings, tarifName, false, adInfri);
						sum.InfractionText = adInfri.AdditionalInfringementTitle;

						list.Add(sum);
					}
				}
				else
				{
					sum = NewInfringementSummary(infringementCollectionTotals, (int)adInfri.Number, lawSettings, tarifName, false, adInfri);
					sum.InfractionText = adInfri.AdditionalInfringementTitle;
					list.Add(sum);
				}

				// Each entry adds one to TotalArticleCount: entries A (driver 10), A (10), B (5)
				// ungrouped give row A two increments and row B one; grouped, a single row titled
				// A gets three, with A's amounts. The severity counts are reset to zero on every
				// pass, so these rows carry no MI/SI/VSI/MSI counts.
				if (sum != null)
				{
					sum.TotalArticleCount += 1;
					sum.TotalMI = 0;
					sum.TotalSI = 0;
					sum.TotalVSI = 0;
					sum.TotalMSI = 0;
				}
			}
		}


		/// <summary>
		/// Builds a severity heading; only MI carries the regulation reference in parentheses, MSI
		/// appends the procedure text after a comma, and any other value returns string.Empty.
		/// </summary>
		public static string InfringementSeverityText(InfringementSeverity severity)
		{
			string severityText = string.Empty;

			switch (severity)
			{
				case InfringementSeverity.MI:
					severityText = TextResources.GetText(6924, "Mittelschwere Übertretungen") + " [ " + TextResources.GetText(6960, "MI") + " ] (" + TextResources.GetText(6925, "VO  22/2006") + ")";
					break;
				case InfringementSeverity.SI:
					severityText = TextResources.GetText(6926, "Schwere Übertretungen") + " [ " + TextResources.GetText(6961, "SI") + " ]";
					break;
				case InfringementSeverity.VSI:
					severityText = TextResources.GetText(6927, "Sehr schwere Übertretungen") + " [ " + TextResources.GetText(6962, "VSI") + " ]";
					break;
				case InfringementSeverity.MSI:
					severityText = TextResources.GetText(6928, "Schwerste Übertretungen") + " [ " + TextResources.GetText(6963, "MSI") + " ], " + TextResources.GetText(6929, "Verfahren gemäss Art 6 Abs 2a VO 1071/2009");
					break;
			}
			return severityText;
		}


		/// <summary>
		/// Builds the yearly VSI prognosis line, first dividing VSIperi and VSIgrad by numOfDrivers
		/// to get per-driver values. Example: aTage 180, VSIperi 2.4, VSIgrad 4.8 and two drivers
		/// give 1.2 and 2.4, so SI1 is " (1.2 / 180 " plus the days text and ")", and the line
		/// starts with "Prognose: 2.40", using the current culture's decimal separator.
		/// </summary>
		public static string GetSeverityPrognosis(int aTage, float VSIperi, float VSIgrad, bool isForGroup, int numOfDrivers = 1)
		{
			VSIperi /= numOfDrivers;
			VSIgrad /= numOfDrivers;
			string SI1 = string.Format(" ({0:0.0} / {1:0} ", VSIperi, aTage) + TextResources.GetText(757, "Tage") + ")";
			// For 361 to 369 days the period detail is dropped and, by the complementary test
			// below, no prognosis label is added, so the value appears as a plain figure.
			if (aTage > 360 && aTage < 370)
				SI1 = "";

			// Values above 9 are shown without decimals (12.6 gives "13"), smaller ones with two.
			string VSIhochX = VSIgrad > 9 ? string.Format("{0:0}", VSIgrad) : string.Format("{0:0.00}", VSIgrad);
			if (aTage <= 360 || aTage >= 370)
				VSIhochX = TextResources.GetText(6930, "Prognose") + ": " + VSIhochX;

			//Displays
			string wText = isForGroup
				? TextResources.GetText(6964, "VSI pro Jahr {0} von maximal {1:0}, Verfahren nach VO 2016/403", SI1, 3)
				: TextResources.GetText(6931, "VSI pro Jahr für diesen Fahrer {0} von maximal {1:0}, Verfahren nach VO 2016/403", SI1, 3);
			// The message text, chosen by isForGroup, receives SI1 and the number 3 as format
			// arguments and is appended after a space.
			VSIhochX += " " + wText;
			return VSIhochX;
		}
		/// <summary>
		/// Labels an infringement by its Type through InfringementTypeText.
		/// </summary>
		public static string TypeText(InfringementBase infri)
		{
			return InfringementTypeText(infri.Type);
		}

		/// <summary>
		/// Maps an infringement type to a heading; Debug and Dummy return fixed literals without
		/// lookup, and any unlisted value falls back to CommonValues.UnknownName.
		/// </summary>
		public static string InfringementTypeText(InfringementType infriType)
		{
			switch (infriType)
			{
				case InfringementType.None:
					return TextResources.GetText(5498, "Keine Übertretungen");
				case InfringementType.DailyInfringement:
					return TextResources.GetText(5499, "Tageslenkzeitübertretungen");
				case InfringementType.WeeklyInfringement:
					return TextResources.GetText(5500, "Wochenlenkzeitübertretungen");
				case InfringementType.WorkLaw:
					return TextResources.GetText(5501, "Arbeitszeitübertretungen");
				case InfringementType.SpeedInfringement:
					return TextResources.GetText(5502, "Geschwindigkeitsübertretungen");
				case InfringementType.AnalogDisk:
					return TextResources.GetText(5503, "Übertretungen aus Tachoscheiben");
				case InfringementType.Additional:
					return TextResources.GetText(5531, "Zusatzprüfungen");
				case InfringementType.TachoEvent:
					return TextResources.GetText(5504, "Meldungen Tachograf");
				case InfringementType.Technical:
					return TextResources.GetText(5505, "Störungen Tachograf");
				case InfringementType.Warning:
					return TextResources.GetText(222, "Warnung");
				case InfringementType.Information:
					return TextResources.GetText(2271, "Info");
				case InfringementType.Explanation:
					return TextResources.GetText(5506, "Erklärung");
				case InfringementType.Debug:
					return "Debug";
				case InfringementType.Dummy:
					return "Dummy";
				default:
					return CommonValues.UnknownName;
			}
		}
	}
}
