/*
 * Records audit log entries about who changed which driver, vehicle, user or group, either queuing
 * them or writing them at once through a LogLoader built from the connection string. Every entry
 * is built by CreateEntity, which stamps the current local time, this logger's module and the
 * Windows user name. The AddLog family appends to TempLogs and writes nothing until the
 * parameterless Log() removes repeated entries, hands the list to LogLoader.CreateLogEntries and
 * clears it. The other Log overloads, and the LogDriver, LogVehicle, LogUser and LogGroup helpers,
 * skip the queue and write one entry each with CreateLogEntry.
 */
using DradeVik.Tplus.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Logging;

namespace TPlus.Wrapper.Logging
{
    public class Logger
    {
        /// <summary>
        /// _module and _winUsername are set only in the constructor and are copied onto every
        /// entity by CreateEntity.
        /// </summary>
        private string _module;
        private string _winUsername;
        /// <summary>
        /// Each Logger builds its own loader, used both for batch flushes and for single immediate
        /// writes.
        /// </summary>
        private readonly LogLoader _logLoader;

        /// <summary>
        /// Holds entries queued by the AddLog family until Log() flushes them. The property has a
        /// public setter, and both RemoveDuplicateLogEntries and Log() act on whatever list it
        /// holds at that moment.
        /// </summary>
        public List<LogEntity> TempLogs { get; set; } = new List<LogEntity>();

        public Logger(string module, string connectionString, string winUsername = null)
        {
            _module = module;
            // The ?? operator replaces only null, so an empty string passed in is kept as the
            // Windows user name.
            _winUsername = winUsername ?? Environment.UserName;
            _logLoader = new LogLoader(connectionString);
        }

        public void AddLog(long? loggedByUserId, string loggedByUsername, long? affectedDriverId, long? affectedVehicleId, long? affectedUserId, long? affectedGroupId, string affectedEntityName, EntityType? affectedEntityType, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            // A change with neither an old nor a new value is dropped and nothing is queued.
            // changedValue must not be null, since its properties are read straight away.
            if (string.IsNullOrEmpty(changedValue.OldValue) && string.IsNullOrEmpty(changedValue.NewValue))
            {
                return;
            }
            // At most one side can be empty at this point, so only one branch runs. The empty side
            // becomes "-", so a phone change from "" to "123" reads "Phone: - --> 123" rather than
            // "Phone:  --> 123".
            if (string.IsNullOrEmpty(changedValue.OldValue))
            {
                changedValue.OldValue = "-";
            }
            else if (string.IsNullOrEmpty(changedValue.NewValue))
            {
                changedValue.NewValue = "-";
            }

            // The comment takes the form "ValueName: OldValue --> NewValue"; for example,
            // ValueName "Status", old "Active" and new "Inactive" give "Status: Active -->
            // Inactive".
            var entry = CreateEntity(loggedByUserId, loggedByUsername, affectedDriverId, affectedVehicleId, affectedUserId, affectedGroupId, affectedEntityName, affectedEntityType, type, level, action, changedValue.ValueName + ": " + changedValue.OldValue + " --> " + changedValue.NewValue);

            TempLogs.Add(entry);
        }

        /// <summary>
        /// Takes the comment text as it is, with no empty check, so a null or empty comment is
        /// still queued. The built entry is returned to the caller as well as queued.
        /// </summary>
        public LogEntity AddLog(long? loggedByUserId, string loggedByUsername, long? affectedDriverId, long? affectedVehicleId, long? affectedUserId, long? affectedGroupId, string affectedEntityName, EntityType? affectedEntityType, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            var entry = CreateEntity(loggedByUserId, loggedByUsername, affectedDriverId, affectedVehicleId, affectedUserId, affectedGroupId, affectedEntityName, affectedEntityType, type, level, action, comment);

            TempLogs.Add(entry);

            return entry;
        }

        /// <summary>
        /// The Add*Log helpers set only the id of their own entity kind and the matching
        /// EntityType, and pass null for the other three ids. Their LogChange overloads keep the
        /// empty-change skip of AddLog.
        /// </summary>
        public void AddDriverLog(long? loggedByUserId, string loggedByUsername, long affectedDriverId, string affectedDriverName, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            AddLog(loggedByUserId, loggedByUsername, affectedDriverId, null, null, null, affectedDriverName, EntityType.Driver, type, level, action, changedValue);
        }

        public void AddDriverLog(long? loggedByUserId, string loggedByUsername, long affectedDriverId, string affectedDriverName, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            AddLog(loggedByUserId, loggedByUsername, affectedDriverId, null, null, null, affectedDriverName, EntityType.Driver, type, level, action, comment);
        }

        public void AddUserLog(long? loggedByUserId, string loggedByUsername, long affectedUserId, string affectedUsername, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            AddLog(loggedByUserId, loggedByUsername, null, null, affectedUserId, null, affectedUsername, EntityType.User, type, level, action, changedValue);
        }

        public void AddUserLog(long? loggedByUserId, string loggedByUsername, long affectedUserId, string affectedUsername, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            AddLog(loggedByUserId, loggedByUsername, null, null, affectedUserId, null, affectedUsername, EntityType.User, type, level, action, comment);
        }

        public void AddVehicleLog(long? loggedByUserId, string loggedByUsername, long affectedVehicleId, string affectedVehicleLabel, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            AddLog(loggedByUserId, loggedByUsername, null, affectedVehicleId, null, null, affectedVehicleLabel, EntityType.Vehicle, type, level, action, changedValue);
        }

        public void AddVehicleLog(long? loggedByUserId, string loggedByUsername, long affectedVehicleId, string affectedVehicleLabel, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            AddLog(loggedByUserId, loggedByUsername, null, affectedVehicleId, null, null, affectedVehicleLabel, EntityType.Vehicle, type, level, action, comment);
        }

        public void AddGroupLog(long? loggedByUserId, string loggedByUsername, long affectedGroupId, string affectedGroupName, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            AddLog(loggedByUserId, loggedByUsername, null, null, null, affectedGroupId, affectedGroupName, EntityType.Group, type, level, action, changedValue);
        }

        public void AddGroupLog(long? loggedByUserId, string loggedByUsername, long affectedGroupId, string affectedGroupName, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            AddLog(loggedByUserId, loggedByUsername, null, null, null, affectedGroupId, affectedGroupName, EntityType.Group, type, level, action, comment);
        }

        /// <summary>
        /// Duplicates are removed before the write, so only the survivors reach CreateLogEntries.
        /// Clear runs only after the awaited write finishes, so if CreateLogEntries throws, the
        /// queue keeps its entries for a later call.
        /// </summary>
        public async Task Log()
        {
            RemoveDuplicateLogEntries();
            await _logLoader.CreateLogEntries(TempLogs);
            TempLogs.Clear();
        }

        /// <summary>
        /// Writes at once, bypassing TempLogs and duplicate removal. Unlike AddLog, it neither
        /// skips an empty change nor substitutes "-". An empty old value with new value "5" and
        /// ValueName "Count" yields "Count:  --&gt; 5", and an empty change is still written.
        /// </summary>
        public async Task Log(long? loggedByUserId, string loggedByUsername, long? affectedDriverId, long? affectedVehicleId, long? affectedUserId, long? affectedGroupId, string affectedEntityName, EntityType? affectedEntityType, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {            
            var logEntity = CreateEntity(loggedByUserId, loggedByUsername, affectedDriverId, affectedVehicleId, affectedUserId, affectedGroupId, affectedEntityName, affectedEntityType, type, level, action, changedValue.ValueName + ": " + changedValue.OldValue + " --> " + changedValue.NewValue);
            await _logLoader.CreateLogEntry(logEntity);
        }

        public async Task Log(long? loggedByUserId, string loggedByUsername, long? affectedDriverId, long? affectedVehicleId, long? affectedUserId, long? affectedGroupId, string affectedEntityName, EntityType? affectedEntityType, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            var logEntity = CreateEntity(loggedByUserId, loggedByUsername, affectedDriverId, affectedVehicleId, affectedUserId, affectedGroupId, affectedEntityName, affectedEntityType, type, level, action, comment);
            await _logLoader.CreateLogEntry(logEntity);
        }

        /// <summary>
        /// Writes an entry whose type says all (a login or a logout): level Info, no action, no comment.
        /// </summary>
        public async Task Log(long? loggedByUserId, string loggedByUsername, long? affectedDriverId, long? affectedVehicleId, long? affectedUserId, long? affectedGroupId, string affectedEntityName, EntityType? affectedEntityType, LogTypes type)
        {
            // The cast selects the string-comment overload, so the entry is written immediately
            // with a null comment.
            await Log(loggedByUserId, loggedByUsername, affectedDriverId, affectedVehicleId, affectedUserId, affectedGroupId, affectedEntityName, affectedEntityType, type, LogLevel.Info, LogAction.None, (string)null);
        }

        /// <summary>
        /// LogDriver, LogVehicle, LogUser and LogGroup mirror the Add*Log helpers but write
        /// immediately through the matching Log overload, so duplicate removal never applies to
        /// them.
        /// </summary>
        public async Task LogDriver(long? loggedByUserId, string loggedByUsername, long affectedDriverId, string affectedDriverName, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            await Log(loggedByUserId, loggedByUsername, affectedDriverId, null, null, null, affectedDriverName, EntityType.Driver, type, level, action, comment);
        }

        public async Task LogDriver(long? loggedByUserId, string loggedByUsername, long affectedDriverId, string affectedDriverName, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            await Log(loggedByUserId, loggedByUsername, affectedDriverId, null, null, null, affectedDriverName, EntityType.Driver, type, level, action, changedValue);
        }

        public async Task LogVehicle(long? loggedByUserId, string loggedByUsername, long affectedVehicleId, string affectedVehicleLabel, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            await Log(loggedByUserId, loggedByUsername, null, affectedVehicleId, null, null, affectedVehicleLabel, EntityType.Vehicle, type, level, action, comment);
        }

        public async Task LogVehicle(long? loggedByUserId, string loggedByUsername, long affectedVehicleId, string affectedVehicleLabel, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            await Log(loggedByUserId, loggedByUsername, null, affectedVehicleId, null, null, affectedVehicleLabel, EntityType.Vehicle, type, level, action, changedValue);
        }

        public async Task LogUser(long? loggedByUserId, string loggedByUsername, long affectedUserId, string affectedUserName, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            await Log(loggedByUserId, loggedByUsername, null, null, affectedUserId, null, affectedUserName, EntityType.User, type, level, action, comment);
        }

        public async Task LogUser(long? loggedByUserId, string loggedByUsername, long affectedUserId, string affectedUserName, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            await Log(loggedByUserId, loggedByUsername, null, null, affectedUserId, null, affectedUserName, EntityType.User, type, level, action, changedValue);
        }

        public async Task LogGroup(long? loggedByUserId, string loggedByUsername, long affectedGroupId, string affectedGroupName, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            await Log(loggedByUserId, loggedByUsername, null, null, null, affectedGroupId, affectedGroupName, EntityType.Group, type, level, action, comment);
        }

        public async Task LogGroup(long? loggedByUserId, string loggedByUsername, long affectedGroupId, string affectedGroupName, LogTypes type, LogLevel level, LogAction action, LogChange changedValue)
        {
            await Log(loggedByUserId, loggedByUsername, null, null, null, affectedGroupId, affectedGroupName, EntityType.Group, type, level, action, changedValue);
        }

        /// <summary>
        /// DateCreated uses DateTime.Now in local time. That timestamp is also the order
        /// RemoveDuplicateLogEntries walks in, and it is the only field that comparison ignores.
        /// </summary>
        private LogEntity CreateEntity(long? loggedByUserId, string loggedByUsername, long? affectedDriverId, long? affectedVehicleId, long? affectedUserId, long? affectedGroupId, string affectedEntityName, EntityType? AffectedEntityType, LogTypes type, LogLevel level, LogAction action, string comment)
        {
            return new LogEntity
            {
                DateCreated = DateTime.Now,
                LoggedByUserId = loggedByUserId,
                LoggedByUserName = loggedByUsername,
                LoggedByWinUserName = _winUsername,
                AffectedDriverId = affectedDriverId,
                AffectedVehicleId = affectedVehicleId,
                AffectedUserId = affectedUserId,
                AffectedGroupId = affectedGroupId,
                AffectedEntityName = affectedEntityName,
                AffectedEntityType = AffectedEntityType,
                Type = type,
                Level = level,
                Action = action,
                Module = _module,
                Comment = comment
            };
        }

        /// <summary>
        /// Keeps only the latest of each group of matching queued entries. Entries match when every
        /// field except DateCreated is equal, so the same change queued twice at different times
        /// counts as a repeat.
        /// </summary>
        private void RemoveDuplicateLogEntries()
        {
            List<LogEntity> duplicates = new List<LogEntity>();
            // The loop walks entries oldest first. OrderBy is stable, so entries with equal
            // timestamps keep their queue order.
            foreach (var item in TempLogs.OrderBy(x => x.DateCreated))
            {

                // Counts the matching entries not yet marked, including item itself. More than one
                // means a later match is still unmarked, so item is marked. With identical entries
                // A, B and C queued in that order, A sees 3 and B sees 2, so both are marked,
                // while C sees only itself and is kept. Each pass rescans the whole list, so the
                // work grows with the square of the queue length.
                if (TempLogs.Where(x => !duplicates.Contains(x)).Count(
                    x => x.LoggedByUserId == item.LoggedByUserId
                    && x.LoggedByUserName == item.LoggedByUserName
                    && x.LoggedByWinUserName == item.LoggedByWinUserName
                    && x.AffectedDriverId == item.AffectedDriverId
                    && x.AffectedVehicleId == item.AffectedVehicleId
                    && x.AffectedUserId == item.AffectedUserId
                    && x.AffectedGroupId == item.AffectedGroupId
                    && x.AffectedEntityName == item.AffectedEntityName
                    && x.AffectedEntityType == item.AffectedEntityType
                    && x.Type == item.Type
                    && x.Level == item.Level
                    && x.Action == item.Action
                    && x.Module == item.Module
                    && x.Comment == item.Comment
                    ) > 1)
                {
                    duplicates.Add(item);
                }
            }

            // Marked entries are removed only after the scan ends. The remaining entries keep
            // their original queue order for CreateLogEntries.
            foreach (var item in duplicates)
            {
                TempLogs.Remove(item);
            }
        }
    }
}
