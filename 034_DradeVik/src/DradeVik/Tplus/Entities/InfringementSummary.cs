/*
 * Holds one infringement summary row. The constructor sets InfractionText to an empty string
 * rather than null and IsTotalWithDecimals to true, while the numeric totals start at zero.
 */
using System;
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.Entities
{
	public class InfringementSummary
	{
		public string InfractionText { get; set; }
		public int ArticleNr { get; set; }
		public int TotalArticleCount { get; set; }
		public int TotalMI { get; set; }
		public int TotalSI { get; set; }
		public int TotalVSI { get; set; }
		public int TotalMSI { get; set; }
		public InfringementAmount InfringementAmount { get; set; }
		public bool IsTotalWithDecimals { get; set; }
		public float TotalDriver { get; set; }
		public float TotalCompany { get; set; }

		public InfringementSummary()
		{
			this.InfractionText = String.Empty;
			this.IsTotalWithDecimals = true;
		}
	}
}
