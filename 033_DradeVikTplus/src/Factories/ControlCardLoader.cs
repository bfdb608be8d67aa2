/*
 * Reads and upserts rows of t_control_card, and creates that table when it is missing. Get builds
 * optional name filters as LIKE parameters and hands the WHERE clause to Retrieve, which maps each
 * row through Create. Save runs one batch that inserts when no row has the entity's Id and updates
 * that row otherwise, on a connection and transaction the caller supplies. Unlike the activity
 * table, Id here is a string chosen by the caller, not an identity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Loads and saves control cards [t_control_card]
    /// </summary>
    public class ControlCardLoader
    {
        /// <summary>
        /// The _table name
        /// </summary>
        public const string TableName = "t_control_card";
        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlCardLoader"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public ControlCardLoader(string connectionString)
        {
            // Only Get opens a connection from this string; Save works on the connection it is
            // given.
            ConnectionString = connectionString;
        }


        /// <summary>
        /// Gets the entities.
        /// </summary>
        /// <param name="searchFirstName">firstname filter</param>
        /// <param name="searchSurname">surname filter</param>
        /// <returns></returns>
        public List<ControlCard> Get(string searchFirstName = null, string searchSurname = null)
        {
            // The clause starts from an always-true test, so each filter can append " and ..."
            // freely.
            var conditionSb = new StringBuilder();
            conditionSb.Append("where 1 = 1 ");

            var parameters = new List<SqlParameter>();

            //  apply firstname filter
            if (!string.IsNullOrWhiteSpace(searchFirstName))
            {
                conditionSb.Append(" and CardHolderFirstName like @searchFirstName");
                // Null, empty or whitespace-only input skips the filter. Otherwise the trimmed
                // text is wrapped in % for a contains match: " ann " becomes "%ann%" and matches
                // any first name containing "ann". Wildcard characters typed by the caller keep
                // their LIKE meaning.
                parameters.Add(new SqlParameter("@searchFirstName", SqlDbType.NVarChar) { Value = "%" + searchFirstName.Trim() + "%" });
            }

            //  apply surname filter
            if (!string.IsNullOrWhiteSpace(searchSurname))
            {
                conditionSb.Append(" and CardHolderSurname like @searchSurname");
                parameters.Add(new SqlParameter("@searchSurname", SqlDbType.NVarChar) { Value = "%" + searchSurname.Trim() + "%" });
            }

            // No transaction is passed, and all rows are read before the connection wrapper is
            // disposed.
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString, IsolationLevel.Unspecified))
            {
                return Retrieve(sqlWrapper.Connection, null, conditionSb.ToString(), parameters.ToArray());
            }
        }

        /// <summary>
        /// Retrieves the specified connection.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="tran">The transaction.</param>
        /// <param name="condition">The condition.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>the items</returns>
        private static List<ControlCard> Retrieve(SqlConnection conn, SqlTransaction tran,
            string condition, params SqlParameter[] parameters)
        {
            // The caller's clause is appended after FROM unchanged. It must begin with "where",
            // and its parameters arrive through the params array.
            string sql = string.Format(@"SELECT 
    t.Id
    ,t.Label
    ,t.CardIssuingMemberState
    ,t.CardNumber
    ,t.CardIssuingAuthorityName
    ,t.CardIssueDate
    ,t.CardValidityBegin
    ,t.CardExpiryDate
    ,t.CardHolderSurname
    ,t.CardHolderFirstName
    ,t.ControlBodyName
    ,t.ControlBodyAddress
    ,t.GroupId
FROM t_control_card t
" + condition + @"
");

            var list = new List<ControlCard>();

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;  //  we allow a max timeout of 60 seconds to allow extra time for SQL Azure eventual transient issues
                sqlc.Parameters.AddRange(parameters);
                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // IsNew is cleared on each loaded card.
                        var entity = Create(reader);
                        entity.IsNew = false;
                        list.Add(entity);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Saves the control card
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="conn">The connection.</param>
        /// <param name="tran">The tran.</param>
        /// <returns></returns>
        public async Task<bool> Save(ControlCard entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null)
                return false;                       

            // Insert or update in one batch, keyed on the Id the caller supplies. The update keeps
            // Id and overwrites every other column, so the entity must carry all of its values.
            string sql = $@"if not exists (select 1 from t_control_card  where Id = @Id)
    begin
        insert into t_control_card (
            Id 
            ,Label 
            ,CardIssuingMemberState 
            ,CardNumber 
            ,CardIssuingAuthorityName 
            ,CardIssueDate 
            ,CardValidityBegin 
            ,CardExpiryDate 
            ,CardHolderSurname 
            ,CardHolderFirstName 
            ,ControlBodyName 
            ,ControlBodyAddress 
            ,GroupId 
        )  
        values  (
            @Id 
            ,@Label 
            ,@CardIssuingMemberState 
            ,@CardNumber 
            ,@CardIssuingAuthorityName 
            ,@CardIssueDate 
            ,@CardValidityBegin 
            ,@CardExpiryDate 
            ,@CardHolderSurname 
            ,@CardHolderFirstName 
            ,@ControlBodyName 
            ,@ControlBodyAddress 
            ,@GroupId 
        );
    end
else
    begin
        update t_control_card 
            set 
            Label = @Label
            ,CardIssuingMemberState = @CardIssuingMemberState
            ,CardNumber = @CardNumber
            ,CardIssuingAuthorityName = @CardIssuingAuthorityName
            ,CardIssueDate = @CardIssueDate
            ,CardValidityBegin = @CardValidityBegin
            ,CardExpiryDate = @CardExpiryDate
            ,CardHolderSurname = @CardHolderSurname
            ,CardHolderFirstName = @CardHolderFirstName
            ,ControlBodyName = @ControlBodyName
            ,ControlBodyAddress = @ControlBodyAddress
            ,GroupId = @GroupId
        where Id = @Id  ;  
    end";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                // Parameters for every column are added, including @Id, which both branches of the
                // batch use.
                AddValues(entity, sqlc);

                // IsNew is cleared before the command runs, so it stays false even when the
                // command throws.
                entity.IsNew = false;
                // True when the insert or update changed at least one row.
                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }        

        /// <summary>Creates the specified reader.</summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        internal static ControlCard Create(SqlDataReader reader)
        {

            // CardIssuingMemberState is stored as a tinyint and cast to NationNumeric. The three
            // date columns are read as nullable DateTime, matching their NULL-able definitions.
            var dto = new ControlCard()
            {
                Id = reader.GetFieldValue<string>("Id")
                ,Label = reader.GetFieldValue<string>("Label")
                ,CardIssuingMemberState =(NationNumeric)reader.GetFieldValue<byte>("CardIssuingMemberState")
                ,CardNumber = reader.GetFieldValue<string>("CardNumber")
                ,CardIssuingAuthorityName = reader.GetFieldValue<string>("CardIssuingAuthorityName")
                ,CardIssueDate = reader.GetFieldValue<DateTime?>("CardIssueDate")
                ,CardValidityBegin = reader.GetFieldValue<DateTime?>("CardValidityBegin")
                ,CardExpiryDate = reader.GetFieldValue<DateTime?>("CardExpiryDate")
                ,CardHolderSurname = reader.GetFieldValue<string>("CardHolderSurname")
                ,CardHolderFirstName = reader.GetFieldValue<string>("CardHolderFirstName")
                ,ControlBodyName = reader.GetFieldValue<string>("ControlBodyName")
                ,ControlBodyAddress = reader.GetFieldValue<string>("ControlBodyAddress")
                ,GroupId = reader.GetFieldValue<long>("GroupId")
            };
            return dto;
        }

        /// <summary>Adds the values.</summary>
        /// <param name="a">a.</param>
        /// <param name="sqlc">The SQL c.</param>
        private static void AddValues(ControlCard a, SqlCommand sqlc)
        {
 
            // Id, CardIssuingMemberState, CardNumber, CardIssuingAuthorityName and GroupId use
            // AddWithValue. Every column that TableCreate allows to be NULL, except GroupId, goes
            // through AddWithNullableValue.
            sqlc.Parameters.AddWithValue("@Id", a.Id);
            sqlc.Parameters.AddWithNullableValue("@Label", a.Label);
            sqlc.Parameters.AddWithValue("@CardIssuingMemberState", a.CardIssuingMemberState);
            sqlc.Parameters.AddWithValue("@CardNumber", a.CardNumber);
            sqlc.Parameters.AddWithValue("@CardIssuingAuthorityName", a.CardIssuingAuthorityName);
            sqlc.Parameters.AddWithNullableValue("@CardIssueDate", a.CardIssueDate);
            sqlc.Parameters.AddWithNullableValue("@CardValidityBegin", a.CardValidityBegin);
            sqlc.Parameters.AddWithNullableValue("@CardExpiryDate", a.CardExpiryDate);
            sqlc.Parameters.AddWithNullableValue("@CardHolderSurname", a.CardHolderSurname);
            sqlc.Parameters.AddWithNullableValue("@CardHolderFirstName", a.CardHolderFirstName);
            sqlc.Parameters.AddWithNullableValue("@ControlBodyName", a.ControlBodyName);
            sqlc.Parameters.AddWithNullableValue("@ControlBodyAddress", a.ControlBodyAddress);
            sqlc.Parameters.AddWithValue("@GroupId", a.GroupId);
        }

        /// <summary>
        /// Tables the create.
        /// </summary>
        /// <param name="sqlCmd">The SQL CMD.</param>
        public static void TableCreate(SqlCommand sqlCmd)
        {
            //  CONTROL CARD TABLE
            var sql = $@"IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_control_card') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
begin 
	CREATE TABLE [t_control_card](
		[Id] varchar(30) NOT NULL,
		[Label] [nvarchar](200) NULL,
		[CardIssuingMemberState] tinyint NOT NULL,
		CardNumber varchar(30) NOT NULL,
		[CardIssuingAuthorityName] nvarchar(200) NOT NULL,
		[CardIssueDate] datetime NULL,
        [CardValidityBegin] datetime NULL,
        [CardExpiryDate] datetime NULL,
        [CardHolderSurname] [nvarchar](200) NULL,
        [CardHolderFirstName] [nvarchar](200) NULL,
        [ControlBodyName] [nvarchar](200) NULL,
        [ControlBodyAddress] [nvarchar](200) NULL,

		[GroupId] [bigint] NULL,
	    CONSTRAINT [PK_t_control_card] PRIMARY KEY CLUSTERED 
	(
		[id] ASC
	)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
	) ON [PRIMARY];
end;";
            // The table is created only when it is missing; an existing table is left as it is,
            // with no column changes. Id is a varchar(30) primary key with IGNORE_DUP_KEY = ON.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
