/*
 * Loads a driver's supplement rows from the database once, then walks them day by day with a
 * shared cursor, adding each day's supplement durations into a Driver_day_activitieRow's sums and
 * into a SupplementValues accumulator. Load must run first. For each day the caller runs FillNext,
 * then FillRemaining, which re-reads the same rows from the committed cursor and only then moves
 * it past that day. When a fill mode changes a row's stored duration, the row is rewritten in both
 * the cached table and t_driver_supplement, and the caller's reload flag is set. Helper methods
 * find and total a day's rows by base type id, and a SQL CLR user-defined type maps event subtype
 * names to numbers.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.Calendar;

using DradeVik.Tplus.Data;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Server {
	class DriverSupplements {
			/// <summary>
			/// These values are compared against the query's type, code, stpAcountFlag and
			/// stpLawFlag columns of each row.
			/// </summary>
			const int TypeOther = 1;
			const int TypeAbsence = 2;
			const int TypeSkipOtherA = 3;
			const int TypeAccount = 5;
			const int TypeSkipOtherB = 6;
			const int CodeVacation = 1;
			const int CodeTimeOff = 15;
			const int AccountFlagNone = 0;
			const int AccountFlagPaid = 1;
			const int LawFlagCounted = 1;

			SqlConnection _sqlc;
			DataRowCollection _supplements;
			/// <summary>
			/// These are column ordinals resolved once in Load, so each row read indexes by
			/// position.
			/// </summary>
			int _id = 0;
			int _dayId = 0;
			int _valueId = 0;
			int _typeId = 0;
			int _codeId = 0;
			int _modeId = 0;
			int _stpLawFlagId = 0;
			int _stpAcountFlag = 0;
			int _supplementBaseTypeId = 0;
			/// <summary>
			/// The cursor starts past any possible row, so FillNext returns at once when Load found
			/// no rows.
			/// </summary>
			int _currentSupplement = int.MaxValue;
			System.DateTime _currentDay = System.DateTime.MaxValue;
			/// <summary>
			/// This is the scratch cursor written by every FillNext pass; only FillRemaining copies
			/// it into the committed cursor.
			/// </summary>
			int localSuppl = int.MaxValue;
			System.DateTime localDay = System.DateTime.MaxValue;

		internal DriverSupplements(SqlConnection sqlc) { 
			_sqlc = sqlc; 
		}
		internal bool Load(long ix_driver, System.DateTime from) {
			// The style 112 round trip cuts date_d to midnight, so rows group by calendar day.
			// Nulls in type, code, mode and the flags read as 0. The inner join keeps only rows
			// with a matching 'deu' type row. Within a day, modes 4 and 5 sort as if 8 and 9,
			// which fixes which rows are summed before a fill-remaining row reads the day sums.
			string cmd = @"
					select a.id as id,
						convert(DATETIME, CONVERT(nvarchar(30), a.date_d, 112)) as day
                        , a.value
                        , coalesce(a.type,0) as type
                        , coalesce(a.code,0) as code
                        , coalesce(a.mode,0) as mode
                        , coalesce(b.stpAcountFlag,0) as stpAcountFlag
                        , coalesce(b.stpLawFlag,0) as stpLawFlag
                        , b.id as supplementBaseTypeId
					from t_driver_supplement a 
                    inner join t_supplement_types b 
						on a.type = b.stpTyp and a.code = b.stpCode and b.stpLangCode = 'deu'
					where ix_driver = @ix_driver and date_d >= @from 
					order by convert(DATETIME, CONVERT(nvarchar(30), date_d, 112))
                     ,case mode when 4 then 8 when 5 then 9 else mode end,mode, type
				";
			
			DataSet ds = new DataSet();
			SqlCommand selectCommand = new SqlCommand(cmd, _sqlc);
			selectCommand.Parameters.AddWithValue("@ix_driver", ix_driver);
			// The start day is sent as a yyyyMMdd string, so any time of day in from is ignored.
			selectCommand.Parameters.AddWithValue("@from", from.ToString("yyyyMMdd"));
			new SqlDataAdapter(selectCommand).Fill(ds);
			
			_id = ds.Tables[0].Columns.IndexOf("id");
			_supplements = ds.Tables[0].Rows;
			_dayId = ds.Tables[0].Columns.IndexOf("day");
			_valueId = ds.Tables[0].Columns.IndexOf("value");
			_typeId = ds.Tables[0].Columns.IndexOf("type");
			_codeId = ds.Tables[0].Columns.IndexOf("code");
			_modeId = ds.Tables[0].Columns.IndexOf("mode");
			_stpAcountFlag = ds.Tables[0].Columns.IndexOf("stpAcountFlag");
			_stpLawFlagId = ds.Tables[0].Columns.IndexOf("stpLawFlag");
			_supplementBaseTypeId = ds.Tables[0].Columns.IndexOf("supplementBaseTypeId");
			
			// The cursor is set only when rows exist; otherwise it stays at int.MaxValue.
			if(_supplements.Count > 0) {
				_currentSupplement = 0;
				_currentDay = (System.DateTime)_supplements[_currentSupplement][_dayId];
				return true;
			} else
				return false;
		}
		/// <summary>
		/// fills the next supplement up to the specified day and returns the supplement(s) for date upto
		/// </summary>
		internal SupplementValues FillNext(System.DateTime upto, Driver_day_activitieRow daySums, ref bool reload) {
			// Each call uses a fresh accumulator and leaves the committed cursor where it was, so
			// the following FillRemaining sees the same rows.
			return FillNext(upto, daySums, new SupplementValues(), ref reload, false);
		}
		internal void FillRemaining(System.DateTime upto, Driver_day_activitieRow daySums, SupplementValues supplementTime, ref bool reload) {
			// The second pass only adjusts fill-remaining rows. Committing the cursor afterwards
			// moves it to the first row after upto, or to Count.
			FillNext(upto, daySums, supplementTime, ref reload, true);
			_currentSupplement = localSuppl;
			_currentDay = localDay;
		}
		#region additional supplements methods

		/// <summary>
		/// Moves supplementIdx to the first supplement of the specified day.
		/// Returns true only when supplements exists for the passed day.
		/// </summary>
		public bool SetIndexForStartOfDay(System.DateTime day, ref int supplementIndex) {
			if (_supplements.Count == 0) {
				return false;
			}

			//ensure valid index
			if (supplementIndex < 0 || supplementIndex >= _supplements.Count) {
				// An out-of-range index restarts the search at the first row.
				supplementIndex = 0;
			}

			System.DateTime supplDay = (System.DateTime)_supplements[supplementIndex][_dayId];
			if (supplDay < day) {
				// If every row is earlier than day, this scan ends at Count. supplDay then holds
				// the last row's earlier day, so the method returns false.
				while (supplementIndex < _supplements.Count) {
					supplDay = (System.DateTime)_supplements[supplementIndex][_dayId];
					if (supplDay < day) {
						supplementIndex++;
					} else {
						break;
					}
				}
			} else if (supplDay > day) {
				while (supplementIndex >= 0) {
					supplDay = (System.DateTime)_supplements[supplementIndex][_dayId];
					if (supplDay > day) {
						supplementIndex--;
					} else {
						break;
					}
				}

				// When every row is later than day, the index goes back to 0 and supplDay stays
				// later, so the result is false.
				if (supplementIndex < 0) {
					supplementIndex = 0;
				}
			}

			// This walks back to the first row of the day. Example: days [1,2,2,3], day 2, index 3
			// → back to index 2, then down past 1 to 0 (day 1), then ++ gives 1.
			if (supplDay.Equals(day)) {
				while (supplementIndex >= 0) {
					supplDay = (System.DateTime)_supplements[supplementIndex][_dayId];
					if (supplDay < day) {
						break;
					}
					supplementIndex--;
				}
				supplementIndex++;

				return true;
			}

			// no supplements for day
			return false;
		}

		/// <summary>
		/// Sums the supplements time for that fall on a specified day - that match one of the given type id.
		/// </summary>
		/// <returns>false when no supplements related to day or when supplement categories do not match.</returns>
		public bool TotalSupplementTimeOnDay(System.DateTime day, List<int> supplementIdList, ref int supplementIndex, out int totalTime) {
			totalTime = 0;
			bool res = false;
			if (_supplements.Count > 0) {
				if (!SetIndexForStartOfDay(day, ref supplementIndex)) {
					return res;
				}

				//Add supplement until day changes
				for (; supplementIndex < _supplements.Count; supplementIndex++) {
					System.DateTime supplDay = (System.DateTime)_supplements[supplementIndex][_dayId];
					if (supplDay < day) {
						continue;
					} else if (supplDay > day) {
						break;
					}

					// A row whose base type id is in the list makes the result true even when its
					// category adds no time.
					if (supplDay.Equals(day) && supplementIdList.Contains((int)_supplements[supplementIndex][_supplementBaseTypeId])) {
						res = true;

						SupplementsCategory suppCat = (SupplementsCategory)_supplements[supplementIndex][_typeId];
						if (suppCat == SupplementsCategory.SupplementAbcence || suppCat == SupplementsCategory.SupplementWork) {
							totalTime += ParseMinutes((string)_supplements[supplementIndex][_valueId]);
						}
					}
				}
			}

			return res;
		}

		private int FillRemainingToSupplement(ref bool remainingFilled, SupplementValues supplementTime, int valToAdd) {
			// Only the first fill-remaining row of a pass gets a value. Later ones add 0, and a
			// negative remainder becomes 0.
			if (remainingFilled) return 0;

			if (valToAdd < 0)
				valToAdd = 0;
			supplementTime.Fill = valToAdd;
			remainingFilled = true;
			return valToAdd;
		}

		#endregion
		
		private SupplementValues FillNext(System.DateTime upto, Driver_day_activitieRow daySums, SupplementValues supplementTime, ref bool reload, bool fillRemainig) {
			// initialize local values with global ones
			localSuppl = _currentSupplement;
			localDay = _currentDay;
			// skip this request without executing when no supplement available or all supplements are filled
			if(_supplements == null || localSuppl >= _supplements.Count)
				return supplementTime;
			// skip this request in case that the current supplement date lies after the day sums date
			if(localDay <= upto) { 
				// maybe because of successive supplements skipped dates jump from supplement to supplement until day of day sums is reached or passed
				while(localSuppl < _supplements.Count) { 
					localDay = (System.DateTime)_supplements[localSuppl][_dayId];
					// This skips rows dated before upto, so only rows on upto are summed below.
					if(localDay >= upto)
						break;
					++localSuppl;
				}
				// sum all supplements that equal to day of day sums
				bool remainingFilled = false;
				for( ; localSuppl < _supplements.Count; ++localSuppl) {
					localDay = (System.DateTime)_supplements[localSuppl][_dayId];
					if(localDay != upto)
						break;
					int origSuppl = ParseMinutes((string)_supplements[localSuppl][_valueId]);
					int suppl = origSuppl;
					int retval = origSuppl;
					SupplementModes mode = (SupplementModes)_supplements[localSuppl][_modeId];
					// In the first pass, full and half fill replace the stored duration with the
					// day target, which may trigger the database rewrite below. Fill-remaining
					// modes compute a value but keep the stored one.
					if(!fillRemainig) {
						switch(mode) {
							case SupplementModes.FillFull: 
								retval = daySums.Target;
								suppl = retval;
								break;
							case SupplementModes.FillHalf: 
								retval = daySums.Target / 2;
								suppl = retval;
								break;
							case SupplementModes.FillRemaining:
								// Example: Target 480, Drive 300, Work 100, everything else 0 → 80
								// goes into supplementTime.Fill and into the sums.
								retval = FillRemainingToSupplement(ref remainingFilled, supplementTime, daySums.Target - supplementTime.Fill - supplementTime.TimaCorrection - daySums.Drive - daySums.Work - daySums.Other - daySums.Vacation);
								break;
							case SupplementModes.FillRemainingShortPause: 
								retval = FillRemainingToSupplement(ref remainingFilled, supplementTime, daySums.Target - supplementTime.Fill - supplementTime.TimaCorrection - daySums.Drive - daySums.Work - daySums.Other - daySums.Vacation - daySums.Short_pause);
								break;
							case SupplementModes.FillRemainingShortPauseStandby: 
								retval = FillRemainingToSupplement(ref remainingFilled, supplementTime, daySums.Target - supplementTime.Fill - supplementTime.TimaCorrection - daySums.Drive - daySums.Work - daySums.Other - daySums.Vacation - daySums.Standby - daySums.Short_pause);
								break;
							case SupplementModes.FillRemainingStandby: 
								retval = FillRemainingToSupplement(ref remainingFilled, supplementTime, daySums.Target - supplementTime.Fill - supplementTime.TimaCorrection - daySums.Drive - daySums.Work - daySums.Other - daySums.Vacation - daySums.Standby);
								break;
							// Other modes use the stored duration unchanged.
							default: 
								break;
						}
					} else {
						// In the second pass, only the first fill-remaining row is trimmed by
						// Timaroule. retval is then the change rather than a total, so the sums
						// are corrected, not counted twice.
						switch(mode) {
							case SupplementModes.FillRemaining:
							case SupplementModes.FillRemainingStandby:
							case SupplementModes.FillRemainingShortPause:
							case SupplementModes.FillRemainingShortPauseStandby: {
								if(remainingFilled) {
									suppl = 0;
									retval = 0;
								} else {
									// Example: Fill 120, Timaroule 30 → suppl 90 is stored and
									// retval -30 is added to the sums.
									suppl = supplementTime.Fill - daySums.Timaroule;
									if(suppl < 0)
										suppl = 0;
									retval = suppl - supplementTime.Fill;
									remainingFilled = true;
								}
							} break;
							default:
								// Non-fill rows skip all summing here, because the first pass
								// already counted them.
								continue;
						}
					} // else-case

					if(((int)_supplements[localSuppl][_typeId] == TypeAbsence) && ((int)_supplements[localSuppl][_codeId] == CodeVacation)) {
						// A total one short of the target is rounded up. Example: Target 480,
						// Vacation 0, Other 0, retval 479 → 480.
						if(daySums.Vacation + daySums.Other + retval == daySums.Target - 1)
							++retval;
						daySums.Vacation += retval;
					}
					else if(((int)_supplements[localSuppl][_typeId] != TypeSkipOtherA) && 
					   ((int)_supplements[localSuppl][_typeId] != TypeSkipOtherB) && 
					   ((int)_supplements[localSuppl][_stpAcountFlag] == AccountFlagPaid)) {
						if(daySums.Vacation + daySums.Other + retval == daySums.Target - 1)
							++retval;
						daySums.Other += retval;
					}
					if(((int)_supplements[localSuppl][_typeId] == TypeOther) && ((int)_supplements[localSuppl][_stpLawFlagId] == LawFlagCounted)) {
						daySums.Other_law += retval;
					}
					if(((int)_supplements[localSuppl][_typeId] == TypeAbsence) && ((int)_supplements[localSuppl][_codeId] == CodeTimeOff)) {
						if(daySums.Vacation + daySums.Other + retval == daySums.Target - 1)
							++retval;
						// Time-off absence is subtracted from rule counter 3, scaled by 100.
						daySums.AddRuleCtr(3, -retval * 100);
					}

					// re-fill rough supplements against tima corrections if necessary
					if(suppl != origSuppl) {
						string text = FormatMinutes(suppl);
						_supplements[localSuppl][_valueId] = text;
						SqlCommand updateCommand = new SqlCommand("update t_driver_supplement set value = @value where id = @id", _sqlc) { CommandTimeout = 300 };
						updateCommand.Parameters.AddWithValue("@value", text);
						updateCommand.Parameters.AddWithValue("@id", (int)_supplements[localSuppl][_id]);
						updateCommand.ExecuteNonQuery();
						reload = true;
					}
					origSuppl = retval;
					// let all other supplements be added to de day sums AbsenceTime or OtherTime 
					if(((int)_supplements[localSuppl][_typeId] == TypeAccount) && ((int)_supplements[localSuppl][_stpAcountFlag] == AccountFlagNone)) {
						int time = (int)_supplements[localSuppl][_codeId];
						if(time == 1 || time == 4) {
							daySums.Saldo += retval;
							daySums.Saldo_standby += retval;
						}
						else if(time == 2 || time == 3)
							daySums.Saldo_vacation += retval;
						else if(time >= 10 && time < 20)
							daySums.AddReport(time - 10, retval);
						else if(time == 23) 
							daySums.AddRuleCtr(time - 20, retval * 100);
						else if(time >= 20)
							daySums.AddRuleCtr(time - 20, retval);
					}
					// The per-day accumulator splits type 1 and type 2 rows into paid and unpaid.
					// Any flag other than paid counts as unpaid.
					if((int)_supplements[localSuppl][_typeId] == TypeOther) {
						if((int)_supplements[localSuppl][_stpAcountFlag] == AccountFlagPaid)
							supplementTime.Other += retval;
						else // unpaid
							supplementTime.OtherUnpaid += retval;
					} else if((int)_supplements[localSuppl][_typeId] == TypeAbsence) {
						if((int)_supplements[localSuppl][_stpAcountFlag] == AccountFlagPaid)
							supplementTime.Absence += retval;
						else // unpaid
							supplementTime.AbsenceUnpaid += retval;
					}
				} // for
			}
			return supplementTime;
		}
		public override string ToString() {
			// This shows the committed cursor, not the scratch one.
			return string.Format("Supplements from {0} ids: {1} of {2}", _currentDay, _currentSupplement, _supplements.Count);
		}
		private int ParseMinutes(string str) {
			return TplusConverter.ParseMinutes(str, 0);
		}
		private string FormatMinutes(int duration) {
			return TplusConverter.FormatMinutes(duration);
		}
	}

	/// <summary>
	/// These are per-day accumulators filled by FillNext. Fill holds the fill-remaining value, and
	/// TimaCorrection and Fill are subtracted when the remainder is computed.
	/// </summary>
	class SupplementValues {
		internal int Other = 0;
		internal int Absence = 0;
		internal int OtherUnpaid = 0;
		internal int AbsenceUnpaid = 0;
		internal int TimaCorrection = 0;
		internal int Fill = 0;
	}
	/// <summary>
	/// SQL type for an event subtype.
	/// </summary>
	[System.Serializable]
	[Microsoft.SqlServer.Server.SqlUserDefinedType(Microsoft.SqlServer.Server.Format.Native, IsByteOrdered = true)]
	public struct SqlEventSubType : System.Data.SqlTypes.INullable {
		/// <summary>
		/// Native format with byte ordering lets SQL Server store and compare the value by its raw
		/// bytes.
		/// </summary>
		public ushort val;

		public bool IsNull {
			// No instance ever reports null. Null below is simply a value of 0.
			get { return false; }
		}

		public SqlEventSubType(System.Data.SqlTypes.SqlInt16 u) {
			val = 0;
			
			// A SQL NULL becomes 0; otherwise the short is cast to ushort.
			if(!u.IsNull)
				val = (ushort)u.Value;
		}

		public SqlEventSubType(System.Data.SqlTypes.SqlString s) {
			val = 0;
			if(s.IsNull)
				return;
			try {
				// Enum.Parse accepts a member name or a numeric string. Input it rejects leaves 0.
				val = (ushort)System.Enum.Parse(typeof(EventSubtypes), s.Value);
			} catch(System.Exception) {}
		}

		public static SqlEventSubType Null {
			get { return new SqlEventSubType(); }
		}

		public override string ToString() {
			try {
				// An unnamed value falls back to upper-case hex, e.g. 26 → "1A".
				return System.Enum.GetName(typeof(EventSubtypes), val) ?? val.ToString("X");
			} catch(System.Exception) { 
				return val.ToString("X");
			}
		}

		/// <summary>
		/// With OnNullCall false, SQL Server returns NULL for a NULL argument without calling
		/// Parse.
		/// </summary>
		[Microsoft.SqlServer.Server.SqlMethod(OnNullCall = false)]
		public static SqlEventSubType Parse(System.Data.SqlTypes.SqlString s) {
			return new SqlEventSubType(s);
		}
	}
}
