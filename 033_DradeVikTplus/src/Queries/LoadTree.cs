/*
 * Loads the contents of a user's tree: active vehicles and drivers under a parent-list prefix, the
 * cards of one driver, and the rows of the group tree view. Vehicles and drivers go through
 * DataStoreService and the item-set classes, with a SQL condition built by GetParentListCondition.
 * Cards and tree rows use parameterised SQL with the 300-second Timeout. GetGroupTreeView then
 * rewrites the names of driver-card, vehicle and company-card nodes into formatted identification
 * text. Each method opens and disposes its own connection from the stored connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.SqlBuilder;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Queries
{
    public class LoadTree
    {
        /// <summary>
        /// Command timeout in seconds for the commands built directly in this class.
        /// </summary>
        internal const int Timeout = 300;
        internal readonly string ConnectionString;

        public LoadTree(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Returns only vehicles whose IsActive is true. Inactive rows are loaded and then dropped
        /// here. The rows are read after the connection's using block ends, from the
        /// DataRowCollection held in the list.
        /// </summary>
        public List<VehicleItem> GetVehicles(long userId, string parentList)
        {
            DataStoreService dss = new DataStoreService(ConnectionString, true);
            List<VehicleItem> vehicleItems = new List<VehicleItem>();
            List<DataRowCollection> dataRowCollectionList = new List<DataRowCollection>();
            using (SqlConnection sqlConnection = dss.GetSqlConnection(60))
            {
                // int.Parse inside GetParentListCondition throws FormatException if any non-empty
                // comma part is not an integer, before any query runs.
                string whereCondition = GetParentListCondition(parentList);
                FilterCondition fc = new FilterCondition(true) { SqlCondition = whereCondition };
                dataRowCollectionList.Add(new VehicleItemSet(false, fc, userId, sqlConnection, true).Rows);
            }
            foreach (DataRowCollection dataRowCollection in dataRowCollectionList)
            {
                for (int index = 0; index < dataRowCollection.Count; ++index)
                {
                    VehicleItem item = new VehicleItem(dataRowCollection[index]);
                    if (item.IsActive)
                    {
                        vehicleItems.Add(item);
                    }
                }
            }
            return vehicleItems;
        }


        /// <summary>
        /// Converts each DriverItem from GetDriverItems into a Driver, keeping the order. No
        /// IsActive filter is applied here; the flag is carried into Driver.Active.
        /// </summary>
        public List<Driver> GetDrivers(long userId, string parentList)
        {
            List<DriverItem> driversItem = GetDriverItems(userId, parentList);
            List<Driver> drivers = new List<Driver>();
            foreach (DriverItem driverItem in driversItem)
            {
                Driver driver = DriverItemToDriver(driverItem);
                drivers.Add(driver);
            }
            return drivers;
        }

        /// <summary>
        /// Applies the same parent-list condition as GetVehicles. The items are copied into a new
        /// list while the connection is still open.
        /// </summary>
        public List<DriverItem> GetDriverItems(long userId, string parentList)
        {
            DataStoreService dss = new DataStoreService(ConnectionString, true);
            List<DriverItem> driverItems = new List<DriverItem>();
            using (SqlConnection sqlConnection = dss.GetSqlConnection(60))
            {
                FilterCondition filterCondition = new FilterCondition(true) { SqlCondition = GetParentListCondition(parentList) };
                DriverItemSet d = new DriverItemSet(userId, false, filterCondition, sqlConnection, true);
                driverItems.AddRange(d.DriversItems);
            }
            return driverItems;
        }

        /// <summary>
        /// Builds a LIKE clause on parentlist. Null, empty or whitespace input gives '%', which
        /// matches every row. Otherwise the input is split on commas, empty parts are dropped, and
        /// each part is parsed as int and rejoined, with ",%" appended. For example, "12,, 34"
        /// gives " parentlist like N'12,34,%' ", since int.Parse accepts surrounding spaces. An
        /// input of only commas gives N',%'. A non-numeric part throws FormatException.
        /// </summary>
        public static string GetParentListCondition(string parentList)
        {
            if (string.IsNullOrWhiteSpace(parentList))
            {
                return " parentlist like N'%' ";
            }
            return " parentlist like N'" + string.Join(",", parentList.Split(',').Where((x => !string.IsNullOrEmpty(x))).Select(int.Parse).ToArray()) + ",%' ";
        }

        /// <summary>
        /// HasNoData is "***" when ReferenceCount is zero or negative, and empty otherwise.
        /// NodeType is always the literal "Driver".
        /// </summary>
        private Driver DriverItemToDriver(DriverItem driverItem)
        {
            Driver driver = new Driver()
            {
                GroupId = driverItem.Groupid,
                DriverId = driverItem.IxDriver,
                Active = driverItem.IsActive,
                FirstName = driverItem.FirstName,
                LastName = driverItem.SurName,
                NodeType = "Driver",
                HasNoData = driverItem.ReferenceCount > 0 ? "" : "***"
            };
            return driver;
        }
        /// <summary>
        /// Returns one DriverCard per identification row whose actuator is this driver, or an empty
        /// list when there are none. The id is sent as a parameter.
        /// </summary>
        public List<DriverCard> GetDriverCard(long id)
        {
            List<DriverCard> cardItems = new List<DriverCard>();
            StringBuilder sql = new StringBuilder();
            // id is read as int, ix_driver and groupid as long, so their SQL types must be int and
            // bigint, or GetFieldValue throws.
            sql.Append("select  ids.id, d.ix_driver,d.groupid,ids.barredsince, ids.validfrom,ids.validuntil,ids.ix_identification,ids.id_name, d.name_card,ids.ix_identification,  d.id_card ");
            sql.Append("from t_actuators_ids ids ");
            sql.Append("inner join t_drivers d on d.ix_driver = ids.actuator ");
            sql.Append("  where d.ix_driver = @id ");
            DataStoreService dss = new DataStoreService(ConnectionString, true);
            using (SqlConnection conn = dss.GetSqlConnection(60))
            {
                using (SqlCommand cmd = new SqlCommand(sql.ToString(), conn))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.CommandTimeout = Timeout;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                DriverCard cardItem = new DriverCard()
                                {
                                    DriverCardId = reader.GetFieldValue<int>("id"),
                                    DriverId = reader.GetFieldValue<long>("ix_driver"),
                                    GroupId = reader.GetFieldValue<long>("groupid"),
                                    Name = reader.GetFieldValue<string>("name_card"),
                                    ValidFrom = reader.GetFieldValue<DateTime?>("validfrom"),
                                    ValidUntil = reader.GetFieldValue<DateTime?>("validuntil"),
                                    BarredSince = reader.GetFieldValue<DateTime?>("barredsince"),
                                    IdentityNumber = reader.GetFieldValue<string>("ix_identification"),
                                    IdentityCard = reader.GetFieldValue<string>("id_card"),
                                    NodeType = TachoNodeType.DriverCard.ToString()
                                };
                                cardItems.Add(cardItem);
                            }
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
            return cardItems;
        }


        /// <summary>
        /// showInactive and showWithoutData shape the SQL text from BuilderSql. Every other
        /// argument is sent as a named parameter, so the generated SQL is expected to use those
        /// names.
        /// </summary>
        public List<GroupTreeView> GetGroupTreeView(long userId, bool showInactive, bool showWithoutData, bool onlyGroup, bool forReport, bool forExport, string driverGroupName, string vehicleGroupName, string companyGroupName, string dateFormatCulture, DateTime lastEventFromDriverCard, int numberOfDrivers)
        {
            List<GroupTreeView> treeViews = new List<GroupTreeView>();
            string sql = BuilderSql.GetGroupTreeView(showInactive, showWithoutData);
            DataStoreService dss = new DataStoreService(ConnectionString, true);

            using (SqlConnection conn = dss.GetSqlConnection(60))
            {
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@userId", userId);
                    cmd.Parameters.AddWithValue("@driverStr", driverGroupName);
                    cmd.Parameters.AddWithValue("@vehicleStr", vehicleGroupName);
                    cmd.Parameters.AddWithValue("@companyStr", companyGroupName);
                    cmd.Parameters.AddWithValue("@dateFormatCulture", dateFormatCulture);
                    cmd.Parameters.AddWithValue("@onlyGroup", onlyGroup);
                    cmd.Parameters.AddWithValue("@forReport", forReport);
                    cmd.Parameters.AddWithValue("@forExport", forExport);
                    cmd.Parameters.AddWithValue("@lastEventFromDriverCard", lastEventFromDriverCard);
                    cmd.Parameters.AddWithValue("@numberOfDrivers", numberOfDrivers);
                    cmd.CommandTimeout = Timeout;
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                // Each row becomes a GroupTreeView with short property names. The
                                // bit columns hasChild, outOfLic and dataLic are turned into 1 or
                                // 0.
                                treeViews.Add(new GroupTreeView
                                {
                                    Id = reader.GetFieldValue<string>("id"),
                                    Pi = reader.GetFieldValue<string>("pid"),
                                    Na = reader.GetFieldValue<string>("name"),
                                    Nt = reader.GetFieldValue<string>("icon"),
                                    Hc = reader.GetFieldValue<bool>("hasChild") ? 1 : 0,
                                    Ol = reader.GetFieldValue<bool>("outOfLic") ? 1 : 0,
                                    Dl = reader.GetFieldValue<bool>("dataLic") ? 1 : 0,
                                    Pl = reader.GetFieldValue<string>("parentList"),
                                    Fp = reader.GetFieldValue<string>("fullpath")
                                });
                            }
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
            }
            // Only nodes whose icon is DC1, VT1 or CC1 are post-processed; all other names stay as
            // the query returned them.
            foreach (var val in treeViews.Where(x => x.Nt == "DC1" || x.Nt == "VT1" || x.Nt == "CC1"))
            {
                if (val.Nt == "DC1")
                {
                    // For a name like "Anna [ABC]", bracket is 5 and actId is "ABC". Its ASCII
                    // bytes go to CreateDeep, and the result is "Anna [" plus the formatted id
                    // plus "]". Without a '[', bracket is -1, so the whole name is used as the id
                    // and replaced by the formatted text alone. Exceptions in this branch are not
                    // caught.
                    int bracket = val.Na.IndexOf('[');
                    string actId = val.Na.Substring((bracket + 1)).Replace("]", "");
                    var idBytes = Encoding.ASCII.GetBytes(actId);
                    ActuatorsIdentifications act = ActuatorsIdentifications.CreateDeep(idBytes);
                    val.Na = val.Na.Substring(0, (bracket + 1)) + act.IdentificationFormattedString + (bracket >= 0 ? "]" : "");
                }
                else if (val.Nt == "VT1")
                {
                    try
                    {
                        // The name is converted and parsed as a vehicle registration. Any
                        // exception leaves the original name in place.
                        val.Na = new VehicleRegistrationIdentification(new BsBufferItem(EventSourceIdentificationUtils.Convert(val.Na))).ToString();
                    }
                    catch
                    {
                    }
                }
                else if (val.Nt == "CC1")
                {
                    try
                    {
                        // The company-card name is formatted and the ReferenceTypes.CompanyCard
                        // prefix with its comma is removed. On failure the original name stays.
                        val.Na = ActuatorsIdentifications.IdentificationToFormattedString(val.Na, true).Replace(ReferenceTypes.CompanyCard + ",", "");
                    }
                    catch
                    {
                    }
                }

            }
            return treeViews;
        }
    }
}
