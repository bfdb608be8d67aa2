/*
 * Maps the data-contract objects for groups, drivers, driver cards, vehicles, vehicle units and
 * company cards onto the DradeVik.Tplus data layer, and back. Most public methods build their own
 * DataStoreService from the stored connection string and open short-lived connections to run the
 * GroupItemSet, DriverItemSet, VehicleItemSet or company-card access checks before reading or
 * writing. Input that cannot be valid raises ArgumentException. A failed access check returns -1,
 * false or null, depending on the return type. Driver and vehicle reads reuse GroupGet to fill
 * their inherited and parent setting values, and saves and moves go through shared private helpers
 * that keep linked-group rows out of the primary group. The connection string is the only state
 * the methods share, so calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Import;
using GaltaFen.DataContract.Import.Enums;
using TH = GaltaFen.DataContract.TachoGroups;
using Driver = GaltaFen.DataContract.Driver;
using Vehicle = GaltaFen.DataContract.Vehicle;
using GaltaFen.DataContract.Notification;
using System.Data.SqlClient;
using GaltaFen.DataContract.Enums;
using System.Web;

namespace DradeVik.TPlus.Wrapper.Dss
{
    /// <summary>
    /// Stateless facade over the Tplus data store. Every call creates fresh store, loader and
    /// connection objects, so one instance can serve any number of calls one after another.
    /// </summary>
    public class DbWrapper
    {
        #region Private

        /// <summary>
        /// Set once in the constructor and handed to every DataStoreService, loader and helper
        /// wrapper this class creates.
        /// </summary>
        private readonly string _connectionString;

        #endregion

        public DbWrapper(string connectionString)
        {
            _connectionString = connectionString;
        }

        #region Drivers
        /// <summary>
        /// Delegates the whole query to LoadTree. The parentList string is passed through as is,
        /// with no parsing or checking here.
        /// </summary>
        public List<Driver> GetDrivers(long userId, string parentList)
        {
            return new DradeVik.Tplus.Queries.LoadTree(_connectionString).GetDrivers(userId, parentList);
        }
        #endregion
        #region Group


        /// <summary>
        /// Returns null both when the user lacks access and when the group view yields no row.
        /// Group id 0 skips the access check and goes straight to the view lookup. The result
        /// carries three layers of settings: the group's own columns, its inh_ columns, and the
        /// parent group's inh_ columns, which are loaded in a second query.
        /// </summary>
        public TachoGroup GroupGet(long groupId, long userId)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            DataRow dr;

            using (SqlConnection con = store.GetSqlConnection())
            {
                // The && short-circuits, so for groupId 0 CanAccess is never called and only the
                // view lookup decides whether a row is returned.
                if (groupId != 0 && !GroupItemSet.CanAccess(userId, groupId, con))
                {
                    return null;
                }
                // Reads the group's row while the access-check connection is still open; dr stays
                // usable after the using block because it is a detached DataRow.
                dr = GroupItemSet.GetGroupFromView(groupId, userId, con);
            }
            if (dr == null)
            {
                return null;
            }

            // Plain columns hold the group's own values, and the inh_ columns hold the matching
            // values read from the view under the inh_ prefix. Both sets are copied one to one
            // into the contract object.
            var group = new TachoGroup()
            {
                UserId = userId,
                GroupId = groupId,
                Name = dr.GetFieldValue<string>("name"),
                ParentId = dr.GetFieldValue<long>("parent"),
                FullPath = dr.GetFieldValue<string>("fullpath"),
                TariffModelId = dr.GetFieldValue<int>("tariffmodel"),
                LanguageId = dr.GetFieldValue<long>("lang"),
                LawId = dr.GetFieldValue<long>("law"),
                DriverCountryOfEstablishment = dr.GetFieldValue<TH.NationNumeric>("country_establishment_drivers"),
                VehicleCountryOfEstablishment = dr.GetFieldValue<TH.NationNumeric>("country_establishment_vehicles"),

                MilogBaseSalaryCent = dr.GetFieldValue<int>("milog_base_salary_cent"),
                MilogMinSalaryCent = dr.GetFieldValue<int>("milog_min_salary_cent"),
                MilogFlags = dr.GetFieldValue<int>("milog_flags"),
                InheritTariffModel = dr.GetFieldValue<int>("inh_tariffmodel"),
                InheritLanguage = dr.GetFieldValue<long>("inh_lang"),
                InheritLaw = dr.GetFieldValue<long>("inh_law"),
                InheritDriverCountryOfEstablishment = dr.GetFieldValue<TH.NationNumeric>("inh_country_establishment_drivers"),
                InheritVehicleCountryOfEstablishment = dr.GetFieldValue<TH.NationNumeric>("inh_country_establishment_vehicles"),

                InheritMilogBaseSalaryCent = dr.GetFieldValue<int>("inh_milog_base_salary_cent"),
                InheritMilogMinSalaryCent = dr.GetFieldValue<int>("inh_milog_min_salary_cent"),
                InheritMilogFlags = dr.GetFieldValue<int>("inh_milog_flags")
            };

            // A separate connection is opened for the parent lookup. If no parent row comes back,
            // every Parent* field of the result is simply left unset.
            using (SqlConnection con = store.GetSqlConnection())
            {
                // ParentId.Value is used directly here and again for the parent notification
                // groups, so this path expects the view to give every fetched group a non-null
                // parent column.
                var parenGroup = GroupItemSet.GetGroupFromView(group.ParentId.Value, userId, con);
                if (parenGroup != null)
                {
                    // Only the parent's inh_ columns are copied. The Parent* fields therefore hold
                    // what the parent itself resolves to, which is what this group would get if it
                    // had no value of its own.
                    group.ParentTariffModel = parenGroup.GetFieldValue<int>("inh_tariffmodel");
                    group.ParentLanguage = parenGroup.GetFieldValue<long>("inh_lang");
                    group.ParentLaw = parenGroup.GetFieldValue<long>("inh_law");
                    group.ParentDriverCountryOfEstablishment = parenGroup.GetFieldValue<TH.NationNumeric>("inh_country_establishment_drivers");
                    group.ParentVehicleCountryOfEstablishment = parenGroup.GetFieldValue<TH.NationNumeric>("inh_country_establishment_vehicles");

                    group.ParentMilogBaseSalaryCent = parenGroup.GetFieldValue<int>("inh_milog_base_salary_cent");
                    group.ParentMilogMinSalaryCent = parenGroup.GetFieldValue<int>("inh_milog_min_salary_cent");
                    group.ParentMilogFlags = parenGroup.GetFieldValue<int>("inh_milog_flags");
                }
            }


            // Notification groups are read through a separate wrapper built on the same connection
            // string: the group's own by groupId and its parent's by ParentId, both with the flag
            // false.
            var notificationGroupRepo = new global::TPlus.Wrapper.Notification.NotificationWrapper(_connectionString);
            group.NotificationGroups = notificationGroupRepo.GetNotificationGroups(groupId, false);
            group.ParentNotificationGroups = notificationGroupRepo.GetParentNotificationGroups(group.ParentId.Value, false);

            return group;
        }

        /// <summary>
        /// Creates or updates a group and returns its stored id, or -1 when access is denied. A
        /// GroupId of zero or more loads the existing row, while a negative GroupId builds a new
        /// Group entity. A group naming itself as its parent is rejected only for positive ids.
        /// After the group row is stored, its notification-group links are written from
        /// tachoGroup.NotificationGroups.
        /// </summary>
        public long GroupSave(TachoGroup tachoGroup, long userId)
        {
            if (tachoGroup == null // wrong object
                || string.IsNullOrWhiteSpace(tachoGroup.Name) // wrong parameter
                || (tachoGroup.GroupId > 0 && tachoGroup.GroupId == tachoGroup.ParentId)) // wrong value of parameter
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            // A GroupId of exactly 0 also takes the load path, so the id 0 is looked up in the
            // store rather than treated as new.
            var group = tachoGroup.GroupId >= 0 ? store.RetrieveGroupByPKSync(tachoGroup.GroupId) : new DradeVik.Tplus.Entities.Org.Group();

            using (var con = store.GetSqlConnection())
            {
                // For a new group (negative id) the rights are checked on the parent, with -1 used
                // when ParentId is null. For an existing group they are checked on the group
                // itself. For example, GroupId -1 with ParentId 12 checks group 12, while GroupId
                // 40 checks group 40 whatever its parent is.
                if (!GroupItemSet.CanAccess(userId, (tachoGroup.GroupId < 0) ? (tachoGroup.ParentId ?? -1) : tachoGroup.GroupId, con))
                {
                    return -1;
                }
            }
            // The parent is only taken from the input when creating; updates keep the stored
            // parent, so re-parenting must go through GroupMove.
            if (tachoGroup.GroupId < 0)
            {
                group.Parent = tachoGroup.ParentId.GetValueOrDefault();
            }
            group.Name = tachoGroup.Name;
            // Null tariff model, language and law become 0 through GetValueOrDefault, while the
            // two country fields are copied as they stand, nulls included.
            group.Tariffmodel = tachoGroup.TariffModelId.GetValueOrDefault();
            group.Lang = tachoGroup.LanguageId.GetValueOrDefault();
            group.Law = tachoGroup.LawId.GetValueOrDefault();
            group.CountryOfEstablishmentForDrivers = tachoGroup.DriverCountryOfEstablishment;
            group.CountryOfEstablishmentForVehicles = tachoGroup.VehicleCountryOfEstablishment;


            // A null Milog salary is stored as -1 rather than 0, so 0 stays a real amount. For
            // example, null base salary is stored as -1, while 2500 stays 2500. Null flags, by
            // contrast, become 0.
            group.MilogBaseSalaryCent = tachoGroup.MilogBaseSalaryCent.HasValue ? tachoGroup.MilogBaseSalaryCent.Value : -1;
            group.MilogMinSalaryCent = tachoGroup.MilogMinSalaryCent.HasValue ? tachoGroup.MilogMinSalaryCent.Value : -1;
            group.MilogFlags = tachoGroup.MilogFlags.GetValueOrDefault();

            // The saved entity's IxGroup is the id used for the notification links below and for
            // the return value, which matters for new groups whose id is only known after storing.
            var saved = store.StoreGroupSync(group);

            //Notification Groups
            var notificationGroups = tachoGroup.NotificationGroups.Select(x => new GroupNotificationGroup { GroupId = saved.IxGroup, NotificationGroupId = x.Id });
            var notificationGroupRepo = new global::TPlus.Wrapper.Notification.NotificationWrapper(_connectionString);
            notificationGroupRepo.SaveGroupNotificationGroups(notificationGroups, saved.IxGroup);

            return saved.IxGroup;
        }
        #region move group
        /// <summary>
        /// Re-parents an existing group and returns its id, or -1 when access is denied. The input
        /// must name a nonzero group and a parent different from the group, and the stored row must
        /// exist under a different parent than the requested one; otherwise ArgumentException is
        /// thrown. Rights are needed on the group, on the new parent and on the current parent.
        /// </summary>
        public long GroupMove(TachoGroup tachoGroup, long userId)
        {
            if (tachoGroup == null // wroneg object
                || tachoGroup.GroupId == 0 //wrong group id
                || tachoGroup.ParentId < 0 //wrong parent id
                || tachoGroup.GroupId == tachoGroup.ParentId) //wrong parameters
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            Group gr = store.RetrieveGroupByPKSync(tachoGroup.GroupId);
            if (gr == null // cannot load group
                || gr.IxGroup != tachoGroup.GroupId // not matching
                || tachoGroup.ParentId == gr.Parent) // already in new parents
            {
                throw new ArgumentException();
            }

            using (var con = store.GetSqlConnection())
            {
                if (!GroupItemSet.CanAccess(userId, tachoGroup.GroupId, con)) // rights for source group
                {
                    return -1;
                }
                // Null parents are checked as -1 on both sides, so the outcome depends on how
                // CanAccess answers for that id.
                if (!GroupItemSet.CanAccess(userId, tachoGroup.ParentId ?? -1, con)) // rights for new parent
                {
                    return -1;
                }
                if (!GroupItemSet.CanAccess(userId, gr.Parent ?? -1, con)) // rights for source parent
                {
                    return -1;
                }
            }
            // A null ParentId would become 0 here, but only after the access checks above have
            // passed for -1.
            gr.Parent = tachoGroup.ParentId.GetValueOrDefault();
            var unit = store.StoreGroupSync(gr);
            return unit.IxGroup;
        }

        #endregion

        #region delete group
        /// <summary>
        /// Deletes a group after the same input checks as GroupMove, except that the given ParentId
        /// must equal the stored parent. This acts as a consistency check that the caller's copy
        /// still describes the stored group. Bad input throws ArgumentException, a denied access
        /// check returns false, and success returns true.
        /// </summary>
        public bool GroupDelete(TachoGroup tachoGroup, long userId)
        {
            if (tachoGroup == null // wroneg object
                || tachoGroup.GroupId == 0 //wrong group id
                || tachoGroup.ParentId < 0 //wrong parent id
                || tachoGroup.GroupId == tachoGroup.ParentId) //wrong parameters
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            Group gr = store.RetrieveGroupByPKSync(tachoGroup.GroupId);
            if (gr == null // cannot load group
                || gr.IxGroup != tachoGroup.GroupId // not matching
                || tachoGroup.ParentId != gr.Parent) // not same parent
            {
                throw new ArgumentException();
            }

            using (var con = store.GetSqlConnection())
            {
                if (!GroupItemSet.CanAccess(userId, tachoGroup.GroupId, con)) // rights
                {
                    return false;
                }
            }
            // Because of the equality check above, this re-assigns the parent the row already has.
            // A null stored and given parent becomes 0 on the entity passed to DeleteGroupSync.
            gr.Parent = tachoGroup.ParentId.GetValueOrDefault();
            store.DeleteGroupSync(gr);
            return true;
        }
        #endregion

        /// <summary>
        /// Flattens the user's group filter entries into TachoGroupBase items. The entry's Value
        /// becomes FullPath, and the parent list is cut out of its SqlCondition. A null filter list
        /// gives an empty result rather than null.
        /// </summary>
        public List<TachoGroupBase> GroupGetList(long userId)
        {
            List<TachoGroupBase> groups = new List<TachoGroupBase>();
            var tbl = new List<EntityFilter>();
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (var con = store.GetSqlConnection())
            {
                // The null passed here is handed straight to GetGroupFilter, and tbl is replaced
                // by whatever list comes back.
                tbl = GroupItemSet.GetGroupFilter(userId, null, con);
            }

            tbl?.ForEach(delegate (EntityFilter groupItem)
            {
                groups.Add(new TachoGroupBase()
                {
                    GroupId = groupItem.GroupId,
                    ParentId = groupItem.GroupParentId,
                    Name = groupItem.GroupName,
                    FullPath = groupItem.Value,
                    ParentList = ExtractParentList(groupItem.SqlCondition)
                });
            });

            return groups;
        }

        /// <summary>
        /// Returns the text from the first '0' character up to, but not including, the next '%'
        /// after it. For example, "p LIKE '0.3.17.%'" gives "0.3.17.". If c has no '0', start is -1
        /// and IndexOf throws ArgumentOutOfRangeException. If a '0' has no '%' after it, stop is -1
        /// and Substring throws.
        /// </summary>
        private string ExtractParentList(string c)
        {
            int start = c.IndexOf('0');
            int stop = c.IndexOf('%', start);
            return c.Substring(start, stop - start);
        }

        /// <summary>
        /// Delegates the tree query to LoadTree, passing every filter, label, culture and limit
        /// argument through unchanged.
        /// </summary>
        public List<GroupTreeView> GetGroupTreeView(long userId, bool showInactive, bool showWithoutData,
            bool onlyGroup, bool forReport, bool forExport, string driverGroupName, string vehicleGroupName,
            string companyGroupName, string dateFormatCulture, DateTime lastEventFromDriverCard, int numberOfDrivers)
        {
            return new DradeVik.Tplus.Queries.LoadTree(_connectionString).GetGroupTreeView(userId, showInactive, showWithoutData,
                onlyGroup, forReport, forExport, driverGroupName, vehicleGroupName, companyGroupName,
                dateFormatCulture, lastEventFromDriverCard, numberOfDrivers);
        }

        /// <summary>
        /// Moves all drivers from one group to another through MasterDataDetails. Both groups must
        /// exist and differ, or ArgumentException is thrown, and the user needs rights on both, or
        /// -1 is returned. On success it returns the id of the destination group, because gr is
        /// reassigned to the second lookup.
        /// </summary>
        public long MoveDrivers(long originalGroupId, long newGroupId, long userId)
        {
            if (originalGroupId == newGroupId)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            Group gr = store.RetrieveGroupByPKSync(originalGroupId);
            if (gr == null)
            {
                throw new ArgumentException();
            }

            gr = store.RetrieveGroupByPKSync(newGroupId);
            if (gr == null)
            {
                throw new ArgumentException();
            }

            using (var con = store.GetSqlConnection())
            {
                if (!GroupItemSet.CanAccess(userId, originalGroupId, con))
                {
                    return -1;
                }
                if (!GroupItemSet.CanAccess(userId, newGroupId, con))
                {
                    return -1;
                }
            }

            MasterDataDetails masterDataTransfer = new MasterDataDetails(_connectionString);

            masterDataTransfer.MoveDrivers(originalGroupId, newGroupId);

            return gr.IxGroup;
        }

        /// <summary>
        /// Same pattern as MoveDrivers, applied to vehicles: existence and inequality checks throw,
        /// access failures return -1, and the destination group's id is returned.
        /// </summary>
        public long MoveVehicles(long originalGroupId, long newGroupId, long userId)
        {
            if (originalGroupId == newGroupId)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            Group gr = store.RetrieveGroupByPKSync(originalGroupId);
            if (gr == null)
            {
                throw new ArgumentException();
            }

            gr = store.RetrieveGroupByPKSync(newGroupId);
            if (gr == null)
            {
                throw new ArgumentException();
            }

            using (var con = store.GetSqlConnection())
            {
                if (!GroupItemSet.CanAccess(userId, originalGroupId, con))
                {
                    return -1;
                }
                if (!GroupItemSet.CanAccess(userId, newGroupId, con))
                {
                    return -1;
                }
            }

            MasterDataDetails masterDataTransfer = new MasterDataDetails(_connectionString);

            masterDataTransfer.MoveVehicles(originalGroupId, newGroupId);

            return gr.IxGroup;
        }

        /// <summary>
        /// Same pattern as MoveDrivers, applied to company cards: both groups must exist and
        /// differ, the user needs rights on both, and the destination group's id is returned.
        /// </summary>
        public long MoveCompanyCards(long originalGroupId, long newGroupId, long userId)
        {
            if (originalGroupId == newGroupId)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            Group gr = store.RetrieveGroupByPKSync(originalGroupId);
            if (gr == null)
            {
                throw new ArgumentException();
            }

            gr = store.RetrieveGroupByPKSync(newGroupId);
            if (gr == null)
            {
                throw new ArgumentException();
            }

            using (var con = store.GetSqlConnection())
            {
                if (!GroupItemSet.CanAccess(userId, originalGroupId, con))
                {
                    return -1;
                }
                if (!GroupItemSet.CanAccess(userId, newGroupId, con))
                {
                    return -1;
                }
            }

            MasterDataDetails masterDataTransfer = new MasterDataDetails(_connectionString);

            masterDataTransfer.MoveCompanyCards(originalGroupId, newGroupId);

            return gr.IxGroup;
        }
        #endregion

        #region Driver
        #region Get
        /// <summary>
        /// Returns null without loading anything when the user may not access the driver. Otherwise
        /// the entity is loaded by the id that DriverItem resolved, not the raw argument. The
        /// result is then filled with the driver's own settings, a comma-joined linked-group list,
        /// and the resolved values from the driver's primary group.
        /// </summary>
        public Driver DriverGet(long driverId, long userId)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);

            DriverItem driverItem;

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!DriverItemSet.CanAccess(userId, driverId, con))
                {
                    return null;
                }

                // DriverItem is read on the access-check connection and supplies both the entity
                // id and ReferenceCount; it must be built before the using block closes.
                driverItem = new DriverItem(userId, driverId, con);
            }

            var driver = store.RetrieveDriverByPKSync(driverItem.IxDriver);

            var result = new Driver()
            {
                DriverId = driver.IxDriver,
                GroupId = driver.Groupid,
                Active = driver.IsActive,
                LastName = driver.SurName,
                FirstName = driver.FirstName,

                PersonalId = driver.PersonalID,
                DriversLicense = driver.Drvlicnr,
                DriversLicenseIssuer = driver.Drvlicissuer,
                DriversLicenseExpiration = driver.Drvlicexpiry,
                DateStart = driver.StartDate,
                DateEnd = driver.EndDate,
                StartCalculation = driver.StartCalculation,
                SelfDriver = driver.SelfDriver,
                TargetTime = driver.TargetSeconds,
                SaldoIntern = driver.SaldoInternSeconds,
                SaldoVacation = driver.SaldoVacationSeconds,

                DateBirth = driver.DateBirth,
                Address = driver.Address1,
                PostCode = driver.PostalCode,
                Locale = driver.Locality,
                Mobile = driver.Mobile,
                Phone = driver.Phone,
                Email = driver.Email,
                Comment = driver.Comment,

                TariffModelId = driver.Tariffmodel,
                LanguageId = driver.Lang,
                LawId = driver.Law,
                NameOnCard = driver.CardName,

                ReferenceCount = driverItem.ReferenceCount,
                CountryOfEstablishment = driver.CountryOfEstablishment,

                MilogBaseSalaryCent = driver.MilogBaseSalaryCent,
                MilogMinSalaryCent = driver.MilogMinSalaryCent,
                MilogFlags = driver.MilogFlags
            };

            List<long> list = new List<long>();
            using (SqlConnection con = store.GetSqlConnection())
            {
                // Every row of the driver's group-link set adds its groupid to the list. The list
                // is joined with commas in row order without sorting, so three rows 7, 3 and 9
                // give "7,3,9". The vehicle path, by contrast, sorts.
                foreach (DataRow item in new DradeVik.Tplus.Data.DriverGroupSet(driverId, con).Rows)
                {
                    list.Add((long)item["groupid"]);
                }
            }
            result.LinkedGroupList = string.Join(",", list);

            // GroupGet is called with the fixed user id 2, not the caller's userId, and its result
            // is used without a null check.
            var tg = GroupGet(result.GroupId, 2);

            // Own values win only when positive (ids) or non-null (country and Milog). Otherwise
            // the group's inh_ value is used. For example, TariffModelId 0 with a group
            // inh_tariffmodel of 5 gives InheritTariffModel 5, while TariffModelId 8 gives 8.
            result.InheritTariffModel = result.TariffModelId > 0 ? result.TariffModelId : tg.InheritTariffModel;
            result.InheritLanguage = result.LanguageId > 0 ? result.LanguageId : tg.InheritLanguage;
            result.InheritLaw = result.LawId > 0 ? result.LawId : tg.InheritLaw;
            result.InheritCountryOfEstablishment = result.CountryOfEstablishment != null ? result.CountryOfEstablishment : tg.InheritDriverCountryOfEstablishment;
            result.InheritMilogBaseSalaryCent = result.MilogBaseSalaryCent != null ? result.MilogBaseSalaryCent : tg.InheritMilogBaseSalaryCent;
            result.InheritMilogMinSalaryCent = result.MilogMinSalaryCent != null ? result.MilogMinSalaryCent : tg.InheritMilogMinSalaryCent;
            result.InheritMilogFlags = result.MilogFlags != null ? result.MilogFlags : tg.InheritMilogFlags;

            // Parent* always shows the group's resolved value, so a caller can compare the
            // driver's effective setting with what it would inherit.
            result.ParentTariffModel = tg.InheritTariffModel;
            result.ParentLanguage = tg.InheritLanguage;
            result.ParentLaw = tg.InheritLaw;
            result.ParentCountryOfEstablishment = tg.InheritDriverCountryOfEstablishment;

            result.ParentMilogBaseSalaryCent = tg.InheritMilogBaseSalaryCent;
            result.ParentMilogMinSalaryCent = tg.InheritMilogMinSalaryCent;
            result.ParentMilogFlags = tg.InheritMilogFlags;

            return result;
        }
        #endregion Get

        #region Save
        /// <summary>
        /// Creates or updates a driver and returns the stored id, or -1 when access is denied or
        /// the personal id already exists elsewhere. A positive DriverId loads the existing entity,
        /// and any other id builds a new one through CreateDeep. Rights are needed on the driver,
        /// on the old group when the group changes, and on the target group when creating or
        /// changing group. After storing, the primary group is removed from the linked groups and
        /// the link set is rebuilt from LinkedGroupList.
        /// </summary>
        public long DriverSave(Driver driver, long userId)
        {
            // LastName is trimmed before the null-or-whitespace handling further down, so a null
            // LastName fails here with NullReferenceException rather than ArgumentException.
            if (driver == null
                || driver.GroupId < 0
                || driver.LastName.Trim().Length < 1)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            var entity = driver.DriverId > 0 ? store.RetrieveDriverByPKSync(driver.DriverId) : DradeVik.Tplus.Entities.Org.Driver.CreateDeep(driver.DriverId);

            // PersonalID is set before the checks because FindDuplicatePersonalId takes the
            // entity, so the duplicate lookup sees the incoming value.
            entity.PersonalID = string.IsNullOrWhiteSpace(driver.PersonalId) ? null : driver.PersonalId.Trim();

            using (SqlConnection giCon = store.GetSqlConnection())
            {
                if (driver.DriverId > 0 && !DriverItemSet.CanAccess(userId, driver.DriverId, giCon))
                {
                    return -1;
                }

                // Leaving the current group needs rights on it only for an existing driver whose
                // group actually changes.
                if (driver.DriverId > 0 && entity.Groupid != driver.GroupId && !GroupItemSet.CanAccess(userId, entity.Groupid, giCon))
                {
                    return -1;
                }

                // Joining the target group needs rights on it when the driver is new (id 0 or
                // less) or moves. An existing driver staying in its group skips this check.
                if ((driver.DriverId <= 0 || entity.Groupid != driver.GroupId) && !GroupItemSet.CanAccess(userId, driver.GroupId, giCon))
                {
                    return -1;
                }

                var duplicate = DriverItemSet.FindDuplicatePersonalId(entity, giCon);
                if (duplicate != null && duplicate.Rows.Count > 0)
                {
                    return -1;
                }
            }
            // Only negative ids get an empty card id. Id 0 also creates a new entity above but
            // skips this step.
            if (driver.DriverId < 0)
            {
                entity.SetNewCardWithID(new byte[0]);
            }
            entity.SurName = string.IsNullOrWhiteSpace(driver.LastName) ? null : driver.LastName.Trim();
            entity.FirstName = string.IsNullOrWhiteSpace(driver.FirstName) ? null : driver.FirstName.Trim();
            entity.Drvlicnr = string.IsNullOrWhiteSpace(driver.DriversLicense) ? null : driver.DriversLicense.Trim();
            entity.Drvlicissuer = string.IsNullOrWhiteSpace(driver.DriversLicenseIssuer) ? null : driver.DriversLicenseIssuer.Trim();
            // Null dates fall back to DateTime.MinValue or MaxValue clipped by CutToSqlLimits, so
            // open ranges are stored within the SQL date range. Only the end date defaults to the
            // maximum.
            entity.Drvlicexpiry = driver.DriversLicenseExpiration != null ? driver.DriversLicenseExpiration.Value : DateTimeExtension.CutToSqlLimits(DateTime.MinValue);
            entity.StartDate = driver.DateStart != null ? driver.DateStart.Value : DateTimeExtension.CutToSqlLimits(DateTime.MinValue);
            entity.EndDate = driver.DateEnd != null ? driver.DateEnd.Value : DateTimeExtension.CutToSqlLimits(DateTime.MaxValue);
            entity.StartCalculation = driver.StartCalculation != null ? driver.StartCalculation.Value : DateTimeExtension.CutToSqlLimits(DateTime.MinValue);
            entity.SelfDriver = driver.SelfDriver;
            entity.TargetSeconds = driver.TargetTime;
            entity.SaldoInternSeconds = driver.SaldoIntern;
            entity.SaldoVacationSeconds = driver.SaldoVacation;
            entity.DateBirth = driver.DateBirth;
            entity.Address1 = string.IsNullOrWhiteSpace(driver.Address) ? null : driver.Address.Trim();
            entity.PostalCode = string.IsNullOrWhiteSpace(driver.PostCode) ? null : driver.PostCode.Trim();
            entity.Locality = string.IsNullOrWhiteSpace(driver.Locale) ? null : driver.Locale.Trim();
            entity.Phone = string.IsNullOrWhiteSpace(driver.Phone) ? null : driver.Phone.Trim();
            entity.Mobile = string.IsNullOrWhiteSpace(driver.Mobile) ? null : driver.Mobile.Trim();
            entity.Email = string.IsNullOrWhiteSpace(driver.Email) ? null : driver.Email.Trim();
            // Line breaks are normalised to CRLF in two passes. "a\nb" becomes "a\r\nb". "a\r\nb"
            // first becomes "a\r\r\nb" and the second pass turns it back into "a\r\nb", so
            // existing CRLFs are not doubled.
            entity.Comment = string.IsNullOrWhiteSpace(driver.Comment) ? null : driver.Comment.Trim().Replace("\n", "\r\n").Replace("\r\r", "\r");
            entity.Groupid = driver.GroupId;
            entity.Tariffmodel = driver.TariffModelId.GetValueOrDefault();
            entity.Lang = driver.LanguageId.GetValueOrDefault();
            entity.Law = driver.LawId.GetValueOrDefault();

            entity.CountryOfEstablishment = driver.CountryOfEstablishment;
            // As with groups, a null Milog salary is stored as -1, and null flags become 0.
            entity.MilogBaseSalaryCent = driver.MilogBaseSalaryCent == null ? -1 : driver.MilogBaseSalaryCent.Value;
            entity.MilogMinSalaryCent = driver.MilogMinSalaryCent == null ? -1 : driver.MilogMinSalaryCent.Value;
            entity.MilogFlags = driver.MilogFlags.GetValueOrDefault();

            var saved = store.StoreDriverAndActuatorSync(entity);
            // Runs after the store so the new id exists. It removes any linked-group row for the
            // primary group, so the driver is not listed both as member and as link of the same
            // group.
            ProcessDriverLinkedGroups(saved.IxDriver, driver.GroupId);

            List<DriverGroup> driverGroups = new List<DriverGroup>();
            string groupList = driver.LinkedGroupList;
            if (groupList != null)
            {
                // Splits on commas and spaces and drops empty parts. Non-numeric parts and the
                // primary group are skipped. For example, "4, 7,x,9" with GroupId 4 yields links
                // to 7 and 9. A repeated id such as "7,7" yields two entries.
                string[] splitGroupList = groupList.Split(new char[2] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (splitGroupList != null)
                {
                    new List<string>(splitGroupList).ForEach(delegate (string item)
                    {
                        if (long.TryParse(item, out long linkedGroupId) && linkedGroupId != driver.GroupId)
                        {
                            driverGroups.Add(new DradeVik.Tplus.Entities.Org.DriverGroup
                            {
                                Driverid = saved.IxDriver,
                                Groupid = long.Parse(item)
                            });
                        }
                    });
                }
            }

            using (SqlConnection con = store.GetSqlConnection())
            {
                var dset = new DradeVik.Tplus.Data.DriverGroupSet(saved.IxDriver, con);
                // The links are sorted by group id before IntersectDriverGroup receives them,
                // together with a fresh connection string from the store. A null LinkedGroupList
                // leaves the list empty, and that empty list is still passed on.
                dset.IntersectDriverGroup(driverGroups.OrderBy(x => x.Groupid).ToList(), store.GetSqlConnectionString());
            }

            return saved.IxDriver;
        }

        #endregion Save

        #region Move 
        /// <summary>
        /// Changes an existing driver's primary group and returns its id, or -1 when access is
        /// denied. The driver must exist and the target group must differ from the current one,
        /// otherwise ArgumentException is thrown. Rights are checked on the driver, the target
        /// group and the current group. Only Groupid is changed before the entity is stored again.
        /// </summary>
        public long DriverMove(Driver driver, long userId)
        {
            if (driver == null || driver.GroupId < 0)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            var entity = store.RetrieveDriverByPKSync(driver.DriverId);
            if (entity == null
                || entity.IxDriver != driver.DriverId // source driver must exist
                || driver.GroupId == entity.Groupid) // group must be different
            {
                throw new ArgumentException();
            }

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!DriverItemSet.CanAccess(userId, driver.DriverId, con))
                {
                    return -1;
                }

                if (!GroupItemSet.CanAccess(userId, driver.GroupId, con))
                {
                    return -1;
                }

                if (!GroupItemSet.CanAccess(userId, entity.Groupid, con))
                {
                    return -1;
                }
            }

            entity.Groupid = driver.GroupId;
            var saved = store.StoreDriverAndActuatorSync(entity);
            // Drops a linked-group row for the new primary group, if one exists, so the driver is
            // not linked to the group it now belongs to.
            ProcessDriverLinkedGroups(saved.IxDriver, driver.GroupId);

            return saved.IxDriver;
        }
        #endregion

        #region group linking
        /// <summary>
        /// Deletes the driver-to-group link for the given pair only when DriverGroupExists finds
        /// it, and does nothing otherwise. It is called after every save or move of a driver.
        /// </summary>
        private void ProcessDriverLinkedGroups(long driverId, long groupId)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (DriverGroupSet.DriverGroupExists(new DriverGroup { Driverid = driverId, Groupid = groupId }, con))
                {
                    DriverGroupSet.DeleteDriverGroup(driverId, groupId, con);
                }
            }
        }

        /// <summary>
        /// Re-points one linked group of a driver from existingGroupId to newGroupId and returns
        /// the driver id, or -1 on denied access or a failed update. Any link the driver already
        /// had to the new group is removed first, so the update cannot produce a duplicate. When
        /// the new group is the driver's primary group, the old link is deleted and nothing is
        /// updated, because membership is already given by the primary group. Rights on
        /// existingGroupId are not checked here.
        /// </summary>
        public long DriverMoveLinking(long driverId, long existingGroupId, long newGroupId, long userId)
        {

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            var entity = store.RetrieveDriverByPKSync(driverId);
            if (entity == null)
            {
                throw new ArgumentException();
            }

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!DriverItemSet.CanAccess(userId, entity.IxDriver, con))
                {
                    return -1;
                }
                if (!GroupItemSet.CanAccess(userId, newGroupId, con))
                {
                    return -1;
                }
                if (DriverGroupSet.DriverGroupExists(new DriverGroup { Driverid = driverId, Groupid = newGroupId }, con))
                {
                    DriverGroupSet.DeleteDriverGroup(driverId, newGroupId, con);
                }
                if (entity.Groupid == newGroupId)
                {
                    DriverGroupSet.DeleteDriverGroup(driverId, existingGroupId, con);
                    return entity.IxDriver;
                }
            }
            // Runs outside the using block, on its own connection built from the connection
            // string, after the preparatory deletes have already been committed through con.
            if (!DriverGroupSet.UpdateDriverGroup(entity.IxDriver, existingGroupId, newGroupId, _connectionString))
            {
                return -1;
            }

            return entity.IxDriver;
        }

        #endregion

        #region Activate
        /// <summary>
        /// Sets the is_activ column through DriverUpdateColumns; returns false if access is denied
        /// or no row changed.
        /// </summary>
        public bool DriverActivate(long driverId, long userId)
        {
            return DriverUpdateColumns(driverId, userId, "is_activ = 1");
        }
        #endregion

        #region Deactivate
        public bool DriverDeactivate(long driverId, long userId)
        {
            return DriverUpdateColumns(driverId, userId, "is_activ = 0");
        }
        #endregion

        /// <summary>
        /// The columns text is handed to UpdateDrivers as a SET fragment, together with the driver
        /// id as a string. Returns true only when at least one row was updated, and false on denied
        /// access or zero rows.
        /// </summary>
        private bool DriverUpdateColumns(long driverId, long userId, string columns)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!DriverItemSet.CanAccess(userId, driverId, con))
                {
                    return false;
                }
                return DriverItemSet.UpdateDrivers(columns, driverId.ToString(), con) > 0;
            }
        }

        /// <summary>
        /// Counts drivers active since a cut-off that lies numberOfArchivingYears years before the
        /// current UTC time. For example, 2 years checks from two years ago until now. When the
        /// count exceeds numberOfDrivers, it returns Result true with both numbers; otherwise it
        /// returns a default DriverLimitExceeded. Equal counts are not over the limit.
        /// </summary>
        public DriverLimitExceeded GetDriverLimitExceeded(int numberOfArchivingYears, int numberOfDrivers)
        {
            DateTime lastEventFromDriverCard = DateTime.UtcNow.AddYears(-numberOfArchivingYears);
            
            int countOfActiveDrivers = GetGetCountOfActiveDriversForWebSubscription(lastEventFromDriverCard, false);
            if (countOfActiveDrivers > numberOfDrivers)
            {
                return new DriverLimitExceeded() {
                    Result = true,
                    ClassicCountOfDrivers = countOfActiveDrivers,
                    NumberOfDrivers = numberOfDrivers
                };
            }
            return new DriverLimitExceeded();
           
        }

        /// <summary>
        /// Uses the same cut-off and count as GetDriverLimitExceeded but always returns Result true
        /// with both numbers, whether or not the limit is exceeded.
        /// </summary>
        public DriverLimitExceeded GetDriverLimit(int numberOfArchivingYears, int numberOfDrivers)
        {
            DateTime lastEventFromDriverCard = DateTime.UtcNow.AddYears(-numberOfArchivingYears);
            
            int countOfActiveDrivers = GetGetCountOfActiveDriversForWebSubscription(lastEventFromDriverCard, false);
           
            return new DriverLimitExceeded()
            {
                Result = true,
                ClassicCountOfDrivers = countOfActiveDrivers,
                NumberOfDrivers = numberOfDrivers
            };


        }

        /// <summary>
        /// Passes both arguments through to MasterDataDetails. doNotCheckTimeRange is forwarded as
        /// given, and both callers above pass false.
        /// </summary>
        public int GetGetCountOfActiveDriversForWebSubscription(DateTime lastEventFromDriverCard, bool doNotCheckTimeRange)
        {
            MasterDataDetails masterDataTransfer = new MasterDataDetails(_connectionString);
            return masterDataTransfer.GetGetCountOfActiveDriversForWebSubscription(lastEventFromDriverCard, doNotCheckTimeRange);
        }

        #endregion Driver
        #region Driver Cards
        #region Get
        /// <summary>
        /// Returns null when the user may not access the driver, otherwise the driver's card
        /// identifications converted to DriverCard. ReferenceTypesFilters.All is passed to the
        /// loader. The identifications are loaded before the access check, but the list is only
        /// returned after the check passes.
        /// </summary>
        public List<DriverCard> DriverCardsGet(long driverId, long userId)
        {
            List<DriverCard> driverCards = new List<DriverCard>();
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                List<ActuatorsIdentifications> list = ActuatorsIdentificationsLoader.RetreiveIdentificationsOfActuator(driverId, ReferenceTypesFilters.All, con);
                if (!DriverItemSet.CanAccess(userId, driverId, con))
                {
                    return null;
                }
                driverCards.AddRange(list.Select(actuator => ConvertActuatorDriverCard(actuator)));
            }

            return driverCards;
        }

        /// <summary>
        /// Returns null on denied access and also when the loaded card belongs to another driver.
        /// Callers therefore cannot read a card through a driver id they do have rights on.
        /// </summary>
        public DriverCard DriverCardGet(long driverId, int driverCardId, long userId)
        {
            ActuatorsIdentifications actuatorsIdentifications;
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!DriverItemSet.CanAccess(userId, driverId, con))
                {
                    return null;
                }

                actuatorsIdentifications = ActuatorsIdentificationsLoader.Retrieve(driverCardId, con);
                if (driverId != actuatorsIdentifications.IxActuator)
                {
                    return null;
                }
            }

            return ConvertActuatorDriverCard(actuatorsIdentifications);
        }

        /// <summary>
        /// One-to-one field copy. CardNumber takes the formatted identification string and
        /// LastCollection takes LastCollectionDateTime.
        /// </summary>
        private DriverCard ConvertActuatorDriverCard(ActuatorsIdentifications actuator)
        {
            return new DriverCard()
            {
                DriverCardId = actuator.Id,
                DriverId = actuator.IxActuator,
                CardNumber = actuator.IdentificationFormattedString,
                Name = actuator.Name,
                ValidFrom = actuator.ValidFrom,
                ValidUntil = actuator.ValidUntil,
                BarredSince = actuator.BarredSince,
                LongName = actuator.LongName,
                LastCollection = actuator.LastCollectionDateTime
            };
        }
        #endregion Get

        #region Save
        /// <summary>
        /// Only the barredsince column is written. A null BarredSince is sent as DBNull, which
        /// clears the date, and the value is typed as DbType.Date. Access is checked inside
        /// DriverCardUpdateColumns against driverCard.DriverId.
        /// </summary>
        public bool DriverCardUpdate(DriverCard driverCard, long userId)
        {
            if (driverCard == null)
            {
                throw new ArgumentException();
            }
            var updateParameters = new List<SqlCommandCustomParameter>()
            {  
                new SqlCommandCustomParameter
                {
                    Column = "barredsince",
                    ParamValue = driverCard.BarredSince == null ? DBNull.Value : driverCard.BarredSince.Value,
                    ParamType = DbType.Date
                }
            };
            return DriverCardUpdateColumns(driverCard.DriverCardId, driverCard.DriverId, userId, updateParameters);
        }
        #endregion Save

        #region Move
        /// <summary>
        /// Reassigns the card to driverCard.DriverId. The driverId argument must differ from it and
        /// is used only for the first access check. DriverCardUpdateColumns then checks access on
        /// driverCard.DriverId, so the user needs rights on both drivers. The update writes the
        /// actuator column.
        /// </summary>
        public bool DriverCardMove(long driverId, DriverCard driverCard, long userId)
        {
            if (driverCard == null || driverId == driverCard.DriverId)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!DriverItemSet.CanAccess(userId, driverId, con))
                {
                    return false;
                }
            }

            var updateParameters = new List<SqlCommandCustomParameter>()
                        {  new SqlCommandCustomParameter { Column = "actuator", ParamValue = driverCard.DriverId, ParamType = DbType.Int64 }                        };
            return DriverCardUpdateColumns(driverCard.DriverCardId, driverCard.DriverId, userId, updateParameters);
        }
        #endregion

        /// <summary>
        /// Checks access on driverId and then applies the given column parameters to the card by
        /// its id. Returns true only when at least one row changed.
        /// </summary>
        private bool DriverCardUpdateColumns(long driverCardId, long driverId, long userId, List<SqlCommandCustomParameter> updateParameters)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!DriverItemSet.CanAccess(userId, driverId, con))
                {
                    return false;
                }
                return ActuatorsIdentificationsLoader.UpdateDriverCard(driverCardId, updateParameters, con) > 0;
            }
        }
        #endregion
        #region Vehicle
        #region Get
        /// <summary>
        /// Works like DriverGet, for vehicles. VehicleItemSet.CanAccess and the VehicleItem
        /// constructor take the vehicle id first and the user id second, the reverse of the driver
        /// and group calls. Linked groups are sorted ascending before joining, and the inherited
        /// and parent values come from the primary group, with the vehicle country fields used.
        /// </summary>
        public Vehicle VehicleGet(long vehicleId, long userId)
        {
            VehicleItem vehicleItem;
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!VehicleItemSet.CanAccess(vehicleId, userId, con))
                {
                    return null;
                }
                vehicleItem = new VehicleItem(vehicleId, userId, con);
            }
            var vehicle = store.RetrieveVehicleByPk(vehicleId);
            var result = new Vehicle()
            {
                VehicleId = vehicle.IxVehicle,
                GroupId = vehicle.Groupid,
                Active = vehicle.IsActive,
                Label = vehicle.Labelling,
                FleetId = vehicle.FleetNumber,
                ChassisId = vehicle.IdentificationNumber,
                PlateId = EventSourceIdentificationUtils.IdToText(EventSourceIdentificationUtils.IdToText(vehicle.RegistrationNumber, true), store.DbCodepage),

                VehicleType = (int)vehicle.VehicleType,

                TachographType = (int)vehicle.TachographType,
                FirstUse = vehicle.FirstUse,
                LastUse = vehicle.LastUse,
                DateStart = vehicle.StartDate,
                DateEnd = vehicle.EndDate,

                TStartUp = vehicle.Startup,
                TStartUpKm = vehicle.StartupKm,
                Odometer = vehicle.Odometer,
                TModel = vehicle.Model,
                SuperStructure = vehicle.Superstructure,
                Comment = vehicle.Comment,
                TariffModelId = vehicle.Tariffmodel,
                LanguageId = vehicle.Lang,
                LawId = vehicle.Law,
                ReferenceCount = vehicleItem.ReferenceCount,
                CountryOfEstablishment = vehicle.CountryOfEstablishment,
                IsVehicleExternal = vehicle.IsVehicleExternal
            };

            List<long> list = new List<long>();
            using (SqlConnection con = store.GetSqlConnection())
            {
                foreach (DataRow item in new DradeVik.Tplus.Sets.VehicleGroupSet(con, vehicleId, null).Rows)
                {
                    list.Add((long)item["groupid"]);
                }
            }
            result.LinkedGroupList = string.Join(",", list.OrderBy(x => x).ToList());

            // As in DriverGet, the group is read with the fixed user id 2 and used without a null
            // check. Vehicles take no Milog values from it.
            var tg = GroupGet(result.GroupId, 2);


            result.InheritTariffModel = result.TariffModelId > 0 ? result.TariffModelId : tg.InheritTariffModel;
            result.InheritLanguage = result.LanguageId > 0 ? result.LanguageId : tg.InheritLanguage;
            result.InheritLaw = result.LawId > 0 ? result.LawId : tg.InheritLaw;
            result.InheritCountryOfEstablishment = result.CountryOfEstablishment != null ? result.CountryOfEstablishment : tg.InheritVehicleCountryOfEstablishment;

            result.ParentTariffModel = tg.InheritTariffModel;
            result.ParentLanguage = tg.InheritLanguage;
            result.ParentLaw = tg.InheritLaw;
            result.ParentCountryOfEstablishment = tg.InheritVehicleCountryOfEstablishment;

            return result;
        }
        #endregion Get

        #region Save
        /// <summary>
        /// Creates or updates a vehicle and returns its stored id, or -1 on denied access. It uses
        /// the same three group-rights rules as DriverSave. Only new vehicles (negative id) get a
        /// registration number, chassis number and event source name.
        /// setVehicleAsInternalOnCreation is passed straight to the store call. After storing, the
        /// primary group is removed from the linked groups and the link set is rebuilt from
        /// LinkedGroupList.
        /// </summary>
        public long VehicleSave(Vehicle vehicle, long userId, bool setVehicleAsInternalOnCreation)
        {
            // PlateId is trimmed before anything else, so a null plate throws
            // NullReferenceException instead of ArgumentException.
            if (vehicle == null
                || vehicle.GroupId < 0
                || vehicle.PlateId.Trim().Length < 1)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            var entity = vehicle.VehicleId > 0 ? store.RetrieveVehicleByPk(vehicle.VehicleId) : DradeVik.Tplus.Entities.Org.Vehicle.CreateDeep(vehicle.VehicleId);

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (vehicle.VehicleId > 0 && !VehicleItemSet.CanAccess(vehicle.VehicleId, userId, con))
                {
                    return -1;
                }

                if (vehicle.VehicleId > 0 && entity.Groupid != vehicle.GroupId && !GroupItemSet.CanAccess(userId, entity.Groupid, con))
                {
                    return -1;
                }

                if ((vehicle.VehicleId <= 0 || entity.Groupid != vehicle.GroupId) && !GroupItemSet.CanAccess(userId, vehicle.GroupId, con))
                {
                    return -1;
                }
            }

            // When another vehicle already uses the plate, GetTopIdOfMatric returns some existing
            // id, and BuildNextIdOfMatric derives a new plate text from it. The input object's
            // PlateId is overwritten with that derived text before it is converted into the
            // registration number.
            if (vehicle.VehicleId < 0)
            {
                String other;
                using (SqlConnection con = store.GetSqlConnection())
                {
                    other = VehicleUnitSet.GetTopIdOfMatric(vehicle.PlateId.Trim(), con);
                }
                if (!string.IsNullOrWhiteSpace(other))
                {
                    vehicle.PlateId = EventSourceIdentificationUtils.BuildNextIdOfMatric(vehicle.PlateId.Trim(), other);
                }
                entity.SetNewRegistrationNumber(EventSourceIdentificationUtils.Convert(vehicle.PlateId.Trim()));


                // ChassisId is trimmed without a null check and is only taken for new vehicles;
                // updates keep the stored chassis number.
                entity.IdentificationNumber = vehicle.ChassisId.Trim();
                // The event source name is only filled in when it is empty, using the same double
                // IdToText conversion as VehicleGet.
                if (entity.EventSource.Name.Length == 0) entity.EventSource.Name = EventSourceIdentificationUtils.IdToText(EventSourceIdentificationUtils.IdToText(entity.RegistrationNumber, true), store.DbCodepage);
            }
            // Label and fleet number fall back to an empty string, while model, superstructure and
            // comment below fall back to null.
            entity.Labelling = string.IsNullOrWhiteSpace(vehicle.Label) ? "" : vehicle.Label.Trim();
            entity.FleetNumber = string.IsNullOrWhiteSpace(vehicle.FleetId) ? "" : vehicle.FleetId.Trim();
            // The contract's int values are cast through ushort into the enums, so values outside
            // the ushort range wrap instead of failing.
            entity.VehicleType = (VehicleTypes)(ushort)vehicle.VehicleType;

            entity.SetTachographType((TachographTypes)(ushort)vehicle.TachographType);
            // A missing first use defaults to the current local time, clipped to SQL limits. A
            // missing last use or end date defaults to the maximum and a missing start date to the
            // minimum.
            entity.FirstUse = vehicle.FirstUse != null ? vehicle.FirstUse.Value : DateTimeExtension.CutToSqlLimits(DateTime.Now);
            entity.LastUse = vehicle.LastUse != null ? vehicle.LastUse.Value : DateTimeExtension.CutToSqlLimits(DateTime.MaxValue);
            entity.StartDate = vehicle.DateStart != null ? vehicle.DateStart.Value : DateTimeExtension.CutToSqlLimits(DateTime.MinValue);
            entity.EndDate = vehicle.DateEnd != null ? vehicle.DateEnd.Value : DateTimeExtension.CutToSqlLimits(DateTime.MaxValue);

            entity.Startup = vehicle.TStartUp;
            entity.StartupKm = vehicle.TStartUpKm;

            entity.Model = string.IsNullOrWhiteSpace(vehicle.TModel) ? null : vehicle.TModel.Trim();
            entity.Superstructure = string.IsNullOrWhiteSpace(vehicle.SuperStructure) ? null : vehicle.SuperStructure.Trim();

            // Uses the same two-pass CRLF normalisation as the driver comment, so "a\nb" and
            // "a\r\nb" both end up as "a\r\nb".
            entity.Comment = string.IsNullOrWhiteSpace(vehicle.Comment) ? null : vehicle.Comment.Trim().Replace("\n", "\r\n").Replace("\r\r", "\r");

            entity.Groupid = vehicle.GroupId;
            entity.Tariffmodel = vehicle.TariffModelId.GetValueOrDefault();
            entity.Lang = vehicle.LanguageId.GetValueOrDefault();
            entity.Law = vehicle.LawId.GetValueOrDefault();

            entity.CountryOfEstablishment = vehicle.CountryOfEstablishment;
            entity.IsVehicleExternal = vehicle.IsVehicleExternal;

            var saved = store.StoreVehicleAndEventSourceSync(entity, setVehicleAsInternalOnCreation);
            ProcessVehicleLinkedGroups(saved.IxVehicle, vehicle.GroupId);

            List<VehicleGroup> vehicleGroups = new List<VehicleGroup>();
            string groupList = vehicle.LinkedGroupList;
            if (groupList != null)
            {
                // Parsing matches DriverSave: comma- and space-separated ids, non-numbers and the
                // primary group dropped. For example, "3 5,3" with GroupId 5 yields two links to
                // group 3.
                string[] splitGroupList = groupList.Split(new char[2] { ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (splitGroupList != null)
                {
                    new List<string>(splitGroupList).ForEach(delegate (string item)
                    {
                        if (long.TryParse(item, out long linkedGroupId) && linkedGroupId != vehicle.GroupId)
                        {
                            vehicleGroups.Add(new DradeVik.Tplus.Entities.Org.VehicleGroup
                            {
                                Vehicleid = saved.IxVehicle,
                                Groupid = long.Parse(item)
                            });
                        }
                    });
                }
            }

            using (SqlConnection con = store.GetSqlConnection())
            {
                var dset = new DradeVik.Tplus.Sets.VehicleGroupSet(con, saved.IxVehicle, null);
                dset.IntersectVehicleGroup(vehicleGroups.OrderBy(x => x.Groupid).ToList(), store.GetSqlConnectionString());
            }

            return saved.IxVehicle;
        }

        #endregion Save

        #region Move 
        /// <summary>
        /// Changes an existing vehicle's primary group and returns its id, or -1 when access is
        /// denied. The vehicle must exist and the target group must differ, otherwise
        /// ArgumentException is thrown. Rights are checked on the vehicle, the target group and the
        /// current group. The store call passes false for the internal-on-creation flag.
        /// </summary>
        public long VehicleMove(Vehicle vehicle, long userId)
        {
            if (vehicle == null || vehicle.GroupId < 0)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            var entity = store.RetrieveVehicleByPk(vehicle.VehicleId);
            if (entity == null
                || entity.IxVehicle != vehicle.VehicleId // source vehicle must exist
                || vehicle.GroupId == entity.Groupid) // group must be different
            {
                throw new ArgumentException();
            }


            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!VehicleItemSet.CanAccess(vehicle.VehicleId, userId, con))
                {
                    return -1;
                }

                if (!GroupItemSet.CanAccess(userId, vehicle.GroupId, con))
                {
                    return -1;
                }

                if (!GroupItemSet.CanAccess(userId, entity.Groupid, con))
                {
                    return -1;
                }
            }

            entity.Groupid = vehicle.GroupId;

            var saved = store.StoreVehicleAndEventSourceSync(entity, false);
            ProcessVehicleLinkedGroups(saved.IxVehicle, vehicle.GroupId);

            return saved.IxVehicle;
        }
        #endregion

        #region group linking
        /// <summary>
        /// Removes the vehicle-to-group link for the given pair when it exists. This keeps the
        /// primary group out of the vehicle's linked groups after each save or move.
        /// </summary>
        private void ProcessVehicleLinkedGroups(long vehicleId, long groupId)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (DradeVik.Tplus.Sets.VehicleGroupSet.VehicleGroupExists(new DradeVik.Tplus.Entities.Org.VehicleGroup
                { Vehicleid = vehicleId, Groupid = groupId }, con))
                {
                    DradeVik.Tplus.Sets.VehicleGroupSet.DeleteVehicleGroup(vehicleId, groupId, con);
                }
            }
        }

        /// <summary>
        /// Mirrors DriverMoveLinking for vehicles. Any existing link to the new group is removed
        /// first. If the new group is the primary group, the old link is deleted and the vehicle id
        /// is returned. Otherwise the link is updated from the old group to the new one, with -1 on
        /// denied access or a failed update.
        /// </summary>
        public long VehicleMoveLinking(long vehicleId, long existingGroupId, long newGroupId, long userId)
        {

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            var entity = store.RetrieveVehicleByPk(vehicleId);
            if (entity == null)
            {
                throw new ArgumentException();
            }

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!VehicleItemSet.CanAccess(entity.IxVehicle, userId, con))
                {
                    return -1;
                }
                if (!GroupItemSet.CanAccess(userId, newGroupId, con))
                {
                    return -1;
                }
                if (DradeVik.Tplus.Sets.VehicleGroupSet.VehicleGroupExists(new DradeVik.Tplus.Entities.Org.VehicleGroup
                { Vehicleid = vehicleId, Groupid = newGroupId }, con))
                {
                    DradeVik.Tplus.Sets.VehicleGroupSet.DeleteVehicleGroup(vehicleId, newGroupId, con);
                }
                if (entity.Groupid == newGroupId)
                {
                    DradeVik.Tplus.Sets.VehicleGroupSet.DeleteVehicleGroup(vehicleId, existingGroupId, con);
                    return entity.IxVehicle;
                }
            }
            if (!DradeVik.Tplus.Sets.VehicleGroupSet.UpdateVehicleGroup(entity.IxVehicle, existingGroupId, newGroupId, _connectionString))
            {
                return -1;
            }

            return entity.IxVehicle;
        }
        #endregion

        #region Activate
        /// <summary>
        /// Sets is_activ to 1 through VehicleUpdateColumns and returns false when access is denied
        /// or no row changed.
        /// </summary>
        public bool VehicleActivate(long vehicleId, long userId)
        {
            return VehicleUpdateColumns(vehicleId, userId, "is_activ = 1");
        }
        #endregion

        #region Deactivate
        public bool VehicleDeactivate(long vehicleId, long userId)
        {
            return VehicleUpdateColumns(vehicleId, userId, "is_activ = 0");
        }
        #endregion

        /// <summary>
        /// Same pattern as DriverUpdateColumns: the access check and then a SET fragment applied to
        /// the one vehicle id. Returns true only when a row was changed.
        /// </summary>
        private bool VehicleUpdateColumns(long vehicleId, long userId, string columns)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!VehicleItemSet.CanAccess(vehicleId, userId, con))
                {
                    return false;
                }
                return VehicleItemSet.UpdateVehicles(columns, vehicleId.ToString(), con) > 0;
            }
        }
        #endregion Vehicle
        #region Vehicle Units
        #region Get
        /// <summary>
        /// Returns null on denied access or when the unit belongs to another vehicle.
        /// VehicleUnitSet reads the vehicle's unit items on the same connection, and they are used
        /// only to build LongName.
        /// </summary>
        public VehicleUnit VehicleUnitGet(long vehicleId, int vehicleUnitId, long userId)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            EventSourcesIdentifications vehicleUnit;
            VehicleUnitItem[] vehicleUnitItems;
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!VehicleItemSet.CanAccess(vehicleId, userId, con))
                {
                    return null;
                }
                vehicleUnit = EventSourcesIdentificationsLoader.Retrieve(vehicleUnitId, con);
                if (vehicleId != vehicleUnit.IxEventSource)
                {
                    return null;
                }
                var vehicleUnitSet = new VehicleUnitSet(vehicleUnit.IxEventSource, true, con, null);
                vehicleUnitItems = vehicleUnitSet.GetVehicleUnitItems(store.DbCodepage);
            }

            // LongName falls back step by step. It starts as IdentificationStr. It is replaced by
            // the decoded registration identification when decoding succeeds, and then by the
            // first unit item's IdText when that text starts with the decoded one.
            var result = vehicleUnit.IdentificationStr;

            // Any exception keeps the last value assigned. For example, if decoding works but
            // there are no unit items, indexing [0] throws and the decoded text is kept.
            try
            {
                result = new DradeVik.Tplus.TachographBaseTypes.VehicleRegistrationIdentification(new BsBufferItem(vehicleUnit.Identification)).ToString();
                var item = vehicleUnitItems[0];
                result = item.IdText.StartsWith(result) ? item.IdText : result;
            }
            catch
            {
                // ignore
            }

            return new VehicleUnit()
            {
                VehicleUnitId = vehicleUnit.Id,
                VehicleId = vehicleUnit.IxEventSource,
                ValidFrom = vehicleUnit.ValidFrom,
                ValidUntil = vehicleUnit.ValidUntil,
                LongName = result,
                LastCollection = vehicleUnit.LastCollectionDateTime
            };
        }
        #endregion Get
        #region Move
        /// <summary>
        /// Reassigns the unit to vehicleUnit.VehicleId, which must differ from vehicleId. Access is
        /// checked on vehicleId here and on vehicleUnit.VehicleId inside VehicleUnitUpdateColumns,
        /// so both vehicles must be accessible. The eventsource column is written.
        /// </summary>
        public bool VehicleUnitMove(long vehicleId, VehicleUnit vehicleUnit, long userId)
        {
            if (vehicleUnit == null || vehicleId == vehicleUnit.VehicleId)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!VehicleItemSet.CanAccess(vehicleId, userId, con))
                {
                    return false;
                }
            }

            var updateParameters = new List<SqlCommandCustomParameter>()
                        {  new SqlCommandCustomParameter { Column = "eventsource", ParamValue = vehicleUnit.VehicleId, ParamType = DbType.Int64 }                        };
            return VehicleUnitUpdateColumns(vehicleUnit.VehicleUnitId, vehicleUnit.VehicleId, userId, updateParameters);
        }
        #endregion

        /// <summary>
        /// Checks access on vehicleId and applies the parameters to the unit by its id. Returns
        /// true only when at least one row changed.
        /// </summary>
        private bool VehicleUnitUpdateColumns(long vehicleUnitId, long vehicleId, long userId, List<SqlCommandCustomParameter> updateParameters)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!VehicleItemSet.CanAccess(vehicleId, userId, con))
                {
                    return false;
                }
                return EventSourcesIdentificationsLoader.UpdateVehicleUnit(vehicleUnitId, updateParameters, con) > 0;
            }
        }

        #endregion
        #region CompanyCard
        #region Get
        /// <summary>
        /// Returns null when the card view denies access, otherwise the card loaded on the same
        /// connection. Both awaits run while the connection is open, and the using block disposes
        /// it after the last await.
        /// </summary>
        public async Task<CompanyCard> CompanyCardGet(string id, long userId)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!await new CompanyCardViewLoader().CanAccess(id, userId, con))
                {
                    return null;
                }

                return await new CompanyCardLoader().GetByIdAsync(id, con);
            }

        }
        #endregion Get
        #region Save
        /// <summary>
        /// Needs rights on the card's target group here, and rights on the card itself inside
        /// CompanyCardUpdateColumns. Label, group and expiration date are written together. A null
        /// expiration date is sent as DBNull and clears the stored value.
        /// </summary>
        public async Task<bool> CompanyCardUpdate(CompanyCard companyCard, long userId)
        {
            if (companyCard == null)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!GroupItemSet.CanAccess(userId, companyCard.GroupId, con))
                {
                    return false;
                }
            }

            var updateParameters = new List<SqlCommandCustomParameter>()
            {
                new SqlCommandCustomParameter { Column = "label", ParamValue = companyCard.Label, ParamType = DbType.String },
                new SqlCommandCustomParameter { Column = "groupid", ParamValue = companyCard.GroupId, ParamType = DbType.Int64 },
                new SqlCommandCustomParameter { Column = "expiration_date", ParamValue = companyCard.ExpirationDate == null ? DBNull.Value : companyCard.ExpirationDate.Value, ParamType = DbType.DateTime },
            };

            return await CompanyCardUpdateColumns(companyCard.CompanyCardId, userId, updateParameters);
        }
        #endregion Save

        #region Activate
        /// <summary>
        /// Writes is_activ as a boolean parameter. Unlike the driver and vehicle versions, no SQL
        /// text is passed.
        /// </summary>
        public async Task<bool> CompanyCardActivate(string companyCardId, long userId)
        {
            var updateParameters = new List<SqlCommandCustomParameter>()
            {
                new SqlCommandCustomParameter { Column = "is_activ", ParamValue = true, ParamType = DbType.Boolean }
            };
            return await CompanyCardUpdateColumns(companyCardId, userId, updateParameters);
        }
        #endregion

        #region Deactivate
        public async Task<bool> CompanyCardDeactivate(string companyCardId, long userId)
        {
            var updateParameters = new List<SqlCommandCustomParameter>()
            {
                new SqlCommandCustomParameter { Column = "is_activ", ParamValue = false, ParamType = DbType.Boolean }
            };
            return await CompanyCardUpdateColumns(companyCardId, userId, updateParameters);
        }
        #endregion

        #region Move
        /// <summary>
        /// Moves a card to another group. The card must be accessible, must exist under the given
        /// id and must currently sit in a different group, otherwise ArgumentException is thrown
        /// from inside the using block. Rights on the target and the current group are checked in
        /// that order. CompanyCardUpdateColumns repeats the card access check on its own connection
        /// before writing groupid.
        /// </summary>
        public async Task<bool> CompanyCardMove(CompanyCard companyCard, long userId)
        {
            if (companyCard == null || companyCard.GroupId < 0)
            {
                throw new ArgumentException();
            }

            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);

            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!await new CompanyCardViewLoader().CanAccess(companyCard.CompanyCardId, userId, con))
                {
                    return false;
                }

                CompanyCard entity = await new CompanyCardLoader().GetByIdAsync(companyCard.CompanyCardId, con);
                if (entity == null
                    || entity.CompanyCardId != companyCard.CompanyCardId // source company card must exist
                    || companyCard.GroupId == entity.GroupId) // group must be different
                {
                    throw new ArgumentException();
                }

                if (!GroupItemSet.CanAccess(userId, companyCard.GroupId, con))
                {
                    return false;
                }

                if (!GroupItemSet.CanAccess(userId, entity.GroupId, con))
                {
                    return false;
                }
            }

            var updateParameters = new List<SqlCommandCustomParameter>()
                        {  new SqlCommandCustomParameter { Column = "groupid", ParamValue = companyCard.GroupId, ParamType = DbType.Int64 }                        };
            return await CompanyCardUpdateColumns(companyCard.CompanyCardId, userId, updateParameters);
        }
        #endregion Move

        /// <summary>
        /// Checks card access through the view loader and runs the update on the same connection.
        /// Returns true only when at least one row changed.
        /// </summary>
        private async Task<bool> CompanyCardUpdateColumns(string companyCardId, long userId, List<SqlCommandCustomParameter> updateParameters)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection con = store.GetSqlConnection())
            {
                if (!await new CompanyCardViewLoader().CanAccess(companyCardId, userId, con))
                {
                    return false;
                }
                return await new CompanyCardLoader().UpdateAsync(companyCardId, updateParameters, con) > 0;
            }
        }
        #endregion

        #region TariffModel
        /// <summary>
        /// Each call opens a connection just long enough to read all tariff models.
        /// </summary>
        public List<TariffModel> GetTariffModel()
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection giCon = store.GetSqlConnection())
            {
                var tpm = new TariffModelItems();
                return tpm.GetTariffModel(giCon);
            }
        }

        /// <summary>
        /// Returns whatever GetTariffModelById yields for the id. The connection is closed before
        /// the caller receives the result.
        /// </summary>
        public TariffModel GetTariffModelById(int id)
        {
            DradeVik.Tplus.DataStoreService store = new DradeVik.Tplus.DataStoreService(_connectionString);
            using (SqlConnection giCon = store.GetSqlConnection())
            {
                var tpm = new TariffModelItems();
                return tpm.GetTariffModelById(giCon, id);
            }
        }
        #endregion

        #region CountryOfEstablishment
        /// <summary>
        /// Served from NationCodes with no database access and no user check.
        /// </summary>
        public List<TH.Nation> GetCountryOfEstablishment()
        {
            return Tplus.Entities.NationCodes.GetNationList();
        }
        #endregion

        #region MasterDataHandling 
        /// <summary>
        /// The user's common properties are loaded first, and MasterDataDetails filters the uploads
        /// by them together with the date range and showAllUsers.
        /// </summary>
        public List<TachoFileUploadData> GetFileUploadData(long userId, DateTime startDate, DateTime endDate, bool showAllUsers)
        {
            var settingsWrapper = new global::TPlus.Wrapper.Settings.SettingsWrapper(_connectionString, userId);
            var commonSettings = settingsWrapper.LoadCommonProperties();

            var masterDataTransfer = new MasterDataDetails(_connectionString);

            return masterDataTransfer.GetFileUploadData(commonSettings, startDate, endDate, showAllUsers);
        }

        /// <summary>
        /// Uses the same settings-first pattern as GetFileUploadData. Driver, vehicle and
        /// company-card ids, the date range and the two file flags are passed through unchanged.
        /// </summary>
        public List<ReferenceExport> GetReferencesList(long userId, List<long> driverIds, List<long> vehicleIds, List<string> companyCardIds,
            DateTime startDate, DateTime endDate, bool sFile, bool ignoreAdditionalFiles)
        {
            var settingsWrapper = new global::TPlus.Wrapper.Settings.SettingsWrapper(_connectionString, userId);
            var commonSettings = settingsWrapper.LoadCommonProperties();

            var masterDataTransfer = new MasterDataDetails(_connectionString);

            return masterDataTransfer.GetReferencesList(commonSettings, driverIds, vehicleIds, companyCardIds, startDate, endDate, sFile, ignoreAdditionalFiles);
        }
        #endregion MasterDataHandling 

        #region ReferenceImportInfo
        /// <summary>
        /// The loader's result is materialised into a list here, so the caller gets a finished list
        /// rather than a lazy sequence.
        /// </summary>
        public List<ReferenceImportInfo> GetReferenceImportInfoList(List<ImportSource> importSources, List<InfoType> infoTypes,
            DateTime startDate, DateTime endDate, bool showAllUsers, long userId)
        {
            var referenceImportInfoLoader = new ReferenceImportInfoLoader(_connectionString);
            var retList = referenceImportInfoLoader.Get(importSources, infoTypes, startDate, endDate, showAllUsers, userId).ToList();

            return retList;
        }
        #endregion

        #region UserAssignedGroups
        /// <summary>
        /// Passes the call straight to MasterDataDetails, with no user argument or access check.
        /// </summary>
        public List<UserAssignedGroup> GetUserAssignedGroup()
        {
            MasterDataDetails wrapper = new MasterDataDetails(_connectionString);
            return wrapper.GetUserAssignedGroup();
        }
        #endregion

        public async Task<DeleteDriversVehiclesGroups> GetOlderThenSubscription(long userId, DateTime currentSubscriptionBegin)
        {
            return new DeleteDriversVehiclesGroups();
        }

        /// <summary>
        /// Deletes in three independent passes, one each for drivers, vehicles and groups, and a
        /// null list skips its pass. No access check is done here; userId is passed to the delete
        /// helpers. The method always returns true if nothing throws. An exception ends the call,
        /// and passes that already ran are not undone.
        /// </summary>
        public async Task<bool> DeleteDriversVehiclesGroups(long userId, List<long> drivers, List<long> vehicles, List<long> groups, bool cleanupOrphanDriverVehicles = true)
        {
            if (drivers != null)
            {
                using (SqlConnectionWrapper wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
                {
                    // For each driver, the driver row, its links and its import-log entries are
                    // deleted first. Its documents are then deleted on a second, separate
                    // connection, followed by a sweep of empty drivers on the main connection.
                    foreach (long driverId in drivers)
                    {
                        DriverItemSet.DeleteDriverAndLinks(driverId, wrapper.Connection, userId);
                        DriverItemSet.DeleteDriversInImportLogTable(driverId, wrapper.Connection);

                        using (SqlConnectionWrapper docWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
                        {
                            await DocumentLoader.DeleteDocumentsOfDriver(driverId, docWrapper.Connection).ConfigureAwait(false);
                            await DriverItemSet.DeleteEmptyDrivers(wrapper.Connection).ConfigureAwait(false);
                        }
                    }
                    // A single sweep of empty vehicles runs after all drivers are gone, since
                    // removing drivers can leave vehicles without data.
                    await VehicleItemSet.DeleteEmptyVehicles(wrapper.Connection).ConfigureAwait(false);
                }
            }
            if (vehicles != null)
            {
                using (SqlConnectionWrapper wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
                {
                    // Mirrors the driver pass: vehicle, links and import log first, then documents
                    // on a separate connection, then a sweep of empty vehicles after each one. A
                    // final sweep of empty drivers runs at the end.
                    foreach (long vehicleId in vehicles)
                    {
                        VehicleItemSet.DeleteVehicleAndLinks(vehicleId, wrapper.Connection, userId);
                        VehicleItemSet.DeleteVehicleInImportLogTable(vehicleId, wrapper.Connection);
                        using (SqlConnectionWrapper docWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
                        {
                            await DocumentLoader.DeleteDocumentsOfVehicle(vehicleId, docWrapper.Connection).ConfigureAwait(false);
                            await VehicleItemSet.DeleteEmptyVehicles(wrapper.Connection).ConfigureAwait(false);
                        }
                    }
                    await DriverItemSet.DeleteEmptyDrivers(wrapper.Connection).ConfigureAwait(false);
                }
            }
            if (groups != null)
            {
                using (SqlConnectionWrapper wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
                {
                    // The ids are joined into one ", "-separated text, for example "4, 9". An
                    // empty list gives the text "-1" so the helpers always receive a non-empty
                    // list.
                    string groupsList = string.Join(", ", groups.ToArray());

                    if (string.IsNullOrEmpty(groupsList))
                    {
                        groupsList = "-1";
                    }

                    // Import-log rows go first, then the drivers' and vehicles' data in the
                    // groups. The orphan sweeps are optional, but one more empty-driver sweep
                    // always runs. DeleteUnusedGroups comes last, after the groups' contents have
                    // been cleared.
                    GroupItemSet.DeleteVehicleDriversInImportLogTable(groupsList, wrapper.Connection);
                    GroupItemSet.DeleteDriversAndVehiclesDataInGroups(groupsList, userId, wrapper.Connection);
                    if (cleanupOrphanDriverVehicles)
                    {
                        await DriverItemSet.DeleteEmptyDrivers(wrapper.Connection).ConfigureAwait(false);
                        await VehicleItemSet.DeleteEmptyVehicles(wrapper.Connection).ConfigureAwait(false);
                    }
                    await DriverItemSet.DeleteEmptyDrivers(wrapper.Connection).ConfigureAwait(false);
                    GroupItemSet.DeleteUnusedGroups(groupsList, userId, wrapper.Connection);
                }
            }
            return true;
        }
    }
}
