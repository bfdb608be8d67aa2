/*
 * Builds and extends the report configuration tables as SQL batches run on a command the upgrader
 * supplies. Each step checks the catalog before creating or altering anything, so repeating a step
 * leaves the schema as it is. TableUpdate1 alters t_report_config_settings and so needs
 * TableCreate to have run before it.
 */
using System.Data.SqlClient;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The report configurations (GaltaFen.DataContract.TachoGroups.ReportConfig) in t_report_config and
    /// their settings (ReportConfigSettings) in t_report_config_settings. Only the table steps the
    /// upgrader (013) runs are here.
    /// </summary>
    public static class ReportConfigLoader
    {
        /// <summary>
        /// Creates both tables when missing; a configuration's settings go with it.
        /// </summary>
        public static void TableCreate(SqlCommand sqlCmd)
        {
            // The two IF blocks are independent: an existing t_report_config does not stop a
            // missing settings table from being created. t_report_config is created first because
            // the settings foreign key references it. The settings key allows each setting_name at
            // most once per configuration.
            sqlCmd.CommandText = @"
                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_report_config') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE [t_report_config](
                        [id] [int] IDENTITY(1,1) NOT NULL,
                        [name] [nvarchar](200) NOT NULL,
                        [report_name] [nvarchar](200) NULL,
                        [report_number] [int] NOT NULL,
                     CONSTRAINT [PK_t_report_config] PRIMARY KEY CLUSTERED ([id] ASC)
                    ) ON [PRIMARY]
                END;

                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_report_config_settings') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE [t_report_config_settings](
                        [report_config_id] [int] NOT NULL,
                        [setting_name] [nvarchar](200) NOT NULL,
                        [custom_label] [nvarchar](200) NULL,
                        [is_visible] [bit] NOT NULL,
                        [is_summary] [bit] NOT NULL,
                     CONSTRAINT [PK_t_report_config_settings] PRIMARY KEY CLUSTERED ([report_config_id] ASC, [setting_name] ASC)
                    ) ON [PRIMARY];

                    ALTER TABLE [t_report_config_settings] WITH CHECK ADD CONSTRAINT [FK_t_report_config_settings_t_report_config] FOREIGN KEY([report_config_id])
                    REFERENCES [t_report_config] ([id]) ON DELETE CASCADE;
                END;
            ";
            // Only this call runs the batch; the connection and any transaction belong to the
            // command the caller passed.
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds the settings' report grid flag and the infringement advising options (the nested
        /// InfringementAdvisingReportSettings, stored as text).
        /// </summary>
        public static void TableUpdate1(SqlCommand sqlCmd)
        {
            // A NOT NULL column added to a table with existing rows needs the default constraint,
            // which gives those rows 0. The advising settings column is nullable, so rows stored
            // before it existed read null.
            sqlCmd.CommandText = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_report_grid_param' AND Object_ID = Object_ID(N't_report_config_settings'))
                    ALTER TABLE t_report_config_settings ADD is_report_grid_param bit NOT NULL CONSTRAINT DF_t_report_config_settings_is_report_grid_param DEFAULT (0);
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'infringement_advising_report_settings' AND Object_ID = Object_ID(N't_report_config_settings'))
                    ALTER TABLE t_report_config_settings ADD infringement_advising_report_settings nvarchar(max) NULL;
            ";
            // If t_report_config_settings does not exist yet, the column checks find nothing and
            // the ALTER statements fail, so TableCreate must come first.
            sqlCmd.ExecuteNonQuery();
        }
    }
}
