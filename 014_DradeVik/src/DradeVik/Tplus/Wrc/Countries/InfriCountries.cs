/*
 * Works out fine ranges for driving and rest infringements under one country's rules. The country
 * is chosen by the integer setting "Country_idx", which is read again on every dispatch.
 * SetInfriAmount sends an Infringement to that country's IA_ method; it switches on infri.Number,
 * derives an excess or shortfall from Over (in hours) and Overtime, and writes infri.Amount as a
 * min/max pair with a kind. SetWrAmount and the wr_ functions grade a bare time span the same way,
 * without an Infringement. In Spain, Belgium, Italy DDL and Germany, numbers 5, 6 and 9 first pass
 * through AdaptDailyRestInfri, and Belgium looks its amounts up in fixed static tables.
 */
using System;
using DradeVik.Resources;
using DradeVik.Tplus.Roules;
using DradeVik.Tplus.Wrc.Core;

namespace DradeVik.Tplus.Wrc.Countries
{
	/// <summary>
	/// All members are static, and the Belgian tables are never written here, so calls may come in
	/// any order once infri.Over is set.
	/// </summary>
	public class InfriCountries
	{
		#region versio zu 22.03.2007, beziehungsweise entsprechend umfangreichere Version 
		/// <summary>
		/// Wenn weniger als 11 Std Ruhe, gela¯ht ab 12 Stunden
		/// </summary>
		public static InfriCountries.adaptedDailyRest AdaptDailyRestInfri(Infringement infri)
		{
			// Returns how far Overtime falls short of the required hours, together with the
			// required hours that shortfall was measured against.
			InfriCountries.adaptedDailyRest res = new adaptedDailyRest();

			//Korrekture zu WR 01-06-2007 ab 12 Std Ruhezeit gilt rechng angepasst Stunden
			if ((infri.Over == 11)
				&& (bool)Settings.GetParam("OptDailyRest", false))
			{
				// Only a requirement of exactly 11 with the OptDailyRest setting on reaches here.
				// Overtime counts for at most 9 hours and Overtime2 for at most 3, so the 12-hour
				// alternative can never drop below zero.
				TimeSpan t1 = infri.Overtime > TimeSpan.FromHours(9) ? TimeSpan.FromHours(9) : infri.Overtime;
				TimeSpan t2 = infri.Overtime2 > TimeSpan.FromHours(3) ? TimeSpan.FromHours(3) : infri.Overtime2;

				// Keeps the smaller shortfall. Example: Overtime 8 h and Overtime2 3 h give 11 − 8
				// = 3 h against 12 − 8 − 3 = 1 h, so the result is 1 h measured against 12. With
				// Overtime2 0 it is 3 h against 4 h, so 3 h against 11 stays. A tie goes to the
				// 12-hour branch.
				if (TimeSpan.Compare(TimeSpan.FromHours(11) - infri.Overtime, TimeSpan.FromHours(12) - t1 - t2) < 0)
				{
					res.adaptedInfriOverTime = TimeSpan.FromHours(11) - infri.Overtime;
					res.adaptedInfriOver = infri.Over;
				}
				else
				{
					res.adaptedInfriOverTime = TimeSpan.FromHours(12) - t1 - t2;
					res.adaptedInfriOver = 12;
				}
			}
			else
			{
				// Without the option, or for any other requirement, the shortfall is just Over
				// hours minus Overtime, and it turns negative when Overtime exceeds Over.
				res.adaptedInfriOverTime = TimeSpan.FromHours(infri.Over) - (TimeSpan)infri.Overtime;
				res.adaptedInfriOver = infri.Over;
			}

			return res;
		}

		#region belgiums penalt calculation

		/// <summary>
		/// Belgian amounts for GetBelgiumQuantityDailyDrive. The row comes from the excess through
		/// belgQuantitiesDailyDriveY and the column from the rest time through
		/// belgQuantitiesDailyDriveX. Amounts grow down the rows and fall from left to right.
		/// </summary>
		private static int[,] belgQuantitiesDailyDrive = new int[,]
		{
			{120,100,80,60},
			{180,155,130,105},
			{300,260,220,180},
			{450,380,310,240},
			{880,750,620,500},
			{1320,1130,940,750},
			{1600,1360,1120,910}
		};

		/// <summary>
		/// Maps whole hours of rest, 0 through 8, to a column: 0 to 2 hours give column 0, then 3–4
		/// give 1, 5–6 give 2 and 7–8 give 3.
		/// </summary>
		private static int[] belgQuantitiesDailyDriveX = new int[]
		{
			0,
			0,
			0,
			1,
			1,
			2,
			2,
			3,
			3
		};

		/// <summary>
		/// Maps the excess index 0 through 12 to a row: 0, 1 and 2 map to themselves, then 3–4 give
		/// row 3, 5–7 row 4, 8–11 row 5 and 12 row 6.
		/// </summary>
		private static int[] belgQuantitiesDailyDriveY = new int[]
		{
			0,
			1,
			2,
			3,
			3,
			4,
			4,
			4,
			5,
			5,
			5,
			5,
			6
		};

		/// <summary>
		/// Amounts for GetBelgiumQuantityContDrive: eight rows of excess bands by three columns of
		/// rest bands, each row falling from left to right.
		/// </summary>
		private static int[,] belgQuantitiesContDrive = new int[,]
		{
			{40,30,20},
			{80,60,40},
			{120,90,60},
			{240,180,120},
			{400,300,200},
			{600,450,300},
			{1200,880,600},
			{2000,1460,1000}
		};

		private static int GetIxBelgiumContDriveY(TimeSpan exceed)
		{
			// Each upper bound is inclusive: exactly 15 minutes is row 0, a second more is row 1,
			// and anything over 8 hours is row 7.
			if (exceed <= TimeSpan.FromMinutes(15))
				return 0;

			if (exceed <= TimeSpan.FromMinutes(30))
				return 1;

			if (exceed <= TimeSpan.FromHours(1))
				return 2;

			if (exceed <= TimeSpan.FromHours(2))
				return 3;

			if (exceed <= TimeSpan.FromHours(3))
				return 4;

			if (exceed <= TimeSpan.FromHours(5))
				return 5;

			if (exceed <= TimeSpan.FromHours(8))
				return 6;

			return 7;
		}

		private static int GetIxBelgiumContDriveX(TimeSpan maxRest)
		{
			// These bounds are exclusive, unlike the excess bands: exactly 15 minutes of rest
			// already moves to column 1, and 30 minutes or more to column 2.
			if (maxRest < TimeSpan.FromMinutes(15))
				return 0;

			if (maxRest < TimeSpan.FromMinutes(30))
				return 1;

			return 2;
		}

		private static int GetBelgiumQuantityDailyDrive(TimeSpan maxRest, TimeSpan exceed)
		{
			int YBelgium = 0;

			int XBelgium = 0;

			// More than 8 whole hours clamps to the last index. Otherwise the Hours component is
			// used, which equals the whole hours for spans under a day. Example: 4 h 30 gives
			// index 4, which maps to column 1.
			XBelgium = (int)maxRest.TotalHours > belgQuantitiesDailyDriveX.Length - 1 ? belgQuantitiesDailyDriveX.Length - 1 : maxRest.Hours;

			// The row index counts started hours minus one: 2 h 00 gives 1, 2 h 30 gives 2, and
			// anything under an hour gives 0. More than 12 whole hours clamps to 12. Only the
			// Minutes component is tested, so leftover seconds alone do not start a new hour.
			if ((int)exceed.TotalHours > belgQuantitiesDailyDriveY.Length - 1)
			{
				YBelgium = belgQuantitiesDailyDriveY.Length - 1;
			}
			else
			{
				if (exceed.Minutes == 0)
				{
					if ((int)exceed.TotalHours > 0)
					{
						YBelgium = (int)exceed.TotalHours - 1;
					}
					else
					{
						YBelgium = 0;
					}
				}
				else
				{
					YBelgium = (int)exceed.TotalHours;
				}
			}

			// Example: rest 4 h 30 and excess 2 h 30 give X 4 → column 1 and Y 2 → row 2, so the
			// amount is 260.
			return belgQuantitiesDailyDrive[belgQuantitiesDailyDriveY[YBelgium], belgQuantitiesDailyDriveX[XBelgium]];
		}

		private static int GetBelgiumQuantityContDrive(TimeSpan maxRest, TimeSpan exceed)
		{
			// Example: an excess of 45 minutes is row 2 and a rest of 20 minutes is column 1,
			// giving 90.
			int YBelgium = GetIxBelgiumContDriveY(exceed);

			int XBelgium = GetIxBelgiumContDriveX(maxRest);

			return belgQuantitiesContDrive[YBelgium, XBelgium];
		}

		#endregion belgiums penalt calculation

		#region WRAmount conversions
		/// <summary>
		/// Grade attached to an amount. light, serious and verySerious come from the Spanish and
		/// Italian percentage grades, contravention4 and contravention5 only from the two France
		/// methods, and noKind from ungraded and zero amounts.
		/// </summary>
		public enum infriKind
		{
			light, serious, verySerious, contravention4, contravention5, noKind
		}

		/// <summary>
		/// Holds a fine range. kind can be set only through the constructor, while min and max can
		/// also be changed afterwards, which case 16 of every country uses to add amounts up.
		/// </summary>
		public struct InfriAmount
		{
			private int _min;
			private int _max;
			private infriKind _kind;

			public int min
			{
				get { return _min; }
				set { _min = value; }
			}

			public int max
			{
				get { return _max; }
				set { _max = value; }
			}
			/// <summary>
			/// True for a zero range whatever the kind, as returned by every zero-amount case and
			/// by an undefined country.
			/// </summary>
			public bool undefined
			{
				get { return (_min == 0 && _max == 0); }
			}

			public infriKind kind
			{
				get { return _kind; }
			}

			public InfriAmount(int minn, int maxx, infriKind kind)
			{
				_min = minn;
				_max = maxx;
				_kind = kind;
			}
		}

		/// <summary>
		/// The stored "Country_idx" integer is cast to this enum. Undefined is 0 and the rest
		/// follow as 1 to 7 in declaration order, so reordering members changes which country a
		/// stored index selects.
		/// </summary>
		public enum Country
		{
			Undefined = 0,
			Spain,
			Italy_DDL_26_07_2007,
			FranceForeign,
			FranceNational,
			Germany,
			Belgium,
			Italy
		}

		public static string GetCountryText()
		{
			// Any stored value that is not a named member, 0 included, falls to the default text.
			switch ((Country)Enum.ToObject(typeof(Country), Settings.GetParam("Country_idx", 0)))
			{
				case Country.FranceForeign:
					return TextResources.GetText(2233, "Fremdfahrer Frankreich");
				case Country.FranceNational:
					return TextResources.GetText(2234, "Frankreich");
				case Country.Germany:
					return TextResources.GetText(2235, "Deutschland");
				case Country.Spain:
					return TextResources.GetText(2236, "Spanien");
				case Country.Italy_DDL_26_07_2007:
					return TextResources.GetText(2564, "Italien DDL 27.06.2007");
				case Country.Italy:
					return TextResources.GetText(2237, "Italien");
				case Country.Belgium:
					return TextResources.GetText(2505, "Belgien");
				default:
					return TextResources.GetText(2238, "Nicht definiert");

			}
		}

		/// <summary>
		/// Bestimmt Infringement'¥s achtung Infri.Over muss bereits bestimmt sein
		/// </summary>
		/// <param name="infri">Infri</param>
		/// <remarks>u.bertrieben kompliziert weil automatisches ¸bertragen der WR-Informationen hier nichts zu suchen hat,
		/// besser ¸bertragen zum Beispiel beim Management der Statik Verst”¯e in die Datenbank
		/// TRANSFER TRANSFER TRANSFER
		/// </remarks>
		public static void SetInfriAmount(ref Infringement infri)
		{
			// An Undefined or unknown country leaves Amount as it was. Spain skips a null infri;
			// the other branches read infri.Number at once.
			switch ((Country)Enum.ToObject(typeof(Country), Settings.GetParam("Country_idx", 0)))
			{
				case Country.Spain:
					if (infri != null)
						IA_Spain(ref infri);
					break;
				case Country.Italy_DDL_26_07_2007:
					IA_Italy_DDL(ref infri);
					break;
				case Country.Italy:
					IA_Italy(ref infri);
					break;
				case Country.FranceForeign:
					IA_FranceForeign(ref infri);
					break;
				case Country.FranceNational:
					IA_FranceNational(ref infri);
					break;
				case Country.Germany:
					IA_Germany(ref infri);
					break;
				case Country.Belgium:
					IA_Belgium(ref infri);
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// Berechnet die Men¸nge in diesem Land f¸r eine gerechete Unterschreitung 
		/// (Berechnung der Differenz =d √ºber Entfernung 'over')
		/// </summary>
		/// <param name="over">Entfernung in diesem Land</param>
		/// <param name="d">Differenz (Unterschreitung)</param>
		/// <returns></returns>
		public static InfriAmount SetWrAmount(TimeSpan d, float over)
		{
			//Ermittelter Amount ist nicht als INFRI zu verstehen, nur als Berechnung

			switch ((Country)Enum.ToObject(typeof(Country), Settings.GetParam("Country_idx", 0)))
			{
				//Annahme '“ber die Stunde liegt der gerechte Schlafpausenbetrag vor

				case Country.Spain:
					return wr_Spain(d, over);

				case Country.Italy_DDL_26_07_2007:
					return wr_Italy_DDL(d, over);

				case Country.Italy:
					return wr_Italy(d, over);

				case Country.FranceForeign:
					return wr_FranceForeign(d, over);

				case Country.FranceNational:
					return wr_FranceNational(d, over);

				case Country.Germany:
					return wr_Germany(d, over);

				case Country.Belgium:
					return wr_Belgium(d, over);

				// Undefined or unknown countries get the zero range, which reports undefined as
				// true.
				case Country.Undefined:
				default:
					return new InfriAmount(0, 0, infriKind.noKind);
			}
		}
		#endregion WRAmount conversions


		#region strafen im eigentlichen Sinne

		/// <summary>
		/// Berechnet die Strafen f¸r Span f¸r ¸bergebenen Wert
		/// </summary>
		/// <param name="infri"></param>
		private static void IA_Spain(ref Infringement infri)
		{
			// Every graded case uses the same bands on a percentage of the required hours: under
			// 20 % is light 301–400, under 50 % is serious 1501–2000, and anything else is
			// verySerious 3301–4601. The cases differ only in which span they measure.
			adaptedDailyRest adapted;
			switch (infri.Number)
			{
				case 5:
				case 6:
				case 9:
					// Measures the adapted shortfall against the adapted requirement, which may be
					// 12 instead of 11. Example: 1 h against 12 is 8.3 %, so light.
					adapted = AdaptDailyRestInfri(infri);
					double exceedPercent2;
					try
					{
						//adaptierte WR √ºbernehmen
						exceedPercent2 = 100 * adapted.adaptedInfriOverTime.TotalHours / adapted.adaptedInfriOver;
					}
					catch (Exception)
					{
						exceedPercent2 = 0;
					}
					if (exceedPercent2 < 20)
						infri.Amount = new InfriAmount(301, 400, infriKind.light);
					else
						if (exceedPercent2 < 50)
						infri.Amount = new InfriAmount(1501, 2000, infriKind.serious);
					else
						infri.Amount = new InfriAmount(3301, 4601, infriKind.verySerious);
					break;
				case 2:
				case 3:
					// Excess of Overtime over Over. Example: Over 9 and Overtime 12 h give 3 h,
					// which is 33.3 %, so serious.
					TimeSpan missedTime2 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					//fast schadlos
					double exceedPercent = 0;
					try
					{
						exceedPercent = 100 * missedTime2.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						exceedPercent = 0;
					}
					if (exceedPercent < 20)
						infri.Amount = new InfriCountries.InfriAmount(301, 400, infriKind.light);
					else
						if (exceedPercent < 50)
						infri.Amount = new InfriCountries.InfriAmount(1501, 2000, infriKind.serious);
					else
						infri.Amount = new InfriCountries.InfriAmount(3301, 4601, infriKind.verySerious);
					break;
				case 4:
				case 7:
					// Same excess measure as numbers 2 and 3. Example: Over 4.5 and Overtime 7 h
					// give 2.5 h, which is 55.6 %, so verySerious.
					TimeSpan exceed = infri.Overtime - TimeSpan.FromHours(infri.Over);
					//fast schadlos
					double exceedPercent1;
					try
					{
						exceedPercent1 = 100 * exceed.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						exceedPercent1 = 0;
					}
					if (exceedPercent1 < 20)
						infri.Amount = new InfriAmount(301, 400, infriKind.light);
					else
						if (exceedPercent1 < 50)
						infri.Amount = new InfriAmount(1501, 2000, infriKind.serious);
					else
						infri.Amount = new InfriAmount(3301, 4601, infriKind.verySerious);
					break;
				case 10:
				case 11:
				case 12:
				case 13:
					// Excess again. An Overtime below Over gives a negative percentage, which
					// lands in the light band.
					TimeSpan d2 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					double exceed_;
					try
					{
						exceed_ = 100 * d2.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						System.Windows.Forms.MessageBox.Show("infri over is zero");
						exceed_ = 0;
					}

					if (exceed_ < 20)
						infri.Amount = new InfriAmount(301, 400, infriKind.light);
					else
						if (exceed_ < 50)
						infri.Amount = new InfriAmount(1501, 2000, infriKind.serious);
					else
						infri.Amount = new InfriAmount(3301, 4601, infriKind.verySerious);
					break;
				case 14:

					double exceedPercent4;
					try
					{
						// Here Overtime is used whole, not minus Over, so it is graded as the
						// excess itself. Example: Overtime 10 h on Over 45 is 22.2 %, so serious.
						exceedPercent4 = 100 * infri.Overtime.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						exceedPercent4 = 0;
					}
					if (exceedPercent4 < 20)
						infri.Amount = new InfriAmount(301, 400, infriKind.light);
					else
						if (exceedPercent4 < 50)
						infri.Amount = new InfriAmount(1501, 2000, infriKind.serious);
					else
						infri.Amount = new InfriAmount(3301, 4601, infriKind.verySerious);
					break;
				case 15:
					TimeSpan missedTime;

					double dev;

					// The sign is reversed here: the shortfall is Over minus Overtime. Example:
					// Over 11 and Overtime 8 h give 3 h, which is 27.3 %, so serious.
					missedTime = TimeSpan.FromHours(infri.Over) - infri.Overtime;
					try
					{
						dev = 100 * missedTime.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						dev = 0;
					}

					if (dev < 20)
						infri.Amount = new InfriAmount(301, 400, infriKind.light);
					else
						if (dev < 50)
						infri.Amount = new InfriAmount(1501, 2000, infriKind.serious);
					else
						infri.Amount = new InfriAmount(3301, 4601, infriKind.verySerious);

					break;

				case 16:
					// Starts from zero and adds the range of every compSolution entry whose
					// compensatedWith is null. The kind stays noKind, and an empty list leaves
					// 0–0. Adding through infri.Amount.min changes the stored struct in place; a
					// local copy would not carry the sum back.
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					foreach (dTrafficActivity treat in infri.compSolution)
					{
						if (treat.compensatedWith == null)
						{
							infri.Amount.min += treat.minMaxAmount.min;
							infri.Amount.max += treat.minMaxAmount.max;
						}
					}
					break;
				// Numbers not listed, such as 1 or 8, leave Amount as it was; the same holds in
				// every country method.
				default:
					break;
			}
		}

		private static void IA_Belgium(ref Infringement infri)
		{
			// Every Belgian amount is a single figure, with min equal to max and kind noKind.
			switch (infri.Number)
			{
				case 5:
				case 6:
				case 9:
                    adaptedDailyRest adapted = AdaptDailyRestInfri(infri);
					// 50 for each completed half hour of adapted shortfall, plus 50. Example: 1 h
					// 15 is 2 half hours, so 150; no shortfall at all still gives 50.
					int am = 50 * ((int)(adapted.adaptedInfriOverTime.TotalHours * 2) + 1);
					infri.Amount = new InfriAmount(am, am, infriKind.noKind);
					break;
                case 2:
                case 3:
                    // Excess over Over, looked up in the daily table with BigPausTime as the rest
                    // time.
                    TimeSpan missedTime2 = infri.Overtime - TimeSpan.FromHours(infri.Over);
                    //fast schadlos
                    int amount = GetBelgiumQuantityDailyDrive(infri.BigPausTime, missedTime2);
                    infri.Amount = new InfriAmount(amount, amount, infriKind.noKind);
                    break;
                case 4:
                case 7:
					// Excess over Over, looked up in the second table with Overtime2 as the rest
					// time.
					TimeSpan exceed = infri.Overtime - TimeSpan.FromHours(infri.Over);
					//fast schadlos                    
                    int amount2 = GetBelgiumQuantityContDrive(infri.Overtime2, exceed);
					infri.Amount = new InfriAmount(amount2, amount2, infriKind.noKind);
					break;
				case 10:
					TimeSpan d = infri.Overtime - TimeSpan.FromHours(infri.Over);
					// 100 per started hour, where a whole hour counts as started: 2 h 30 and 2 h
					// 00 both give 300.
					int fee = (int)d.TotalHours + 1;
					fee *= 100;

					infri.Amount = new InfriAmount(fee, fee, infriKind.noKind);
					break;
				case 11:
					// Numbers 11 to 13 carry a zero amount.
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 12:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 13:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 14:
					// Overtime itself is the span, priced by wr_Belgium at 100 per started hour.
					infri.Amount = wr_Belgium(infri.Overtime, infri.Over);
					break;
				case 15:
					TimeSpan missedTime;
					// Shortfall of Over minus Overtime, priced like numbers 5, 6 and 9. Example:
					// Over 9 and Overtime 8 h give 1 h, so 150.
					missedTime = TimeSpan.FromHours(infri.Over) - infri.Overtime;
					int price = 50 * ((int)(missedTime.TotalHours * 2) + 1);
					infri.Amount = new InfriAmount(price, price, infriKind.noKind);
					break;
				case 16:
					// Same summing of uncompensated compSolution entries as in IA_Spain.
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					foreach (dTrafficActivity treat in infri.compSolution)
					{
						if (treat.compensatedWith == null)
						{
							infri.Amount.min += treat.minMaxAmount.min;
							infri.Amount.max += treat.minMaxAmount.max;
						}
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Berechnet die Strafen f¸r Italien (DDL) f¸r den ¸bergebenen Wert
		/// </summary>
		/// <param name="infri"></param>  
		private static void IA_Italy_DDL(ref Infringement infri)
		{
			// Three fixed ranges are reused throughout: 143–570, 296–1188 and 370–1485. The lowest
			// band excludes its bound (under 1 h or under 10 %), while the middle band includes
			// its bound (up to 2 h or up to 20 %).
			switch (infri.Number)
			{
				case 5:
				case 6:
				case 9:
					//KORREKTUR 06/2007
					adaptedDailyRest adapted;
					adapted = AdaptDailyRestInfri(infri);
					// Unlike Spain, this grades the adapted shortfall in hours, not a
					// percentage.
					TimeSpan exceed_ = adapted.adaptedInfriOverTime;
					if (exceed_ < TimeSpan.FromHours(1))
					{
						infri.Amount = new InfriAmount(143, 570, infriKind.noKind);
					}
					else
						if (exceed_ <= TimeSpan.FromHours(2))
						infri.Amount = new InfriAmount(296, 1188, infriKind.noKind);
					else
						infri.Amount = new InfriAmount(370, 1485, infriKind.noKind);
					break;
				case 2:
				case 3:
					// Exactly 1 h of excess already moves to 296–1188, and exactly 2 h still stays
					// there.
					TimeSpan exceed = infri.Overtime - TimeSpan.FromHours(infri.Over);

					if (exceed < TimeSpan.FromHours(1))
					{
						infri.Amount = new InfriAmount(143, 570, infriKind.noKind);
					}
					else
						if (exceed <= TimeSpan.FromHours(2))
						infri.Amount = new InfriAmount(296, 1188, infriKind.noKind);
					else
						infri.Amount = new InfriAmount(370, 1485, infriKind.noKind);
					break;
				case 4:
				case 7:
					// Percentage bands, and these are the only Italy DDL ranges that carry a
					// grade. Example: Over 4.5 and Overtime 5 h give 0.5 h, which is 11.1 %, so
					// serious.
					TimeSpan d = infri.Overtime - TimeSpan.FromHours(infri.Over);
					double exceedPercent;
					try
					{
						exceedPercent = 100 * d.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						exceedPercent = 0;
					}
					if (exceedPercent < 10)
					{
						infri.Amount = new InfriAmount(143, 570, infriKind.light);
					}
					else
						if (exceedPercent <= 20)
						infri.Amount = new InfriAmount(296, 1188, infriKind.serious);
					else
						infri.Amount = new InfriAmount(370, 1485, infriKind.verySerious);
					break;
				case 10:
					// Same hour bands as numbers 2 and 3, applied to the excess.
					TimeSpan d2 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					if (d2 < TimeSpan.FromHours(1))
					{
						infri.Amount = new InfriAmount(143, 570, infriKind.noKind);
					}
					else
						if (d2 <= TimeSpan.FromHours(2))
						infri.Amount = new InfriAmount(296, 1188, infriKind.noKind);
					else
						infri.Amount = new InfriAmount(370, 1485, infriKind.noKind);
					break;
				case 11:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 12:
					// Both outcomes are tagged light; only the range differs, 130–780 up to and
					// including 10 % and 260–1560 above it.
					TimeSpan d1 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					double ex;
					try
					{
						ex = 100 * d1.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						ex = 0;
					}
					if (ex <= 10)
					{
						infri.Amount = new InfriAmount(130, 780, infriKind.light);
					}
					else
						infri.Amount = new InfriAmount(260, 1560, infriKind.light);
					break;
				case 13:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 14:
					// wr_Italy_DDL grades Overtime itself in the hour bands, not Overtime minus
					// Over.
					infri.Amount = wr_Italy_DDL(infri.Overtime, infri.Over);
					break;
				case 15:
					// Shortfall of Over minus Overtime in the same hour bands. Example: Over 11
					// and Overtime 9 h 30 give 1 h 30, so 296–1188.
					TimeSpan exceed12 = TimeSpan.FromHours(infri.Over) - infri.Overtime;
					if (exceed12 < TimeSpan.FromHours(1))
					{
						infri.Amount = new InfriAmount(143, 570, infriKind.noKind);
					}
					else
						if (exceed12 <= TimeSpan.FromHours(2))
						infri.Amount = new InfriAmount(296, 1188, infriKind.noKind);
					else
						infri.Amount = new InfriAmount(370, 1485, infriKind.noKind);
					break;
				case 16:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					foreach (dTrafficActivity treat in infri.compSolution)
					{
						if (treat.compensatedWith == null)
						{
							infri.Amount.min += treat.minMaxAmount.min;
							infri.Amount.max += treat.minMaxAmount.max;
						}
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Berechnet die Strafen f¸r Italien f¸r den ¸bergebenen Wert
		/// </summary>
		/// <param name="infri"></param>
		private static void IA_Italy(ref Infringement infri)
		{
			switch (infri.Number)
			{
				case 5:
				case 6:
				case 9:
				case 2:
				case 3:
				case 4:
				case 7:
				case 10:
				case 11:
				case 15:
					// These numbers get the flat 143–570 range with no time measured at all.
					infri.Amount = new InfriAmount(143, 570, infriKind.noKind);
					break;
				case 12:
					TimeSpan d2 = infri.Overtime - TimeSpan.FromHours(infri.Over);

					double ex2;
					try
					{
						// Example: Over 10 and Overtime 11 h give exactly 10 %, which stays in
						// 130–780.
						ex2 = 100 * d2.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						ex2 = 0;
					}
					if (ex2 <= 10)
					{
						infri.Amount = new InfriAmount(130, 780, infriKind.light);
					}
					else
						infri.Amount = new InfriAmount(260, 1560, infriKind.light);
					break;
				case 13:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 14:
					// wr_Italy returns the same flat range whatever the span.
					infri.Amount = wr_Italy(infri.Overtime, infri.Over);
					break;
				case 16:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					foreach (dTrafficActivity treat in infri.compSolution)
					{
						if (treat.compensatedWith == null)
						{
							infri.Amount.min += treat.minMaxAmount.min;
							infri.Amount.max += treat.minMaxAmount.max;
						}
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Berechnet die Strafen f¸r Deutschland f¸r den ¸bergebenen Wert
		/// </summary>
		/// <param name="infri"></param>
		private static void IA_Germany(ref Infringement infri)
		{
			switch (infri.Number)
			{
                case 5:
                case 6:
                case 9:
                    //KORREKTUR 06/2007
                    adaptedDailyRest adapted = AdaptDailyRestInfri(infri);
					int am;
					// Up to and including half an hour costs 15. Beyond that it is 30 per started
					// hour, with whole hours counting as started. Example: 1 h 20 gives 60, and
					// exactly 1 h also gives 60.
					if (adapted.adaptedInfriOverTime.TotalHours <= 0.5)
						am = 15;
					else
						am = 30 * ((int)adapted.adaptedInfriOverTime.TotalHours + 1);
					infri.Amount = new InfriAmount(am, am, infriKind.noKind);
					break;
				case 2:
                case 3:
                    TimeSpan exceedTimeDAILY = infri.Overtime - TimeSpan.FromHours(infri.Over);
					// Up to 1 h the fee is 30. Beyond that it is 30 per completed half hour, minus
					// one: 1 h 10 gives 2 − 1, so 30; 1 h 30 gives 3 − 1, so 60; 2 h gives 4 − 1,
					// so 90.
					if (exceedTimeDAILY <= TimeSpan.FromHours(1))
					{
						infri.Amount = new InfriAmount(30, 30, infriKind.noKind);
					}
					else
					{
						int amount = 30 * ((int)(exceedTimeDAILY.TotalHours * 2) - 1);
						infri.Amount = new InfriAmount(amount, amount, infriKind.noKind);
					}
					break;
				case 4:
				case 7:
					TimeSpan exceedTime = infri.Overtime - TimeSpan.FromHours(infri.Over);
					// 30 per completed quarter hour, plus 30. Example: 40 minutes is 2 quarters,
					// so 90, and 15 minutes gives 60.
					int am4 = 30 * ((int)(exceedTime.TotalHours * 4) + 1);
					infri.Amount = new InfriAmount(am4, am4, infriKind.noKind);
					break;
				case 10:
					TimeSpan exceedTimeWK = infri.Overtime - TimeSpan.FromHours(infri.Over);
					// Up to 2 h the fee is 30, then 30 per started hour with whole hours counting
					// as started. So 2 h 01 jumps to 90, and 3 h 30 gives 120.
					if (exceedTimeWK <= TimeSpan.FromHours(2))
					{
						infri.Amount = new InfriAmount(30, 30, infriKind.noKind);
					}
					else
					{
						int amount = 30 * ((int)exceedTimeWK.TotalHours + 1);
						infri.Amount = new InfriAmount(amount, amount, infriKind.noKind);
					}
					break;
				case 11:
					// Same rule as number 10.
					TimeSpan exceedTimeFor = infri.Overtime - TimeSpan.FromHours(infri.Over);
					if (exceedTimeFor <= TimeSpan.FromHours(2))
					{
						infri.Amount = new InfriAmount(30, 30, infriKind.noKind);
					}
					else
					{
						int amount = 30 * ((int)exceedTimeFor.TotalHours + 1);
						infri.Amount = new InfriAmount(amount, amount, infriKind.noKind);
					}
					break;
				case 12:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 13:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 14:
					// Overtime itself, priced by wr_Germany at 30 per started hour.
					infri.Amount = wr_Germany(infri.Overtime, infri.Over);
					break;
				case 15:
					int missedAmount;
					// The missed time is Over minus Overtime here. Up to half an hour costs
					// 15, and beyond that 30 is charged per started hour.
					if ((infri.Over - infri.Overtime.TotalHours) <= 0.5)
						missedAmount = 15;
					else
						missedAmount = 30 * ((int)(infri.Over - infri.Overtime.TotalHours) + 1);
					// Example for the rule above: Over 11 and Overtime 9 h 15 leave 1.75 h, so 30
					// × 2 = 60.
					infri.Amount = new InfriAmount(missedAmount, missedAmount, infriKind.noKind);
					break;
				case 16:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					foreach (dTrafficActivity treat in infri.compSolution)
					{
						if (treat.compensatedWith == null)
						{
							infri.Amount.min += treat.minMaxAmount.min;
							infri.Amount.max += treat.minMaxAmount.max;
						}
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Berechnet die Strafen f¸r Frankreich f¸r den ¸bergebenen Wert
		/// (diese Funktion dient nur der Visualisierung im Dialog f¸r das Ermitteln der Strafe, und enth‰t keine echte Informationen)
		/// </summary>
		/// <param name="infri"></param>
		private static void IA_FranceForeign(ref Infringement infri)
		{
			// Amounts are single figures: 135 tagged contravention4 or 750 tagged contravention5.
			switch (infri.Number)
			{
				case 5:
				case 6:
				case 9:
					// Overtime is compared directly with 6 hours here: 6 h or more gives the lower
					// 135, and anything less gives 750.
					if (infri.Overtime >= TimeSpan.FromHours((double)6))
					{
						infri.Amount = new InfriAmount(135, 135, infriKind.contravention4);
					}
					else
					{
						infri.Amount = new InfriAmount(750, 750, infriKind.contravention5);
					}
					break;
				case 2:
				case 3:
					TimeSpan missedTime;

					double dev;

					// Excess as a percentage of Over, where exactly 20 % still gives 135. Example:
					// Over 10 and Overtime 12 h give 2 h, which is 20 %, so 135.
					missedTime = infri.Overtime - TimeSpan.FromHours(infri.Over);
					try
					{
						dev = 100 * missedTime.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						dev = 0;
					}
					if (dev <= 20)
					{
						infri.Amount = new InfriAmount(135, 135, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 750, infriKind.contravention5);

					break;
				case 4:
				case 7:
					TimeSpan missedTime1;

					double dev1;

					missedTime1 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					try
					{
						dev1 = 100 * missedTime1.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						dev1 = 0;
					}
					if (dev1 <= 20)
					{
						infri.Amount = new InfriAmount(135, 135, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 750, infriKind.contravention5);
					break;
				case 10:
					TimeSpan missedTime11;

					double correspondingPercentage;

					missedTime11 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					try
					{
						correspondingPercentage = 100 * missedTime11.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						System.Windows.Forms.MessageBox.Show("infri over is zero");
						correspondingPercentage = 0;
					}

					if (correspondingPercentage <= 20)
					{
						infri.Amount = new InfriAmount(135, 135, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 750, infriKind.contravention5);

					break;
				case 11:
					TimeSpan missedTime12;

					double correspondingPercentage2;

					missedTime12 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					try
					{
						correspondingPercentage2 = 100 * missedTime12.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						System.Windows.Forms.MessageBox.Show("infri over is zero");
						correspondingPercentage2 = 0;
					}
					if (correspondingPercentage2 <= 20)
					{
						infri.Amount = new InfriAmount(135, 135, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 750, infriKind.contravention5);
					break;
				case 12:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 13:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 14:
					// wr_FranceForeign compares Overtime with 20 hours, not with a percentage.
					infri.Amount = wr_FranceForeign(infri.Overtime, infri.Over);
					break;
				case 15:
					// Same 6-hour test on Overtime as numbers 5, 6 and 9.
					if (infri.Overtime >= TimeSpan.FromHours((double)6))
					{
						infri.Amount = new InfriAmount(135, 135, infriKind.contravention4);
					}
					else
					{
						infri.Amount = new InfriAmount(750, 750, infriKind.contravention5);
					}
					break;
				case 16:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					foreach (dTrafficActivity treat12 in infri.compSolution)
					{
						if (treat12.compensatedWith == null)
						{
							infri.Amount.min += treat12.minMaxAmount.min;
							infri.Amount.max += treat12.minMaxAmount.max;
						}
					}
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Makes the same decisions as IA_FranceForeign, but each outcome is a range: 135–750 for
		/// contravention4 and 750–1500 for contravention5.
		/// </summary>
		private static void IA_FranceNational(ref Infringement infri)
		{
			switch (infri.Number)
			{
				case 5:
				case 6:
				case 9:
					if (infri.Overtime >= TimeSpan.FromHours((double)6))
					{
						infri.Amount = new InfriAmount(135, 750, infriKind.contravention4);
					}
					else
					{
						infri.Amount = new InfriAmount(750, 1500, infriKind.contravention5);
					}
					break;
				case 2:
				case 3:
					TimeSpan missedTime;

					double dev;

					missedTime = infri.Overtime - TimeSpan.FromHours(infri.Over);
					try
					{
						dev = 100 * missedTime.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						dev = 0;
					}
					if (dev <= 20)
					{
						infri.Amount = new InfriAmount(135, 750, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 1500, infriKind.contravention5);

					break;
				case 4:
				case 7:
					TimeSpan missedTime1;

					double dev1;

					missedTime1 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					try
					{
						dev1 = 100 * missedTime1.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						dev1 = 0;
					}
					if (dev1 <= 20)
					{
						infri.Amount = new InfriAmount(135, 750, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 1500, infriKind.contravention5);

					break;
				case 10:
					TimeSpan missedTime11;

					double correspondingPercentage;

					missedTime11 = infri.Overtime - TimeSpan.FromHours(infri.Over);

					try
					{
						correspondingPercentage = 100 * missedTime11.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						System.Windows.Forms.MessageBox.Show("infri over is zero");
						correspondingPercentage = 0;
					}

					if (correspondingPercentage <= 20)
					{
						infri.Amount = new InfriAmount(135, 750, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 1500, infriKind.contravention5);

					break;
				case 11:
					TimeSpan missedTime12;

					double correspondingPercentage2;

					missedTime12 = infri.Overtime - TimeSpan.FromHours(infri.Over);
					try
					{
						correspondingPercentage2 = 100 * missedTime12.TotalHours / infri.Over;
					}
					catch (Exception)
					{
						correspondingPercentage2 = 0;
					}
					if (correspondingPercentage2 <= 20)
					{
						infri.Amount = new InfriAmount(135, 750, infriKind.contravention4);
					}
					else
						infri.Amount = new InfriAmount(750, 1500, infriKind.contravention5);

					break;
				case 12:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 13:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					break;
				case 14:
					infri.Amount = wr_FranceNational(infri.Overtime, infri.Over);
					break;
				case 15:
					if (infri.Overtime >= TimeSpan.FromHours((double)6))
					{
						infri.Amount = new InfriAmount(135, 750, infriKind.contravention4);
					}
					else
					{
						infri.Amount = new InfriAmount(750, 1500, infriKind.contravention5);
					}
					break;
				case 16:
					infri.Amount = new InfriAmount(0, 0, infriKind.noKind);
					foreach (dTrafficActivity treat12 in infri.compSolution)
					{
						if (treat12.compensatedWith == null)
						{
							infri.Amount.min += treat12.minMaxAmount.min;
							infri.Amount.max += treat12.minMaxAmount.max;
						}
					}
					break;
				default:
					break;
			}
		}

		#endregion strafen

		#region WR-calculation function, there it will be determined how much amount of WR of a single time unit

		/// <summary>
		/// WR fuer Spanien
		/// </summary>
		/// <param name="d"></param>
		/// <param name="over"></param>
		/// <returns></returns>
		public static InfriAmount wr_Spain(TimeSpan d, float over)
		{
			//Ermittelter Amount ist nicht als INFRI zu verstehen, nur als Berechnung

			double correspondingPercentage;

			// Percentage of d against over, graded in the Spanish bands. Example: d 3 h on over 9
			// is 33.3 %, so serious.
			try
			{
				correspondingPercentage = 100 * d.TotalHours / over;
			}
			catch (Exception)
			{
				correspondingPercentage = 0;
			}
			if (correspondingPercentage < 20)
				return new InfriAmount(301, 400, infriKind.light);
			else if (correspondingPercentage < 50)
				return new InfriAmount(1501, 2000, infriKind.serious);
			else
				return new InfriAmount(3301, 4601, infriKind.verySerious);
		}
		private static InfriAmount wr_Italy_DDL(TimeSpan d, float over)
		{
			// d under 1 h, d up to and including 2 h, and d above 2 h select the three ranges.
			if (d < TimeSpan.FromHours(1))
			{
				return new InfriAmount(143, 570, infriKind.noKind);
			}
			else if (d <= TimeSpan.FromHours(2))
				return new InfriAmount(296, 1188, infriKind.noKind);
			else
				return new InfriAmount(370, 1485, infriKind.noKind);
		}
		private static InfriAmount wr_Italy(TimeSpan d, float over)
		{
			// The same flat range for any d.
			return new InfriAmount(143, 570, infriKind.noKind);
		}
		/// <summary>
		/// WR fuer Frankreich
		/// </summary>
		/// <param name="d"></param>
		/// <param name="over"></param>
		/// <returns></returns>
		public static InfriAmount wr_FranceForeign(TimeSpan d, float over)
		{
			//Ermittelter Amount ist nicht als INFRI zu verstehen, nur als Berechnung
			if (d <= TimeSpan.FromHours(20))
				return new InfriAmount(135, 135, infriKind.contravention4);
			else
				return new InfriAmount(750, 750, infriKind.contravention5);
		}
		/// <summary>
		/// Like wr_FranceForeign but returning ranges; a d of exactly 20 h still gives 135–750.
		/// </summary>
		public static InfriAmount wr_FranceNational(TimeSpan d, float over)
		{
			//Ermittelter Amount ist nicht als INFRI zu verstehen, nur als Berechnung
			if (d <= TimeSpan.FromHours(20))
				return new InfriAmount(135, 750, infriKind.contravention4);
			else
				return new InfriAmount(750, 1500, infriKind.contravention5);
		}
		/// <summary>
		/// 100 per started hour of d, with whole hours counting as started: 0 gives 100, and 2 h 30
		/// gives 300.
		/// </summary>
		public static InfriAmount wr_Belgium(TimeSpan d, float over)
		{
			//Ermittelter Amount ist nicht als INFRI zu verstehen, nur als Berechnung
			return new InfriAmount(100 * ((int)d.TotalHours + 1), 100 * ((int)d.TotalHours + 1), infriKind.noKind);
		}
		/// <summary>
		/// 30 per started hour of d: 0 gives 30, 1 h 59 gives 60, and 2 h gives 90.
		/// </summary>
		private static InfriAmount wr_Germany(TimeSpan d, float over)
		{
			//Ermittelter Amount ist nicht als INFRI zu verstehen, nur als Berechnung
			int amount = 30 * ((int)d.TotalHours + 1);
			return new InfriAmount(amount, amount, infriKind.noKind);
		}
		#endregion
		/// <summary>
		/// Result of AdaptDailyRestInfri: the shortfall, and the required hours it was measured
		/// against. These are 11 or 12 when the option applies and Over otherwise.
		/// </summary>
		public struct adaptedDailyRest
		{
			public TimeSpan adaptedInfriOverTime;
			public float adaptedInfriOver;
		}
		#endregion





	}
}
