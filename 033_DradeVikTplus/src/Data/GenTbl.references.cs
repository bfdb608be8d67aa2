/*
 * Maps table t_references to ReferenceRow objects, either by a raw condition, by key, or through
 * BuildSql with an optional ORDER BY and optional blob data. The static helpers pick the
 * references that overlap one calendar day, for a driver or for a vehicle, by a subquery over that
 * source's identifications. Rows are created in Wrap with a link back to their table, so
 * SourceName can read the table's DbCodepage when it renders a unit identification. Only the
 * four-argument constructor loads DbCodepage.
 */
using System;
using System.Data;
using System.Data.SqlClient;



namespace DradeVik.Tplus.Data
{
	public class ReferencesTbl : EntityTable<ReferenceRow>
	{
		public ReferencesTbl( SqlConnection sqlc)
			: base( sqlc, "select * from t_references ", false)
		{
		}




		public ReferencesTbl( SqlConnection sqlc, string cond)
			: base( sqlc, "t_references", cond, null)
		{
		}

		/// <summary>
		/// Builds the key condition from the number, so the query has the form "ix_reference =
		/// 123".
		/// </summary>
		public ReferencesTbl( SqlConnection sqlc, long ix_reference)
			: this( sqlc, "ix_reference = " + ix_reference.ToString())
		{
		}
		/// <summary>
		/// Wraps the key in a one-element array, which is the form the base lookup takes for this
		/// one-column key.
		/// </summary>
		public ReferenceRow FindItem(long ix_reference)
		{
			return base.FindItem(new object[] { ix_reference });
		}

		/// <summary>
		/// Each property is read and then written back through its own setter. The new row
		/// therefore holds whatever the getters return, and the date values pass through ToSQLDate.
		/// </summary>
		public override ReferenceRow NewItem()
		{
			ReferenceRow result = base.NewItem();
			
result.Ix_reference = result.Ix_reference;result.Reftype = result.Reftype;result.Firstdtime = result.Firstdtime;result.Lastdtime = result.Lastdtime;result.Collection_dtime = result.Collection_dtime;result.Validation_dtime = result.Validation_dtime;result.Validation_state = result.Validation_state;result.Parse_state = result.Parse_state;result.Data = result.Data;result.Source_id = result.Source_id;result.Techdata = result.Techdata;result.Initial_group = result.Initial_group;result.Generation = result.Generation;
			return result;
		}

		/// <summary>
		/// Set only by the four-argument constructor. Tables built by the other constructors keep
		/// 0.
		/// </summary>
		internal int DbCodepage { get; private set; }


		public ReferencesTbl( SqlConnection sqlc, string cond, string orderby, bool withData)
			: base( sqlc,BuildSql(cond,orderby, withData), false)
		{
			DbCodepage = Dss.DssBase.LoadDbCodepage(sqlc, null);
		}

		public static ReferencesTbl RetreiveDriverRefInfoOfDay(SqlConnection sqlc,long driverId, DateTime ofDay, bool withData )
		{
			return RetreiveRefInfoOfDay(sqlc, $"SELECT [ix_identification] from t_actuators_ids where [actuator] = {driverId}", ofDay, withData);
		}

		public static ReferencesTbl RetreiveVehicleRefInfoOfDay(SqlConnection sqlc,long vehicleId, DateTime ofDay, bool withData )
		{
			return RetreiveRefInfoOfDay(sqlc, $"SELECT [ix_identification] from t_evntsources_ids where [eventsource] = {vehicleId}", ofDay, withData);
		}
		
		/// <summary>
		/// Selects references that start before the next day begins and were collected on or after
		/// the day begins, so they overlap day D. The format yyyyMMdd drops the time of day from
		/// ofDay. Results are sorted with the newest lastdtime first and the newest
		/// collection_dtime second.
		/// </summary>
		private static ReferencesTbl RetreiveRefInfoOfDay(SqlConnection sqlc, string sourceIds, DateTime ofDay, bool withData )
		{
			return new ReferencesTbl(sqlc, $" [source_id] in ({sourceIds}) AND [firstdtime] < N'{ofDay.AddDays(1).ToString("yyyyMMdd")}' AND [collection_dtime] >= N'{ofDay.ToString("yyyyMMdd")}' ", "[lastdtime] DESC, [collection_dtime] DESC", withData);
		}

		/// <summary>
		/// When withData is false, the empty binary literal 0x stands in for [data]. The column
		/// still exists in the result, but no blob is sent. WHERE and ORDER BY are added only when
		/// their text is not blank.
		/// </summary>
		private static string BuildSql(string cond, string orderby, bool withData)
		{
			return $@"
SELECT [ix_reference]
	  ,[reftype]
	  ,[firstdtime]
	  ,[lastdtime]
	  ,[collection_dtime]
	  ,[validation_dtime]
	  ,[validation_state]
	  ,[parse_state]
	  ,[source_id]
	  ,[techdata]
	  ,[initial_group]
	  ,[generation]
	  ,{(withData ? "[data]" : "0x as [data]")}
FROM [t_references] 
{(cond != null && cond.Trim().Length > 0 ? " WHERE " + cond : "" )} 
{(orderby != null && orderby.Trim().Length > 0 ? " ORDER BY " + orderby : "" )} ";
		}
		

		/// <summary>
		/// Passes this table to the row, so the row can later reach DbCodepage.
		/// </summary>
		protected override ReferenceRow Wrap(System.Data.DataRow r)
		{
			return null == r ? null : new ReferenceRow(this, Connection, r);
		}

	}



	public class ReferenceRow : EntityRow
	{
		/// <summary>
		/// Set only by the three-argument constructor. A row built by the two-argument constructor
		/// has null here.
		/// </summary>
		private ReferencesTbl _sourceTbl;
		
		public ReferenceRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
		{
		}




		public long Ix_reference
		{
			get{return Def(Row["ix_reference"], (long)0);}
			set{Row["ix_reference"] = value;}
		}
		public short Reftype
		{
			get{return Def(Row["reftype"], (short)0);}
			set{Row["reftype"] = value;}
		}
		public System.DateTime Firstdtime
		{
			get{return Def(Row["firstdtime"], System.DateTime.MinValue);}
			set{Row["firstdtime"] = ToSQLDate(value);}
		}
		public System.DateTime Lastdtime
		{
			get{return Def(Row["lastdtime"], System.DateTime.MinValue);}
			set{Row["lastdtime"] = ToSQLDate(value);}
		}
		public System.DateTime Collection_dtime
		{
			get{return Def(Row["collection_dtime"], System.DateTime.MinValue);}
			set{Row["collection_dtime"] = ToSQLDate(value);}
		}
		public System.DateTime Validation_dtime
		{
			get{return Def(Row["validation_dtime"], System.DateTime.MinValue);}
			set{Row["validation_dtime"] = ToSQLDate(value);}
		}
		public short Validation_state
		{
			get{return Def(Row["validation_state"], (short)0);}
			set{Row["validation_state"] = value;}
		}
		public short Parse_state
		{
			get{return Def(Row["parse_state"], (short)0);}
			set{Row["parse_state"] = value;}
		}
		public byte[] Data
		{
			get{return Def<byte[]>(Row["data"], null);}
			set{Row["data"] = value;}
		}
		public string Source_id
		{
			get{return Def(Row["source_id"], (string)null);}
			set{Row["source_id"] = value;}
		}
		public byte[] Techdata
		{
			get{return Def<byte[]>(Row["techdata"], null);}
			set{Row["techdata"] = value;}
		}
		public long Initial_group
		{
			get{return Def(Row["initial_group"], (long)0);}
			set{Row["initial_group"] = value;}
		}
		public byte Generation
		{
			// A NULL generation reads as 1, not 0.
			get{return Def(Row["generation"], (byte)1);}
			set{Row["generation"] = value;}
		}
		public ReferenceRow(ReferencesTbl sourceTbl, SqlConnection sqlc, DataRow row) : this( sqlc, row)
		{
			_sourceTbl = sourceTbl;
		}

		public GaltaFen.DataContract.ReferenceTypes RefTypeEnum 
		{
			get
			{
				// The short is cast to byte before the enum cast, so only the low byte counts. For
				// example, 257 maps to the same member as 1.
				return (GaltaFen.DataContract.ReferenceTypes)(byte)Reftype;
			}
		}

		public string SourceName
		{
			get
			{
				// Unit registration ids are decoded with the table's code page. A nation serial is
				// split into a numeric nation prefix and the remainder. Any other type is shown
				// raw.
				switch( RefTypeEnum)
				{
					case GaltaFen.DataContract.ReferenceTypes.NationAuthoritySerial:
					{
						// The character code of the first character is the nation number. For
						// example, a first character with code 6 followed by "ABC" gives "(<enum
						// name for 6>)ABC".
						int nation = Source_id[0];
						return $"({(GaltaFen.DataContract.TachoGroups.NationNumeric)nation}){Source_id.Substring(1)}";
					}
				
					case GaltaFen.DataContract.ReferenceTypes.VuRegId:
					{
						return Utils.EventSourceIdentificationUtils.IdToText(Source_id, _sourceTbl.DbCodepage);
					}

					default:
						return Source_id;
				}
			}
		}
	}
}
