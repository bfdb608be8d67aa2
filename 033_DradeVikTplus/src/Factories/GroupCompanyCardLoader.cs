/*
 * Creates the table of group company card links only when it is missing, as a single SQL batch run
 * on a command the caller supplies. Running it again changes nothing.
 */
using System.Data.SqlClient;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The company cards linked to a group (GaltaFen.DataContract.TachoGroups.GroupCompanyCard), one row
    /// per group and card number. Only the upgrader's table step is here.
    /// </summary>
    public static class GroupCompanyCardLoader
    {
        /// <summary>
        /// The same name goes into the existence check, the table and the names of both
        /// constraints, so changing it renames all of them.
        /// </summary>
        public const string TableName = "t_group_company_cards";

        public static void TableCreate(SqlCommand sqlCmd)
        {
            // The composite key lets a card number appear once per group while still being linked
            // to several groups. The cascading foreign key removes a group's card rows when its
            // t_groups row is deleted, so t_groups must exist first.
            sqlCmd.CommandText = $@"
                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N'{TableName}') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE [{TableName}](
                        [{GroupCompanyCard.GroupIdColumn}] [bigint] NOT NULL,
                        [{GroupCompanyCard.CompanyCardNumberColumn}] [varchar](30) NOT NULL,
                     CONSTRAINT [PK_{TableName}] PRIMARY KEY CLUSTERED ([{GroupCompanyCard.GroupIdColumn}] ASC, [{GroupCompanyCard.CompanyCardNumberColumn}] ASC)
                    ) ON [PRIMARY];

                    ALTER TABLE [{TableName}] WITH CHECK ADD CONSTRAINT [FK_{TableName}_t_groups] FOREIGN KEY([{GroupCompanyCard.GroupIdColumn}])
                    REFERENCES [t_groups] ([ix_group]) ON DELETE CASCADE;
                END;
            ";
            sqlCmd.ExecuteNonQuery();
        }
    }
}
