using System;
using System.Collections.Generic;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;
using DradeVik.Tplus.CommonProperties;

using TPlusDC  = GaltaFen.DataContract;
using TachoPlus.Infringements;

namespace DradeVik.Tplus.Data
{
	public class InfringementIllustrated : InfringementBaseWithFines, TPlusDC.Infringements.IInfringement
	{
		/// <summary>
		/// Every summary flag starts false and Number starts as the no-infringement value, so a new
		/// row counts as a plain calendar entry until one of the Set* summary methods changes its
		/// role.
		/// </summary>
		public InfringementIllustrated() {
			DriveTime = 0;
			RelevantSoldTime = 0;
			Type = TPlusDC.Infringements.InfringementType.CalendarInfringements;
			Number = TPlusDC.Infringements.InfringementNumber.I0_NoInfri;
			AdditionalText = "";
			Infrikind = TPlusDC.Infringements.InfringementKind.Infractions;
			InfriAmount = 0;
			Over = 0;
			Overtime = TimeSpan.Zero;
			Overtime2 = TimeSpan.Zero;
			Overtime3 = TimeSpan.Zero;
			Overtime4 = TimeSpan.Zero;
			BigPausTime = TimeSpan.Zero;
			
			CountOcurrences = 0;
			
			BlindOutBase = false;
			BlindOutOverride = false;
			
			IsSummaryLineTotal = false;
			IsSummaryLine = false;
			IsSummaryPrognosisLine = false;
			IsSummaryLineRed = false;
		}
		
		/// <summary>
		/// Start and End both take the same value, so the row covers a single point on that day,
		/// and DayDate yields its date part.
		/// </summary>
		public InfringementIllustrated(DateTime day):this() {
			Start = day;
			End = day;
		}
		
		#region TPlusDC.Calendar.IInfringement
		public int SequenceId {get; set;}
		public string AdviseText1 {get; set;}
		public string AdviseText2 {get; set;}
		public double DriveTime {get; set;}
		public double RelevantSoldTime {get; set;}
		public string Comment {get; set;}
		
		/// <summary>
		/// These read straight through to the fine amounts inherited from the base class, so they
		/// change whenever Amount changes.
		/// </summary>
		public float AmountMin  { get { return Amount.Min;  } }
		public float AmountMax  { get { return Amount.Max;  } }
		public float AmountDriver  { get { return Amount.Driver;  } }
		public float AmountCompany  { get { return Amount.Company;  } }
		#endregion

		#region TPlusDC.Infringements.IInfringement
		#region DriverHeaderValues
		/// <summary>
		/// The properties in this region dereference HeaderValues without a null check, so it must
		/// be assigned before any of them is read; Propvalue0 to Propvalue4 also need Propvalues to
		/// hold at least five entries.
		/// </summary>
		public DriverHeaderValues HeaderValues {get; set;}
		public long Key => HeaderValues.Key;
		public string PersonalId => HeaderValues.PersonalId;
		public string DriverLicenceNumber => HeaderValues.DriverLicenceNumber;
		public string DriverCardNumber => HeaderValues.DriverCardNumber;
		public DateTime? Birthdate => HeaderValues.Birthdate;
		public long LanguageId => HeaderValues.LanguageId;
		public string Fullpath => HeaderValues.Fullpath;
		public string Propvalue0 => HeaderValues.Propvalues[0];
		public string Propvalue1 => HeaderValues.Propvalues[1];
		public string Propvalue2 => HeaderValues.Propvalues[2];
		public string Propvalue3 => HeaderValues.Propvalues[3];
		public string Propvalue4 => HeaderValues.Propvalues[4];
		public string Longname => HeaderValues.Longname;
		public string Email => HeaderValues.Email;
		public string Address => HeaderValues.Address;
		#endregion
		
		#region DriverMirrorDataInfo
		public DriverMirrorDataInfo MirrorDataInfo {get; set;}
		/// <summary>
		/// The mirror state is asked about this row's Start, so moving Start can change the result;
		/// MirrorDataInfo must be assigned first.
		/// </summary>
		public bool IsMirrored => MirrorDataInfo.IsMirrored(Start);
		public DateTime LastCollection => MirrorDataInfo.LastCollection;
		public DateTime FirstCollectionData => MirrorDataInfo.FirstCollectionData;
		#endregion
		
		public int TypeNumber => (int)Type;
		public int InfrikindNumber => (int)Infrikind;
		public DateTime DayDate => Start.Date;
		/// <summary>
		/// With no EventSourceIdObj the null-conditional passes a null identification to IdToText
		/// instead of throwing here.
		/// </summary>
		public string VehiclePlate => EventSourceIdentificationUtils.IdToText(EventSourceIdObj?.Identification, true);

		public LawSettings LawSettings {get; set;}
		public TPlusDC.Infringements.LawCategory LawCategory => InfractionTexts.GetLawCategory(Number);

		/// <summary>
		/// Computed on every read; the matching Translated property only changes when
		/// SetCurrentCultureTranslations copies this value into it.
		/// </summary>
		public string TitleText => InfractionTexts.TitleText(LawSettings, Number);
		public string TitleTextTranslated {get; set;}

		public string TypeText => InfractionTexts.TypeText(this);
		public string TypeTextTranslated {get; set;}

		public string ShortText => InfractionTexts.ShortText(this, LawSettings);
		public string ShortTextTranslated {get; set;}

		public string ArticleText => InfractionTexts.ArticleText(this, LawSettings);
		public string ArticleTextTranslated {get; set;}
		#endregion

		#region Summary Line
		//for SummaryLine
		public bool IsSummaryLine {get; set;}
		public bool IsSummaryHeader {get; set;}
		public bool IsSummaryLineTotal {get; set;}
		public bool IsSummaryPrognosisLine {get; set;}
		public bool IsSummaryLineRed {get; set;}

		public string InfractionText {get; set;}
		//for Totals
		public int TotalArticleCount {get; set;}
		public int TotalMI  {get; set;}
		public int TotalSI  {get; set;}
		public int TotalVSI {get; set;}
		public int TotalMSI {get; set;}

		public string SummaryHeaderTextOverview {get; set;}
		public string SummaryHeaderTextNumber {get; set;}
		public string SummaryHeaderTextMI {get; set;}
		public string SummaryHeaderTextSI {get; set;}
		public string SummaryHeaderTextVSI {get; set;}
		public string SummaryHeaderTextMSI {get; set;}

		/// <summary>
		/// Builds the title from the law, tariff name and reference settings, then leaves the rest
		/// to the string overload.
		/// </summary>
		public void SetInfringementSummaryHeader(LawSettings law)
		{
			SetInfringementSummaryHeader(
				GetInfringementReportTitle(law.Law, law.TariffName, law.referenceSettings));
		}

		public void SetInfringementSummaryHeader(string title)
		{
			IsSummaryHeader = true;

			SummaryHeaderTextOverview = title;
			// Only the count header falls back to an empty string when the lookup returns null;
			// the four severity headers keep whatever GetText returns.
			SummaryHeaderTextNumber = TextResources.GetText(5281, "Anzahl") ?? "";
			SummaryHeaderTextMI = TextResources.GetText(6960, "MI");
			SummaryHeaderTextSI = TextResources.GetText(6961, "SI");
			SummaryHeaderTextVSI = TextResources.GetText(6962, "VSI");
			SummaryHeaderTextMSI = TextResources.GetText(6963, "MSI");
		}

		public static string GetInfringementReportTitle(TPlusDC.Infringements.Laws law, string tarifName, CommonSettings gSettings)
		{
			string lawText = LawSelection.GetLawText(law, gSettings);
			// The title is the resource text, a space and the law text; the penalty clause with
			// the translated country is appended only for a non-empty tariff name.
			string title = TextResources.GetText(1621, "Übertretungen nach") + " " + lawText; // Infringements for
			if (!string.IsNullOrEmpty(tarifName))
			{
				title += " " + TextResources.GetText(2239, "mit Bußgeld für") + " " + TranslationUtils.TranslateCountry(tarifName); // with penalties of
			}
			return title;
		}

		public void SetInfringementSummaryLine(InfringementSummary infringementSummary)
		{
			IsSummaryLine = true;
			
			InfractionText = infringementSummary.InfractionText;
			// ArticleNr is cast to the infringement number, so TitleText, ShortText and
			// ArticleText then resolve against that article.
			Number = (TPlusDC.Infringements.InfringementNumber)infringementSummary.ArticleNr;

			TotalMI = infringementSummary.TotalMI;
			TotalSI = infringementSummary.TotalSI;
			TotalVSI = infringementSummary.TotalVSI;
			TotalMSI = infringementSummary.TotalMSI;

			TotalArticleCount = infringementSummary.TotalArticleCount;
			Amount.Driver = infringementSummary.TotalDriver;
			Amount.Company = infringementSummary.TotalCompany;
		}

		public void SetSeverityClassSummaryLineTotal(InfringementCollectionTotals infringementCollectionTotals)
		{
			IsSummaryLineTotal = true;
			// BuildTotals runs before the totals are read so they reflect the collection's current
			// contents; TotalArticleCount takes the severe-infringement count, not an article
			// count.
			infringementCollectionTotals.BuildTotals();
			TotalMI = infringementCollectionTotals.TotalMI;
			TotalSI = infringementCollectionTotals.TotalSI;
			TotalVSI = infringementCollectionTotals.TotalVSI;
			TotalMSI = infringementCollectionTotals.TotalMSI;
			TotalArticleCount = infringementCollectionTotals.TotalSevereInfringements;
		}

		public void SetSeverityClassPrognosisLine(string text, int? count = null)
		{
			IsSummaryPrognosisLine = true;
			// With count 3 and text "X" the result is "3 X"; with no count the text stands alone,
			// and a null text becomes an empty string.
			InfractionText = (count == null) ? (text ?? "") : ($"{ count } { text }");
		}

		public static void CalculateTotals(List<InfringementIllustrated> infringements, out int totalNumber,
										   out int totalMI, out int totalSI, out int totalVSI, out int totalMSI)
		{
			// All outputs start at zero, so an empty list or one without total rows yields zeros.
			totalNumber = totalMI = totalSI = totalVSI = totalMSI = 0;
			
			foreach (InfringementIllustrated infri in infringements)
			{
				// Only rows marked as summary totals are added; per-article summary lines are
				// skipped so nothing is counted twice.
				if (infri.IsSummaryLineTotal)
				{
					totalNumber += infri.TotalArticleCount;
					totalMI += infri.TotalMI;
					totalSI += infri.TotalSI;
					totalVSI += infri.TotalVSI;
					totalMSI += infri.TotalMSI;
				}
			}
		}

		public static string GetTotalText(int total, TPlusDC.Calendar.InfringementSeverity severity)
		{
			// A total of zero or less yields an empty string; otherwise, for example, 4 becomes "4
			// " followed by the severity text.
			return total <= 0 ? "" : $"{ total } { InfractionTexts.InfringementSeverityText(severity) }";
		}
		#endregion

		#region Methoden
		public void SetCurrentCultureTranslations() {
			// Without LawSettings the text getters would have no law to resolve against, so the
			// translated values are left unchanged.
			if (LawSettings is null) return;   // For compatibilty

			TitleTextTranslated = TitleText;
			TypeTextTranslated = TypeText;
			ShortTextTranslated = ShortText;
			ArticleTextTranslated = ArticleText;
		}

		public override string ToString() {
			return $"{Longname} {Start}:\n\t{ShortText}\n\t{ArticleText}\n\t{TypeText}";
		}
		#endregion
		
		#region Methoden für die krücke mit der IInfringement-Implementierung
		
		/// <summary>
		/// The conversion carries only the day and the law category; all other row data is dropped.
		/// </summary>
		public static implicit operator TPlusDC.Infringements.Infraction (InfringementIllustrated infri) {
			return new TPlusDC.Infringements.Infraction {DayDate = infri.DayDate, LawCategory = infri.LawCategory};
		}
		#endregion

	}//InfringementIllustrated
}
