/*
 * Maps rows of the t_export_column table to ExportColumn objects and back through ADO.NET, and can
 * create or extend that table. The public convenience methods open a SqlConnectionWrapper (deletes
 * also request a ReadCommitted transaction) and then call overloads that take a connection and
 * transaction, so callers already inside a transaction can use those overloads directly. All reads
 * go through Retrieve, which appends a caller-built SQL condition to a fixed select list and maps
 * each row with Create. Save chooses insert or update by whether Id is positive. CreateTable
 * builds the table without is_line_to_be_processed_expression, so UpdateTable1 must run after it
 * before Save or Retrieve, which both use that column.
 */
using DradeVik.Tplus.Factories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Export;

namespace DradeVik.Tplus.Factories
{
    public class ExportColumnLoader
    {
        /// <summary>
        /// Used only by the CRUD statements; CreateTable and UpdateTable1 spell the table name
        /// literally, so changing this constant does not change the schema scripts.
        /// </summary>
        public const string TableName = "t_export_column";

        public string ConnectionString { get; private set; }

        public ExportColumnLoader(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// An id of zero or less returns a blank ExportColumn without querying. A positive id with
        /// no matching row returns null from FirstOrDefault, so callers must handle both outcomes.
        /// </summary>
        public ExportColumn GetById(int id)
        {
            if (id <= 0)
                return new ExportColumn();

            // The condition becomes raw SQL text inside Retrieve, so the id value is bound through
            // @id instead of being written into the string.
            string condition = $"where id = @id";

            SqlParameter param = new SqlParameter("@id", SqlDbType.Int)
            {
                Value = id
            };

            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                return this.Retrieve(wrapper.Connection, null, condition, param).FirstOrDefault();
            }
        }

        public List<ExportColumn> GetAll()
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                // An empty condition leaves the select without a where clause, so every row is
                // returned. With no ORDER BY, the order is whatever the server produces.
                return this.Retrieve(wrapper.Connection, null, string.Empty);
            }
        }

        /// <summary>
        /// Each item is saved by a separate call with its own connection, so the list is not saved
        /// as one unit. The return value counts only the items whose Save returned true.
        /// </summary>
        public int Save(List<ExportColumn> entities)
        {
            int count = 0;

            foreach (var item in entities)
            {
                if (Save(item))
                    count++;
            }
            return count;
        }

        public bool Save(ExportColumn entity)
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                return this.Save(entity, wrapper.Connection, null);
            }
        }

        /// <summary>
        /// An Id of zero or less means insert; any positive Id means update of that row. An update
        /// whose id matches no row affects nothing and returns false.
        /// </summary>
        public bool Save(ExportColumn entity, SqlConnection conn, SqlTransaction tran)
        {
            string sql;
            bool isInsert = false;

            if (entity.Id <= 0)
            {
                // OUTPUT INSERTED.id returns the new identity value as a single-row result, which
                // ExecuteScalar reads below.
                sql = $@"insert into {TableName} (
                        column_name
                        ,helper_name
                        ,parameter_name
                        ,data_source_field_name
                        ,data_source_type
                        ,supplement_base_type_id
                        ,expression
                        ,is_line_to_be_processed_expression
                        ,special_value
                        ,format
                        ,export_code
                        ,group_name
                        ,is_system
                            ) output INSERTED.id
                        values  (
                        @column_name
                        ,@helper_name
                        ,@parameter_name
                        ,@data_source_field_name
                        ,@data_source_type
                        ,@supplement_base_type_id
                        ,@expression
                        ,@is_line_to_be_processed_expression
                        ,@special_value
                        ,@format
                        ,@export_code
                        ,@group_name
                        ,@is_system
                            )";

                isInsert = true;
            }
            else
                sql = $@"update {TableName} set 
                        column_name           =@column_name
                        ,helper_name          =@helper_name
                        ,parameter_name       =@parameter_name
                        ,data_source_field_name =@data_source_field_name
                        ,data_source_type       =@data_source_type
                        ,supplement_base_type_id=@supplement_base_type_id
                        ,expression          =@expression
                        ,is_line_to_be_processed_expression          =@is_line_to_be_processed_expression
                        ,special_value         =@special_value
                        ,format              =@format
                        ,export_code          =@export_code
                        ,group_name           =@group_name
                        ,is_system            =@is_system
                        where id =  @id";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                // Writes get 300 seconds, compared with the 60 seconds Retrieve uses for reads.
                sqlc.CommandTimeout = 300;

                // @id is bound only for updates because the insert statement has no @id
                // placeholder.
                this.AddValues(entity, sqlc, isInsert);
                if (isInsert)
                {
                    // The new identity is written back into the caller's object. Saving the same
                    // instance again therefore takes the update path instead of inserting a second
                    // row.
                    entity.Id = Convert.ToInt32(sqlc.ExecuteScalar());
                    return entity.Id > 0;
                }
                else
                    return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// All deletes share one transaction, and CommitAndClose runs only after the loop finishes.
        /// A delete that matches no row returns false without stopping the loop or the commit.
        /// </summary>
        public void Delete(List<ExportColumn> list)
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString, IsolationLevel.ReadCommitted))
            {
                foreach (var item in list)
                    Delete(item, wrapper.Connection, wrapper.Transaction);

                wrapper.CommitAndClose();
            }
        }

        public bool Delete(ExportColumn item)
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString, IsolationLevel.ReadCommitted))
            {
                var result = Delete(item, wrapper.Connection, wrapper.Transaction);
                wrapper.CommitAndClose();
                return result;
            }
        }

        /// <summary>
        /// The id is not checked here. An item with Id 0 simply matches no row and the method
        /// returns false.
        /// </summary>
        public bool Delete(ExportColumn item, SqlConnection conn, SqlTransaction tran)
        {
            var sql = $"delete from {TableName} where id = @id";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                var paramId = new SqlParameter("@id", SqlDbType.Int) { Value = item.Id };
                sqlc.Parameters.Add(paramId);
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// The condition is pasted after FROM as SQL text, so it must be empty or start with
        /// "where". Values must come in as parameters whose names match placeholders in the
        /// condition.
        /// </summary>
        List<ExportColumn> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            var sql = $@"
                SELECT id
                    ,column_name
                    ,helper_name
                    ,parameter_name
                    ,data_source_field_name
                    ,data_source_type
                    ,supplement_base_type_id
                    ,expression
                    ,is_line_to_be_processed_expression
                    ,special_value           
                    ,format
                    ,export_code
                    ,group_name
                    ,is_system         
                  FROM {TableName}  { condition}
                ";
            var list = new List<ExportColumn>();

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;

                // GetAll passes no parameters, so the params array is empty and AddRange adds
                // nothing.
                sqlc.Parameters.AddRange(parameters);
                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // An empty prefix fits this query because the select list uses the bare
                        // column names.
                        var entity = this.Create(reader, "");
                        list.Add(entity);
                    }
                }
            }
            return list;
        }

        void AddValues(ExportColumn i, SqlCommand sqlc, bool isInsert)
        {
            if (!isInsert)
                sqlc.Parameters.AddWithValue("@id", i.Id);

            sqlc.Parameters.AddWithValue("@column_name", i.ColumnName);
            sqlc.Parameters.AddWithNullableValue("@helper_name", i.HelperName);
            sqlc.Parameters.AddWithNullableValue("@parameter_name", i.ParameterName);
            sqlc.Parameters.AddWithNullableValue("@data_source_field_name", i.DataSourceFieldName);
            sqlc.Parameters.AddWithNullableValue("@data_source_type", i.DataSourceType);
            sqlc.Parameters.AddWithNullableValue("@supplement_base_type_id", i.SupplementBaseTypeId);
            sqlc.Parameters.AddWithNullableValue("@expression", i.Expression);
            sqlc.Parameters.AddWithNullableValue("@is_line_to_be_processed_expression", i.IsLineToBeProcessExpression);
            sqlc.Parameters.AddWithNullableValue("@special_value", i.SpecialValue);
            sqlc.Parameters.AddWithNullableValue("@format", i.Format);
            sqlc.Parameters.AddWithNullableValue("@export_code", i.ExportCode);
            sqlc.Parameters.AddWithNullableValue("@group_name", i.GroupName);
            sqlc.Parameters.AddWithValue("@is_system", i.IsSystem);
        }



        /// <summary>
        /// The prefix lets a reader from a query with aliased columns be mapped. For example, the
        /// prefix "ec_" reads the columns "ec_id", "ec_column_name" and so on. Column lookups are
        /// by name, so the order of the select list does not matter.
        /// </summary>
        public ExportColumn Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            var item = new ExportColumn();
            item.Id = reader.GetFieldValue<int>($"{columnNamePrefix}id");
            item.ColumnName= reader.GetFieldValue<string>($"{columnNamePrefix}column_name");
            item.HelperName = reader.GetFieldValue<string>($"{columnNamePrefix}helper_name");
            item.ParameterName = reader.GetFieldValue<string>($"{columnNamePrefix}parameter_name");
            item.DataSourceFieldName=reader.GetFieldValue<string>($"{columnNamePrefix}data_source_field_name");
            // The tinyint column is read as byte? and cast to the nullable enum, so a database
            // NULL stays null. Any stored number becomes the enum value with that underlying
            // number.
            item.DataSourceType =(AdvancedExportDataSourceType?) reader.GetFieldValue<byte?>($"{columnNamePrefix}data_source_type");
            item.SupplementBaseTypeId = reader.GetFieldValue<int?>($"{columnNamePrefix}supplement_base_type_id");
            item.Expression = reader.GetFieldValue<string>($"{columnNamePrefix}expression");
            item.IsLineToBeProcessExpression = reader.GetFieldValue<string>($"{columnNamePrefix}is_line_to_be_processed_expression");
            // Handled the same way as data_source_type: a nullable tinyint cast to the nullable
            // SpecialColumnValue enum.
            item.SpecialValue = (SpecialColumnValue?)reader.GetFieldValue<byte?>($"{columnNamePrefix}special_value");
            item.Format = reader.GetFieldValue<string>($"{columnNamePrefix}format");
            item.ExportCode = reader.GetFieldValue<string>($"{columnNamePrefix}export_code");
            item.GroupName = reader.GetFieldValue<string>($"{columnNamePrefix}group_name");
            item.IsSystem = reader.GetFieldValue<bool>($"{columnNamePrefix}is_system");
            return item;
        }





        /// <summary>
        /// The sys.columns check lets this run any number of times; the column is added only when
        /// it is absent. It is added as NULL so existing rows need no value.
        /// </summary>
        public static void UpdateTable1(SqlCommand sqlCmd)
        {
            var sql = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_line_to_be_processed_expression' AND Object_ID = Object_ID(N't_export_column'))
                BEGIN
                    alter table t_export_column 
                        add is_line_to_be_processed_expression varchar(400) NULL;

                END;
               ";
            // This replaces any CommandText already on the command. The caller supplies the
            // command's connection and any transaction.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }


        /// <summary>
        /// The table is created only when no user table with this name exists, so rerunning the
        /// script leaves an existing table and its data untouched. The default of 0 on is_system
        /// applies only to inserts that omit the column, which Save never does.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            var sql = $@"
IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_export_column') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin 
            CREATE TABLE [t_export_column](
	            [id] [int] IDENTITY(1,1) NOT NULL,
	            [column_name] [nvarchar](100) NOT NULL,
	            [helper_name] [nvarchar](100) NULL,
	            [parameter_name] [varchar](100) NULL,
	            [data_source_field_name] [varchar](100) NULL,
	            [data_source_type] [tinyint] NULL,
	            [supplement_base_type_id] [int] NULL,
	            [expression] [varchar](400) NULL,
                [special_value] [tinyint] NULL,
	            [format] [varchar](100) NULL,
	            [export_code] [varchar](100) NULL,
	            [group_name] [nvarchar](100) NULL,
	            [is_system] [bit] NOT NULL,
             CONSTRAINT [PK_t_export_column] PRIMARY KEY CLUSTERED 
            (
	            [id] ASC
            )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
            ) ON [PRIMARY]
            ALTER TABLE [t_export_column] ADD  CONSTRAINT [DF_t_export_column_is_system]  DEFAULT ((0)) FOR is_system


END
                    ";
            // Like UpdateTable1, this overwrites the command's text and runs it on whatever
            // connection and transaction the caller set.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
