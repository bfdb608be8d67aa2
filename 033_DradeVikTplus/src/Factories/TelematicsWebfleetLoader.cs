/*
 * Creates, when absent, the two tables that record the Webfleet download's progress: one row per
 * vehicle by VIN with its last activity time, and one row per driver card by number and country
 * with its last download time.
 */
using System.Data.SqlClient;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// What the Webfleet (TachoShare) download has fetched so far: the vehicles
    /// (GaltaFen.DataContract.TachoGroups.TelematicsWebfleetVehicle) and driver cards
    /// (TelematicsWebfleetDriver) with the time of their last data. Only the upgrader's table step is here.
    /// </summary>
    public static class TelematicsWebfleetLoader
    {
        /// <summary>
        /// Each table is created only when sysobjects has no user table of that name, so the step
        /// can run on every upgrade and leaves existing tables and rows alone. The ids are identity
        /// columns numbered by SQL Server, and vin, or card number with country, is not declared
        /// unique.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = @"
                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_telematics_webfleet_vehicles') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE [t_telematics_webfleet_vehicles](
                        [id] [int] IDENTITY(1,1) NOT NULL,
                        [vin] [varchar](30) NOT NULL,
                        [last_activity_date] [datetime] NULL,
                     CONSTRAINT [PK_t_telematics_webfleet_vehicles] PRIMARY KEY CLUSTERED ([id] ASC)
                    ) ON [PRIMARY]
                END;

                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_telematics_webfleet_drivers') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE [t_telematics_webfleet_drivers](
                        [id] [int] IDENTITY(1,1) NOT NULL,
                        [card_number] [varchar](30) NOT NULL,
                        [card_country] [tinyint] NOT NULL,
                        [last_download_date] [datetime] NULL,
                     CONSTRAINT [PK_t_telematics_webfleet_drivers] PRIMARY KEY CLUSTERED ([id] ASC)
                    ) ON [PRIMARY]
                END;
            ";
            sqlCmd.ExecuteNonQuery();
        }
    }
}
