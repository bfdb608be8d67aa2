/*
 * Reads and changes tachograph master data in SQL Server: stored job results, uploaded file
 * records, reference export lists, an active-driver count, user group assignments, and the group
 * that drivers, vehicles and company cards belong to. Each public method opens its own connection
 * through SqlConnectionWrapper and runs one parameterized command, using SQL from BuilderSql or an
 * inline batch. The command timeout is always 300 seconds. Result rows are mapped to entities, and
 * database times are marked as UTC and then passed through UtcToUserTime with the caller's time
 * zone from CommonProperties. The only shared state is the connection string, so the methods can
 * be called in any order. GetReferencesList also prunes driver card rows in memory through
 * FilterResultsTable.
 */
namespace DradeVik.Tplus.Queries
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.Job;
using GaltaFen.DataContract.Report.Enums;
using TachoPlus.Parser;
using GaltaFen.DataContract;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.SqlBuilder;

    /// <summary>
    /// Holds nothing but the connection string after construction; every call creates and disposes
    /// its own connection and command, so one instance can serve repeated calls.
    /// </summary>
    public class MasterDataDetails
    {
        /// <summary>
        /// CommandTimeout is measured in seconds, so every command here may run for up to five
        /// minutes before it is cancelled.
        /// </summary>
        private const int Timeout = 300;
        /// <summary>
        /// Used by FilterResultsTable when extra data is ignored: a kept driver card row removes
        /// later rows of the same card whose LastTime lies less than this many days before it.
        /// </summary>
        private const int MaximumIntervalDays = 7;
        /// <summary>
        /// Set once in the constructor and read by every method to open a fresh connection.
        /// </summary>
        private readonly string _connectionString;

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterDataDetails"/> class.
        /// </summary>
        /// <param name="connectionString">
        /// </param>
        public MasterDataDetails(string connectionString)
        {
            // Stored as given, with no check; it is first used when a method opens a connection.
            _connectionString = connectionString;
        }

        /// <summary>
        /// The get job result.
        /// </summary>
        /// <param name="id">
        /// </param>
        /// <param name="commonProperties">
        /// </param>
        /// <returns>
        /// The <see cref="JobResult"/>.
        /// </returns>
        public JobResult GetJobResult(Guid id, CommonProperties commonProperties)
        {
            // Starts as an empty instance, so an id with no matching row returns a default
            // JobResult rather than null.
            JobResult jobResult = new JobResult();
            var sqlStatement = BuilderSql.GetJobResult();

            // No Open call follows, and SqlCommand can only execute on an open connection, so the
            // code relies on the wrapper handing back a connection that is already open.
            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@id", id);
                    command.CommandTimeout = Timeout;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The same object is refilled for each row, so if the query returns
                            // several rows the last one read wins.
                            jobResult = PopulateReader(reader, jobResult, commonProperties);
                        }
                    }
                }
            }

            return jobResult;
        }

        /// <summary>
        /// The delete job result.
        /// </summary>
        /// <param name="id">
        /// </param>
        /// <returns>
        /// True if at least one row was deleted.
        /// </returns>
        public bool DeleteJobResult(Guid id)
        {
            var rowsDeleted = 0;
            var sqlStatement = BuilderSql.DeleteJobResult();

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@id", id);
                    command.CommandTimeout = Timeout;
                    // ExecuteNonQuery returns the number of rows affected, so an unknown id gives
                    // 0 and the method returns false.
                    rowsDeleted = command.ExecuteNonQuery();
                }
            }

            return rowsDeleted > 0;
        }

        /// <summary>
        /// The update job result recipient list.
        /// </summary>
        /// <param name="id">
        /// </param>
        /// <param name="recipientList">
        /// </param>
        /// <returns>
        /// True if at least one row was updated.
        /// </returns>
        public bool UpdateJobResultRecipientList(Guid id, string recipientList)
        {
            var rowsUpdated = 0;
            var sqlStatement = BuilderSql.UpdateJobResultRecipientList();

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@id", id);
                    // The recipient list is sent as one string value; any splitting or joining of
                    // recipients happens outside this method.
                    command.Parameters.AddWithValue("@recipientList", recipientList);
                    command.CommandTimeout = Timeout;
                    // As in DeleteJobResult, false means no row carried this id.
                    rowsUpdated = command.ExecuteNonQuery();
                }
            }

            return rowsUpdated > 0;
        }

        public List<JobResult> GetJobResults(CommonProperties commonProperties, Guid customerDatabaseId, DateTime startDate, DateTime endDate, bool showAllFiles, OriginSource originSource)
        {
            List<JobResult> jobResults = new List<JobResult>();
            var sqlStatement = BuilderSql.GetJobResults();

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@ix_user", commonProperties.IxUser);
                    command.Parameters.AddWithValue("@CustomerDatabaseId", customerDatabaseId);
                    // SpecifyKind only changes the Kind flag and leaves the ticks alone, so the
                    // clock time the caller passed is what reaches the server for both bounds.
                    command.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime) { Value = DateTime.SpecifyKind(startDate, DateTimeKind.Utc) });
                    command.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime) { Value = DateTime.SpecifyKind(endDate, DateTimeKind.Utc) });
                    command.Parameters.AddWithValue("@showAllFiles", showAllFiles);
                    command.Parameters.AddWithValue("@originSource", originSource);
                    command.CommandTimeout = Timeout;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                // A new object is created for each row so that every list entry is
                                // a separate instance. Reusing one object would fill the list with
                                // references to the same final row.
                                JobResult jobResult = new JobResult();
                                jobResult = PopulateReader(reader, jobResult, commonProperties);
                                jobResults.Add(jobResult);
                            }
                        }
                        finally
                        {
                            // Always call Close when done reading.
                            reader.Close();
                        }
                    }
                }
            }

            return jobResults;
        }

        /// <summary>
        /// Copies one row into the given JobResult by column name and returns that same object.
        /// GetJobResult and GetJobResults both call it, so they share the column-to-property
        /// mapping and the time-zone conversion.
        /// </summary>
        private JobResult PopulateReader(SqlDataReader reader, JobResult jobResult, CommonProperties commonProperties)
        {
            jobResult.Id = reader.GetFieldValue<Guid>("id");
            // The stored creation time is labelled UTC, because SpecifyKind does not shift the
            // value, and then converted with the time zone taken from
            // commonProperties.GSettings.PaneUser.
            jobResult.CreationDate = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("creation_date"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone);
            jobResult.ResultObject = reader.GetFieldValue<byte[]>("result_object");
            jobResult.Comment = reader.GetFieldValue<string>("comment");
            jobResult.ReportId = reader.GetFieldValue<int>("reportid");
            jobResult.AdHocJobObject = reader.GetFieldValue<byte[]>("adhocjob_object");
            jobResult.TachoUserId = reader.GetFieldValue<long>("ix_user");
            jobResult.CustomerDatabaseId = reader.GetFieldValue<Guid>("CustomerDatabaseId");
            // The cast from int to an enum never fails in C#, so a number the enum does not define
            // is carried through unchanged.
            jobResult.ReportOutputType = (ReportOutputType)reader.GetFieldValue<int>("OutputType");
            jobResult.RecipientList = reader.GetFieldValue<string>("RecipientList");
            jobResult.SummaryInfo = reader.GetFieldValue<string>("SummaryInfo");
            jobResult.SummaryRead = reader.GetFieldValue<bool>("SummaryRead");
            // ExportDate is converted the same way as CreationDate, so both dates come back in the
            // user's local time.
            jobResult.ExportDate = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("ExportDate"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone);
            jobResult.GroupId = reader.GetFieldValue<long?>("GroupId");

            return jobResult;
        }

        /// <summary>
        /// The File upload report.
        /// </summary>
        /// <param name="commonProperties">
        /// The common Properties.
        /// </param>
        /// <param name="startDate">
        /// The start date.
        /// </param>
        /// <param name="endDate">
        /// The end date.
        /// </param>
        /// <param name="showAllUsers">
        /// Whether uploads of all users are shown.
        /// </param>
        /// <returns>
        /// The list of <see cref="TachoFileUploadData"/>.
        /// </returns>
        public List<TachoFileUploadData> GetFileUploadData(CommonProperties commonProperties, DateTime startDate, DateTime endDate, bool showAllUsers)
        {
            var getFileUploadData = new List<TachoFileUploadData>();
            var sqlStatement = BuilderSql.GetFileUploadData();

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.CommandTimeout = Timeout;
                    // Unlike the other queries, the bounds are not relabelled as UTC. A
                    // SqlDbType.DateTime parameter carries only the clock value, so the server
                    // receives the caller's values either way.
                    command.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime) { Value = startDate });
                    command.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime) { Value = endDate });
                    command.Parameters.AddWithValue("@userId", commonProperties.IxUser);
                    command.Parameters.AddWithValue("@showAllUsers", showAllUsers);

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        try
                        {
                            while (dataReader.Read())
                            {
                                // Each row becomes one upload record. A blank or whitespace
                                // registration number becomes an empty byte array; otherwise its
                                // ASCII bytes are used, and Encoding.ASCII turns any non-ASCII
                                // character into '?'.
                                TachoFileUploadData dataRow = new TachoFileUploadData
                                {
                                    DisplayName = dataReader.GetFieldValue<string>("displayName"),
                                    Id = dataReader.GetFieldValue<long>("id"),
                                    Identification = dataReader.GetFieldValue<string>("ix_identification"),
                                    FirstName = dataReader.GetFieldValue<string>("fname"),
                                    SurName = dataReader.GetFieldValue<string>("surname"),
                                    CardName = dataReader.GetFieldValue<string>("name_card"),
                                    RegistrationNumber = string.IsNullOrWhiteSpace(dataReader.GetFieldValue<string>("registrationNumber")) ? new byte[0] : Encoding.ASCII.GetBytes(dataReader.GetFieldValue<string>("registrationNumber")),
                                    IdentificationNumber = dataReader.GetFieldValue<string>("identificationNumber"),
                                    Labeling = dataReader.GetFieldValue<string>("labeling"),
                                    IxReference = dataReader.GetFieldValue<long>("ix_reference"),
                                    RefType = dataReader.GetFieldValue<short>("reftype"),
                                    FirstTime = DateTime.SpecifyKind(dataReader.GetFieldValue<DateTime>("firstdtime"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone),
                                    LastTime = DateTime.SpecifyKind(dataReader.GetFieldValue<DateTime>("lastdtime"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone),
                                    CollectionTime = DateTime.SpecifyKind(dataReader.GetFieldValue<DateTime>("collection_dtime"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone),
                                    ValidationTime = DateTime.SpecifyKind(dataReader.GetFieldValue<DateTime>("validation_dtime"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone)
                                };

                                // The identification is reformatted by reference type before the
                                // file name is built. Driver cards and vehicle units get a new
                                // Identification, company cards get a cleaned DisplayName, and any
                                // other type keeps the raw database value.
                                if (dataRow.RefType == (short)ReferenceTypes.DriverCard)
                                {
                                    // The raw identification string is turned into ASCII bytes and
                                    // parsed deeply, and the parsed object's formatted string
                                    // replaces the raw value.
                                    ActuatorsIdentifications ident = ActuatorsIdentifications.CreateDeep(Encoding.ASCII.GetBytes(dataRow.Identification));
                                    dataRow.Identification = ident.IdentificationFormattedString;
                                }
                                else if (dataRow.RefType == (int)ReferenceTypes.VehicleUnit || dataRow.RefType == (int)ReferenceTypes.VehicleUnit)
                                {
                                    // For vehicle units the stored identification is converted to
                                    // a buffer and read as a vehicle registration, and its string
                                    // form replaces the raw value.
                                    dataRow.Identification = new VehicleRegistrationIdentification(new BsBufferItem(EventSourceIdentificationUtils.Convert(dataRow.Identification))).ToString();
                                }
                                else if (dataRow.RefType == (short)ReferenceTypes.CompanyCard)
                                {
                                    // The company card display name is formatted, and then the
                                    // text "CompanyCard," is removed from it, which is the enum
                                    // name followed by a comma.
                                    dataRow.DisplayName = ActuatorsIdentifications.IdentificationToFormattedString(dataRow.DisplayName, true).Replace(ReferenceTypes.CompanyCard.ToString() + ",", "");
                                }

                                // The export file name follows EU naming and is built from the
                                // identification after reformatting, which is passed in two
                                // argument positions. Moving this call above the reformatting
                                // would change the generated names.
                                dataRow.FileName = ScanData.GetExportName(
                                    ScanData.CountrySpec.EU,
                                    dataRow.IxReference,
                                    dataRow.RefType,
                                    dataRow.Identification,
                                    dataRow.FirstTime,
                                    dataRow.LastTime,
                                    dataRow.CollectionTime,
                                    dataRow.FirstName,
                                    dataRow.SurName,
                                    dataRow.CardName,
                                    dataRow.Identification,
                                    dataRow.RegistrationNumber,
                                    dataRow.IdentificationNumber,
                                    dataRow.Labeling);

                                // Rows are added in reader order, so the list keeps whatever order
                                // the SQL statement returns.
                                getFileUploadData.Add(dataRow);
                            }
                        }
                        finally
                        {
                            // Always call Close when done reading.
                            dataReader.Close();
                        }
                    }
                }
            }

            return getFileUploadData;
        }

        public List<ReferenceExport> GetReferencesList(CommonProperties commonProperties, List<long> driverIds, List<long> vehicleIds, List<string> companyCardIds, DateTime startDate, DateTime endDate, bool sFile, bool ignoreAdditionalFiles)
        {
            var referenceExportList = new List<ReferenceExport>();
            // The SQL text is built from the three id lists and the sFile flag, so the filter it
            // applies depends on which lists have entries. Only the two dates are bound as
            // parameters here.
            var sqlStatement = BuilderSql.GetReferenceList(driverIds, vehicleIds, companyCardIds, sFile);

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.CommandTimeout = Timeout;
                    command.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime) { Value = DateTime.SpecifyKind(startDate, DateTimeKind.Utc) });
                    // The end bound is moved to midnight at the start of the following day so that
                    // the whole last day is included. For example, 14:30 on some day becomes 00:00
                    // on the next day, while startDate keeps its time of day.
                    endDate = endDate.Date.AddDays(1);
                    command.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime) { Value = DateTime.SpecifyKind(endDate, DateTimeKind.Utc) });

                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        try
                        {
                            while (dataReader.Read())
                            {
                                // Maps one row; validation state, parse state and generation are
                                // copied as raw numbers without interpretation.
                                ReferenceExport export = new ReferenceExport
                                {
                                    RefType = dataReader.GetFieldValue<short>("reftype"),
                                    DisplayName = dataReader.GetFieldValue<string>("displayName"),
                                    Identification = dataReader.GetFieldValue<string>("ix_identification"),
                                    Id = dataReader.GetFieldValue<long>("id"),
                                    IxReference = dataReader.GetFieldValue<long>("ix_reference"),
                                    FirstTime = DateTime.SpecifyKind(dataReader.GetFieldValue<DateTime>("firstdtime"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone),
                                    LastTime = DateTime.SpecifyKind(dataReader.GetFieldValue<DateTime>("lastdtime"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone),
                                    CollectionTime = DateTime.SpecifyKind(dataReader.GetFieldValue<DateTime>("collection_dtime"), DateTimeKind.Utc).UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone),
                                    ValidationState = dataReader.GetFieldValue<short>("validation_state"),
                                    ParseState = dataReader.GetFieldValue<short>("parse_state"),
                                    Generation = dataReader.GetFieldValue<byte>("generation")
                                };

                                // This uses the same per-type reformatting as GetFileUploadData.
                                // The Identification that FilterResultsTable later turns into a
                                // token comes from the Id column and not from this text.
                                if (export.RefType == (short)ReferenceTypes.DriverCard)
                                {
                                    ActuatorsIdentifications ident = ActuatorsIdentifications.CreateDeep(Encoding.ASCII.GetBytes(export.Identification));
                                    export.Identification = ident.IdentificationFormattedString;
                                }
                                else if (export.RefType == (int)ReferenceTypes.VehicleUnit || export.RefType == (int)ReferenceTypes.VehicleUnit)
                                {
                                    export.Identification = new VehicleRegistrationIdentification(new BsBufferItem(EventSourceIdentificationUtils.Convert(export.Identification))).ToString();
                                }
                                else if (export.RefType == (int)ReferenceTypes.CompanyCard)
                                {
                                    export.DisplayName = ActuatorsIdentifications.IdentificationToFormattedString(export.DisplayName, true).Replace(ReferenceTypes.CompanyCard.ToString() + ",", "");
                                }

                                referenceExportList.Add(export);
                            }
                        }
                        finally
                        {
                            // Always call Close when done reading.
                            dataReader.Close();
                        }
                    }
                }
            }

            // The driver filter runs only when driver ids were requested. It is given the same
            // widened endDate that was sent to the query.
            if (driverIds.Count > 0)
            {
                // Pruning happens in place after all rows are read and touches only driver card
                // rows, so vehicle and company card rows always pass through unchanged.
                FilterResultsTable(referenceExportList, startDate, endDate, ignoreAdditionalFiles);
            }

            return referenceExportList;
        }

        /// <summary>
        /// Walks the list once and treats consecutive driver card rows with the same Id as one
        /// group. Indices to drop are collected first and removed at the end, so no element shifts
        /// while the scan is still running.
        /// </summary>
        private void FilterResultsTable(List<ReferenceExport> files, DateTime startDate, DateTime endDate, bool ignoreExtraDataWithinxDays)
        {
            // prevId marks the current group. lastDownloadTime is the LastTime of the most recent
            // row kept by the seven-day rule. lastAppended records that the look-ahead rule has
            // stopped for this group.
            string prevId = null;
            DateTime? lastDownloadTime = null;
            List<int> removeRowsIndexList = new List<int>();
            bool lastAppended = false;

            for (int i = 0; i < files.Count; i++)
            {
                ReferenceExport file = files[i];

                // Rows of any other reference type are skipped completely, so they are never
                // removed and never end or start a group.
                if ((byte)file.RefType == (int)ReferenceTypes.DriverCard)
                {
                    DateTime firstDownloadTime = file.FirstTime;
                    DateTime lastExtraDataDateTime = file.LastTime;
                    DateTime extraDataCollectionTime = file.CollectionTime;

                    string token = file.Id.ToString();
                    bool removeRow = false;

                    // A change of Id starts a new group, and all per-group state is reset.
                    if (prevId is null || !token.Equals(prevId))
                    {
                        prevId = token;
                        lastDownloadTime = null;
                        lastAppended = false;
                    }

                    bool rowIsWithinRange = true;
                    // A row is out of range only when its period from FirstTime to LastTime misses
                    // the window and its collection time also falls outside it. A row collected
                    // inside the window is kept even if its data lies elsewhere.
                    if (((firstDownloadTime > endDate) || (lastExtraDataDateTime < startDate)) && (extraDataCollectionTime < startDate || extraDataCollectionTime > endDate))
                    {
                        rowIsWithinRange = false;
                    }

                    // Look-ahead rule: while the next row belongs to the same card and its
                    // LastTime is past endDate, the current row is dropped. The first row that
                    // does not meet this sets lastAppended and ends the rule for the group. The
                    // list's last row has no successor and is never dropped by this rule.
                    if (!lastAppended)
                    {
                        if (i + 1 < files.Count)
                        {
                            ReferenceExport nextFile = files[i + 1];
                            string nextToken = nextFile.Id.ToString();
                            DateTime nextLastExtraDataDateTime = nextFile.LastTime;

                            // This drop applies whether or not the current row is in range.
                            if (token.Equals(nextToken) && nextLastExtraDataDateTime > endDate)
                            {
                                removeRow = true;
                            }
                            else
                            {
                                lastAppended = true;
                            }
                        }
                    }

                    // Seven-day rule: this runs only for rows that survived the look-ahead and lie
                    // in range, and only when ignoreExtraDataWithinxDays is true.
                    if (!removeRow && rowIsWithinRange && ignoreExtraDataWithinxDays)
                    {
                        if (lastDownloadTime == null)
                        {
                            lastDownloadTime = lastExtraDataDateTime;
                        }
                        else
                        {
                            // The gap is the last kept LastTime minus this row's LastTime. If a
                            // kept row ends on day 20, a row ending on day 15 gives 5 days and is
                            // dropped, while one ending on day 12 gives 8 days, is kept and
                            // becomes the new reference. A negative gap also counts as under seven
                            // days.
                            if (((TimeSpan)(lastDownloadTime - lastExtraDataDateTime)).TotalDays < MaximumIntervalDays)
                            {
                                removeRow = true;
                            }
                            else
                            {
                                lastDownloadTime = lastExtraDataDateTime;
                            }
                        }
                    }

                    // A row is dropped if either rule removed it or it is out of range.
                    // Out-of-range rows never update lastDownloadTime.
                    if (removeRow || !rowIsWithinRange)
                    {
                        removeRowsIndexList.Add(i);
                    }
                }
            }

            // Removing from the highest index down keeps the lower recorded indices pointing at
            // the right rows.
            for (int i = removeRowsIndexList.Count - 1; i >= 0; i--)
            {
                files.RemoveAt(removeRowsIndexList[i]);
            }
        }

        public int GetGetCountOfActiveDriversForWebSubscription(DateTime lastEventFromDriverCard, bool doNotCheckTimeRange)
        {
            var retVal = 0;
            var sqlStatement = BuilderSql.GetGetCountOfActiveDriversForWebSubscription();

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@lastEventFromDriverCard", lastEventFromDriverCard);
                    command.Parameters.AddWithValue("@doNotCheckTimeRange", doNotCheckTimeRange);
                    command.CommandTimeout = Timeout;
                    // ExecuteScalar returns the first column of the first row. The query has to
                    // yield an int there, because an empty result gives null and the unboxing cast
                    // would throw.
                    retVal = (int)command.ExecuteScalar();
                }
            }


            return retVal;
        }

        /// <summary>
        /// Runs a statement with no parameters and returns one entry per row: the user id, the
        /// login, the group name and the "name" column as NewGroup.
        /// </summary>
        public List<UserAssignedGroup> GetUserAssignedGroup()
        {
            var retVal = new List<UserAssignedGroup>();
            var sqlStatement = BuilderSql.GetUserAssignedGroupSql();

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.CommandTimeout = Timeout;
                    using (SqlDataReader dataReader = command.ExecuteReader())
                    {
                        try
                        {
                            while (dataReader.Read())
                            {
                                var row = new UserAssignedGroup
                                {
                                    UserId = dataReader.GetFieldValue<long>("ix_user"),
                                    UserEmail = dataReader.GetFieldValue<string>("ulogin"),
                                    GroupName = dataReader.GetFieldValue<string>("gname"),
                                    NewGroup = dataReader.GetFieldValue<string>("name")
                                };
                                retVal.Add(row);
                            }
                        }
                        finally
                        {
                            // Always call Close when done reading.
                            dataReader.Close();
                        }
                    }
                }
            }

            return retVal;
        }

        public void MoveDrivers(long originalGroupId, long newGroupId)
        {
            // The three DELETEs remove driver-to-group links that would repeat a driver's home
            // group or a link once the move is done. They cover a home driver linked into the new
            // group, a driver homed in the new group and linked to the old one, and a driver
            // linked to both. Only then are the home groups and the remaining links re-pointed.
            // For example, a driver homed in group 5 and linked to group 9 loses that link before
            // moving from 5 to 9.
            var sqlStatement = @"
-- remove linking if real driver is moving to group with linked driver
DELETE dg
FROM [t_driver_group] as dg
INNER JOIN [t_drivers] as d
	on dg.[driverid] = d.[ix_driver] and dg.[groupid] = @newGroupId
WHERE d.groupid = @originalGroupId

-- remove linking if linked driver is moving to group with real driver
DELETE dg
FROM [t_driver_group] as dg
INNER JOIN [t_drivers] as d
	on dg.[driverid] = d.[ix_driver] and dg.[groupid] = @originalGroupId
WHERE d.groupid = @newGroupId

-- remove linking if linked driver is moving to group with linked driver
DELETE dgd
FROM [t_driver_group] as dgd
INNER JOIN [t_driver_group] as dgs
	on dgd.[driverid] = dgs.[driverid] and dgd.[groupid] = @newGroupId
WHERE dgs.groupid = @originalGroupId

UPDATE [t_drivers]
SET [groupid] = @newGroupId
WHERE [groupid] = @originalGroupId

UPDATE [t_driver_group]
SET [groupid] = @newGroupId
WHERE [groupid] = @originalGroupId";

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@originalGroupId", originalGroupId);
                    command.Parameters.AddWithValue("@newGroupId", newGroupId);
                    command.CommandTimeout = Timeout;
                    // The batch has no explicit transaction, so under default settings each
                    // statement commits on its own. Passing the same id for both groups makes the
                    // third DELETE match every link row of that group with itself and delete them
                    // all.
                    command.ExecuteNonQuery();
                }
            }
        }

        public void MoveVehicles(long originalGroupId, long newGroupId)
        {
            // This is the same ordered batch as MoveDrivers applied to vehicles and
            // t_vehicle_group. Link rows are deleted before any group column is updated, and equal
            // group ids likewise delete every vehicle link of that group.
            var sqlStatement = @"
-- remove linking if real vehicle is moving to group with linked vehicle
DELETE vg
FROM [t_vehicle_group] as vg
INNER JOIN [t_vehicles] as v
	on vg.[vehicleid] = v.[ix_vehicle] and vg.[groupid] = @newGroupId
WHERE v.groupid = @originalGroupId

-- remove linking if linked vehicle is moving to group with real vehicle
DELETE vg
FROM [t_vehicle_group] as vg
INNER JOIN [t_vehicles] as v
	on vg.[vehicleid] = v.[ix_vehicle] and vg.[groupid] = @originalGroupId
WHERE v.groupid = @newGroupId

-- remove linking if linked vehicle is moving to group with linked vehicle
DELETE vgd
FROM [t_vehicle_group] as vgd
INNER JOIN [t_vehicle_group] as vgs
	on vgd.[vehicleid] = vgs.[vehicleid] and vgd.[groupid] = @newGroupId
WHERE vgs.groupid = @originalGroupId

UPDATE [t_vehicles]
SET [groupid] = @newGroupId
WHERE [groupid] = @originalGroupId

UPDATE [t_vehicle_group]
SET [groupid] = @newGroupId
WHERE [groupid] = @originalGroupId";

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@originalGroupId", originalGroupId);
                    command.Parameters.AddWithValue("@newGroupId", newGroupId);
                    command.CommandTimeout = Timeout;
                    command.ExecuteNonQuery();
                }
            }
        }

        public void MoveCompanyCards(long originalGroupId, long newGroupId)
        {
            // Company cards have only a group column here and no link table, so the move is a
            // single UPDATE. Equal ids leave the rows as they were.
            var sqlStatement = @"UPDATE [t_company_cards] SET [groupid] = @newGroupId WHERE [groupid] = @originalGroupId ";

            using (var sqlConnection = new SqlConnectionWrapper(_connectionString).Connection)
            {
                using (SqlCommand command = new SqlCommand(sqlStatement, sqlConnection))
                {
                    command.Parameters.AddWithValue("@originalGroupId", originalGroupId);
                    command.Parameters.AddWithValue("@newGroupId", newGroupId);
                    command.CommandTimeout = Timeout;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
