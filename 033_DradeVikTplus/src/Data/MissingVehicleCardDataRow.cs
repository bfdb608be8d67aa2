/*
 * Represents one driver-card coverage row: a driver, card and vehicle unit over a period Dt_from
 * to Dt_to, with counts of drives and drives matched on the card, and the first and last reference
 * times. Plain getters read columns, and NULL maps to a default. Derived properties build display
 * texts, a match percentage, a miss level from 0 to 2, and a text describing the gap in card data.
 * ReferenceList queries t_references on first use. Identification text, dates and that query all
 * go through _sourceTbl for its code page, time zone and connection. The results for miss level,
 * gap info and reference list are cached in fields after their first computation.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;



namespace DradeVik.Tplus.Data
{
	
	public class MissingVehicleCardDataRow :EntityRow
	{
		/// <summary>
		/// Only the three-argument constructor sets this. Every property that decodes or formats
		/// text reads from it.
		/// </summary>
		private MissingVehicleCardDataTbl _sourceTbl = null;
		public MissingVehicleCardDataRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
		{
		}


		public System.DateTime Dt_from
		{
			get{return Def(Row["dt_from"], System.DateTime.MinValue);}
		}


		public System.DateTime Dt_to
		{
			get{return Def(Row["dt_to"], System.DateTime.MinValue);}
		}


		public string Surname
		{
			get{return Def(Row["surname"], (string)null);}
		}


		public string Fname
		{
			get{return Def(Row["fname"], (string)null);}
		}
		public string Id_personal
		{
			get{return Def(Row["id_personal"], (string)null);}
		}
		public string Driver_fullpath
		{
			get{return Def(Row["driver_fullpath"], (string)null);}
		}


		public long Ix_driver
		{
			get{return Def(Row["ix_driver"], (long)0);}
		}


		public bool Is_activ
		{
			get{return Def(Row["is_activ"], false);}
		}


		public System.DateTime Date_start
		{
			get{return Def(Row["date_start"], System.DateTime.MinValue);}
		}


		public System.DateTime Date_end
		{
			get{return Def(Row["date_end"], System.DateTime.MinValue);}
		}


		public string Cardid
		{
			get{return Def(Row["cardid"], (string)null);}
		}


		public string Label
		{
			get{return Def(Row["label"], (string)null);}
		}


		public string Ix_identification
		{
			get{return Def(Row["ix_identification"], (string)null);}
		}


		public System.DateTime Validfrom
		{
			get{return Def(Row["validfrom"], System.DateTime.MinValue);}
		}


		public System.DateTime Validuntil
		{
			get{return Def(Row["validuntil"], System.DateTime.MinValue);}
		}


		public int Vehicles
		{
			get{return Def(Row["vehicles"], 0);}
		}


		public int Drives
		{
			get{return Def(Row["drives"], 0);}
		}


		public int Matches
		{
			get{return Def(Row["matches"], 0);}
		}


		public System.DateTime First_drive
		{
			get{return Def(Row["first_drive"], System.DateTime.MinValue);}
		}


		public System.DateTime Last_drive
		{
			get{return Def(Row["last_drive"], System.DateTime.MinValue);}
		}
		public MissingVehicleCardDataRow(MissingVehicleCardDataTbl sourceTbl, SqlConnection sqlc, DataRow row) : this( sqlc, row)
		{
			_sourceTbl = sourceTbl;
		}

		public string VuIdentificationText
		{
			get
			{
				return Utils.EventSourceIdentificationUtils.IdToText(this.Ix_identification,_sourceTbl.DbCodepage);
			}
		}



		/// <summary>
		/// Builds the identification structure from the ASCII bytes of Ix_identification.
		/// </summary>
		public TachographBaseTypes.VehicleRegistrationIdentification VuIdentification
		{
			get
			{
				return new TachographBaseTypes.VehicleRegistrationIdentification(
					new BsBufferItem(
						System.Text.Encoding.ASCII.GetBytes(this.Ix_identification)));
			}
		}
		public string VehicleText
		{
			get
			{
				string result = Label;
				// A null label or one shorter than two characters always gets the unit text. It
				// compares the label with and without its first two
				// characters against the unit text, so the unit text is not repeated.
				if (Label != VuIdentificationText && (Label == null || Label.Length < 2 || Label.Substring(2) != VuIdentificationText) )
				{
					result += " (" + VuIdentificationText + ")";
				}
				

				// Appends the card text from the resource, with the formatted card number as {0}.
				result += " " + DradeVik.Resources.TextResources.GetText(5745, "Fahrerkarte {0}", Entities.ActuatorsIdentifications.IdentificationToFormattedString(Cardid, true));

				return result;
			}
		}

		public string DriverText
		{
			get
			{
				// Produces "surname fname", then " [id]" when a personal id is present, then the
				// formatted card number, then an inactive marker when Is_activ is false.
				string result = Surname + " " + Fname;
				if (Id_personal.Length > 0)
				{
					result += " [" + Id_personal + "]";
				}
				result +=  " " + Entities.ActuatorsIdentifications.IdentificationToFormattedString(Cardid, true);
				if (Is_activ == false)
				{
					result += " (" + DradeVik.Resources.TextResources.GetText(5627, "Inaktiv") + ")";
				}
				return result;
			}
		}

		public int CardRate
		{
			get
			{
				
				// Gives an integer percentage, truncated. For example, 47 matches of 50 drives
				// gives 4700/50 = 94. With no drives the result is 100.
				return Drives > 0 ? 100*Matches/Drives : 100;
			}
		}






		/// <summary>
		/// Computed once and cached; -1 means not yet computed. The result is 2 when there are no
		/// references, or when the rate is below 95 and more than two drives are unmatched
		/// (&amp;&amp; binds before ||). The result is 0 only at a rate of 100, with references
		/// covering the whole period and no recorded gap. Everything else is 1. For example, 47 of
		/// 50 gives 94 with 3 misses, so 2. 48 of 50 gives 96, so 1.
		/// </summary>
		public int ReferenceMissLevel
		{
			get
			{
				if (_referenceMissLevel < 0)
				{
					if (Maxref == null  || CardRate < 95 && Drives - Matches > 2 )
					{
						_referenceMissLevel = 2;
					}
					else if (CardRate == 100 && Minref.Value <= Dt_from && Maxref.Value >= Dt_to && Lastgapstart == null && Lastgapend == null)
					{
						_referenceMissLevel = 0;
					}
					else
					{
						_referenceMissLevel = 1;
					}
				}
				return _referenceMissLevel;
			}
		}


		/// <summary>
		/// Checks in this order: no references at all (the whole period is a gap), a recorded gap,
		/// a first reference after the period start (gap up to Minref), a last reference before the
		/// period end (gap from Maxref). Otherwise the full-coverage text is used. The result is
		/// cached once it is set.
		/// </summary>
		public string ReferenceGapInfo
		{
			get
			{
				if ( _referenceGapInfo == null)
				{
					if (Maxref == null)
					{
						_referenceGapInfo = GapInfoText(Dt_from, Dt_to);
					}
					else if (Lastgapstart != null || Lastgapend != null)
					{
						_referenceGapInfo = GapInfoText(Lastgapstart, Lastgapend);

					}
					else if (Minref != null && Minref > Dt_from)
					{
						_referenceGapInfo = GapInfoText(null, Minref);
					}
					else if (Maxref < Dt_to)
					{
						_referenceGapInfo = GapInfoText(Maxref, null);
					}
					else
					{
						_referenceGapInfo = DradeVik.Resources.TextResources.GetText(5628, "Kartendaten vollständig vorhanden");
					}
				}
				return _referenceGapInfo;
			}
		}

		/// <summary>
		/// A gap reaching both period ends gets the no-data text. Two bounds give a from–to text,
		/// and one bound gives an until or from text. Validity start, validity end, entry date and
		/// exit date are appended, each with a leading space, only when they fall inside the period
		/// on the matching side of the gap. If both bounds are null, the result is an empty string.
		/// </summary>
		private string GapInfoText(System.DateTime? gapFrom, System.DateTime? gapTo)
		{
			string s = "";
			if ( gapTo != null && gapTo >= Dt_to && gapFrom != null && gapFrom <= Dt_from )
			{
				
				s = DradeVik.Resources.TextResources.GetText(5629, "Keine Kartendaten");
			}
			else if (gapTo != null && gapFrom != null )
			{
				s = DradeVik.Resources.TextResources.GetText(5630, "Keine Kartendaten vom {0} bis zum {1}", ShortLocalDate((System.DateTime) gapFrom), ShortLocalDate((System.DateTime) gapTo));
			}
			else if ( gapTo != null )
			{
				
				s = DradeVik.Resources.TextResources.GetText(5631, "Keine Kartendaten bis zum {0}", ShortLocalDate((DateTime)gapTo));
			}
			else if ( gapFrom != null )
			{
				s = DradeVik.Resources.TextResources.GetText(5632, "Keine Kartendaten ab dem {0}", ShortLocalDate((System.DateTime) gapFrom));
			}
			// jetzt noch ggf Gültigkeit und Eintritt/Austritt anhängen
			if (gapTo != null && Validfrom >= Dt_from)
			{
				s = s + " " + DradeVik.Resources.TextResources.GetText(5750, "Karte gültig ab {0}", ShortLocalDate(Validfrom));
			}
			if ( gapFrom != null && Validuntil <= Dt_to )
			{
				s = s + " " + DradeVik.Resources.TextResources.GetText(5751, "Karte abgelaufen am {0}", ShortLocalDate(Validuntil));
			}
			if ( gapTo != null && gapTo.Value >= Date_start && Date_start >= Dt_from )
			{
				s = s + " " + DradeVik.Resources.TextResources.GetText(5633, "Eintritt am {0}", ShortLocalDate(Date_start));
			}
			if ( gapFrom != null && gapFrom.Value <= Date_end && Date_end <= Dt_to )
			{
				s = s + " " + DradeVik.Resources.TextResources.GetText(5634, "Austritt am {0}", ShortLocalDate(Date_end));
			}
			return s;
		}

		public string ReferenceList
		{
			get
			{
				if (_referenceList == null)
				{
					_referenceList = LoadReferenceList();
				}
				return _referenceList;
			}
		}


		/// <summary>
		/// When there are no references, it returns a fixed text without touching the database.
		/// Otherwise it lists the driver's references with parse_state 2 that overlap the period,
		/// one line each: collection date, validation date, card number and activity span. The
		/// lines are sorted by collection time.
		/// </summary>
		private string LoadReferenceList()
		{
			if (Maxref == null)
			{
				return DradeVik.Resources.TextResources.GetText(5635, "Keine Fahrerkartendownloads.");
			}
			
			string sqlcmd = $@"
                select 
	                ai.ix_identification as cardid, 
	                r.ix_reference,r.firstdtime,r.lastdtime, r.collection_dtime, r.validation_dtime, r.parse_state
                from t_actuators_ids ai
                inner join t_references r on r.source_id = ai.ix_identification and parse_state = 2 and r.firstdtime <  {ToSQLDateString(Dt_to)} and r.collection_dtime >=  {ToSQLDateString(Dt_from)}
                where ai.actuator = {Ix_driver}
                order by r.collection_dtime, r.firstdtime, r.lastdtime, r.validation_dtime
            ";
			
			StringBuilder refs = new StringBuilder(DradeVik.Resources.TextResources.GetText(5636, "Fahrerkartendownloads:\n"));

			refs.Append(DradeVik.Resources.TextResources.GetText(5637, "Downloaddatum, Speicherdatum, Kartennummer (Aktivitäten von - bis)\n"));

			// The command uses the table's open connection. Both the command and the
			// reader are scoped.
			using (SqlCommand cmd = _sourceTbl.Connection.CreateCommand())
			{
			cmd.CommandText = sqlcmd;


			using (SqlDataReader rdr = cmd.ExecuteReader()) 
			{
				while (rdr.Read())
				{
					// A NULL card id reads as null through "as string" and is shown as "-?-".
					string cardid = rdr["cardid"] as string;
					if (cardid != null)
					{
						cardid = Entities.ActuatorsIdentifications.IdentificationToFormattedString(cardid, true);
					}
					else 
					{
						cardid = "-?-";
					}
					refs.AppendFormat("{0}, {1}, {2} ({3} - {4})\n",
						ShortLocalDate(rdr["collection_dtime"] as DateTime?),
						ShortLocalDate(rdr["validation_dtime"] as DateTime?),
						cardid,
						ShortLocalDate(rdr["firstdtime"] as DateTime?), ShortLocalDate(rdr["lastdtime"] as DateTime?)
					);
				}
			}
			}
			return refs.ToString();
		}
		/// <summary>
		/// A missing date is shown as " x ". Other dates are converted with the table's UTC flag
		/// and time zone, then shown as a short date in the current culture.
		/// </summary>
		private string ShortLocalDate(DateTime? dt)
		{
			if (!dt.HasValue)
			{
				return " x ";
			}
			var d = Utils.TimeUtils.ToDisplaytime((DateTime) dt, _sourceTbl.ShowUtc, _sourceTbl.TimeZoneInfo);
			return dt.HasValue ? d.ToShortDateString() : " x ";
		}
		/// <summary>
		/// These four read "as DateTime?", so a DBNull column gives null instead of throwing.
		/// </summary>
		public DateTime? Minref
		{
			get
			{
				return Row["minref"] as System.DateTime?;
			}
		}
		public DateTime? Lastgapstart
		{
			get
			{
				return Row["lastgapstart"] as DateTime?;
			}
		}
		public DateTime? Lastgapend
		{
			get
			{
				return Row["lastgapend"] as DateTime?;
			}
		}
		public DateTime? Maxref
		{
			get
			{
				return Row["maxref"] as DateTime?;
			}
		}

		public override string ToString()
		{
			return string.Format("{0} {1} ({2} {3}-{4} Fahrten: {5} auf Karte:{6})", Surname,Fname, VuIdentificationText, First_drive, Last_drive, Drives, Matches);
		}

		#region private Felder

		/// <summary>
		/// -1 and null mean "not yet computed" for the three cached properties.
		/// </summary>
		private int _referenceMissLevel = -1;
		private string _referenceGapInfo = null;
		private string _referenceList = null;
		#endregion



	}
}
