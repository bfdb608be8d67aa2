/*
 * Reads and writes user rows in t_users and exposes both async and blocking entry points over the
 * same static helpers. Every read funnels into Retrieve, which appends a caller-built condition (a
 * WHERE clause or a join) to a fixed column list and maps each row through Create; single-user
 * lookups take the first match. Writes go through InsertOrUpdate, which allocates an id for new
 * users and binds all columns through AddValues. The blocking methods run the async helpers
 * through AsyncHelper.Wait, and deletes share a wrapper's connection and transaction so related
 * deletes commit together.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using DradeVik.Tplus.Entities.Org;
using System.Data.SqlClient;
using System.Data;
using DradeVik.Tplus.Credentials;
using AsyncBridge;
using System.Runtime.CompilerServices;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Stores only the connection string. The instance methods create a connection wrapper per
    /// call, while the static helpers take a caller's connection and transaction so that several
    /// steps can share one.
    /// </summary>
    public class UserLoader
    {
        public string ConnectionString { get; private set; }

        public UserLoader(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>
        /// The await sits inside the using block, so the wrapper stays alive until the query
        /// finishes. A negative id or no match gives an empty User rather than null.
        /// </summary>
        public async Task<User> GetById(long ixUser)
        {
            User user;
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                user = await RetrieveById(ixUser, wrapper.Connection, null);
            }
            return user;
        }

        /// <summary>
        /// Returns null for an empty login or when no exact match exists, unlike GetById, which
        /// returns an empty User.
        /// </summary>
        public async Task<User> GetByLoginName(string login)
        {
            User user;
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                user = await RetrieveByLogin(login, wrapper.Connection, null);
            }
            return user;
        }

        public DataTable GetUsersList()
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                return GetUsersList(wrapper.Connection);
            }
        }

        /// <summary>
        /// Selects a subset of columns and leaves out upwd. SqlDataAdapter.Fill opens and closes
        /// the connection itself if it is closed.
        /// </summary>
        public DataTable GetUsersList(SqlConnection conn)
        {
            var dt = new DataTable();
            string sql = "select ix_user, ulogin, name, role, lastPasswordChange, email from t_users";
            SqlDataAdapter da = new SqlDataAdapter(sql, conn);
            da.Fill(dt);

            return dt;
        }

        public List<User> GetAllUsers()
        {
            List<User> users = null;

            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                using (var w = AsyncHelper.Wait)
                {
                    // Retrieve with a null condition and null parameters selects every user. Run
                    // blocks until the task completes, then the callback assigns the list to the
                    // local.
                    w.Run(Retrieve(wrapper.Connection, null, null, null), r => users = r);
                }

            }

            return users;
        }

        public User GetByIdSync(long ixUser)
        {
            User user = null;
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                using (var w = AsyncHelper.Wait)
                {
                    w.Run(RetrieveById(ixUser, wrapper.Connection, null), r => user = r);
                }
            }
            return user;
        }

        public async Task<User> CloneUser(User user, long[] userGroups)
        {
            // The clone is stored first so that newUser.IxUser holds its stored id before
            // CloneUserGroup copies group links from user.IxUser to it for the given groups.
            var newUser = user.Clone();
            await this.Store(newUser);

            var dss = new DataStoreService(ConnectionString, true);
            await dss.CloneUserGroup(user.IxUser, newUser.IxUser, userGroups);
            return newUser;
        }

        public List<User> GetAdminUsers()
        {
            List<User> listAdminUsers = null;
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                using (var w = AsyncHelper.Wait)
                {
                    // Role.Admin is cast to long and matched as a bit mask; see GetAllUsersByRole.
                    w.Run(GetAllUsersByRole((long)Role.Admin, wrapper.Connection), r => listAdminUsers = r);
                }

            }

            return listAdminUsers;
        }



        public void DeleteUser(User user)
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString, IsolationLevel.ReadCommitted))
            {
                // Only positive ids run the delete and the commit; otherwise the wrapper is
                // disposed with nothing done.
                if (user.IxUser > 0)
                {
                    this.DeleteUser(user.IxUser, wrapper.Connection, wrapper.Transaction);
                    wrapper.CommitAndClose();
                }
            }

        }


        public int DeleteUser(long userId, SqlConnection conn, SqlTransaction tran)
        {
            string sql = "delete from t_users where ix_user = @ixUser";
            using (SqlCommandWrapper wrapper = new SqlCommandWrapper(sql, conn, tran, IsolationLevel.Unspecified))
            {
                // Runs in the same transaction before the delete, so it commits or fails together
                // with it.
                LogLoader.UpdateUserForeignKeyWithNull(userId, conn, tran);
                wrapper.Command.Parameters.AddWithValue("@ixUser", userId);

                // Returns the number of rows removed, which is 0 when the id is unknown.
                return wrapper.Command.ExecuteNonQuery();
            }
        }

        public async Task<List<User>> GetAllUsersByRole(long role)
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString))
            {
                return await UserLoader.GetAllUsersByRole(role, wrapper.Connection);
            }

        }



        public static async Task<List<User>> GetAllUsersByRole(long role, SqlConnection conn)
        {
            // Bit-mask match: a user is selected when every bit of the requested role is set.
            // Example: stored role 5 (101) matches a request for 4 (100) since 5 & 4 = 4, but not
            // a request for 6 (110) since 5 & 6 = 4.
            string condition = @"where [role] & @role = @role";
            var param1 = new SqlParameter("@role", SqlDbType.BigInt) { Value = role };
            
            return await Retrieve(conn, null, condition, param1);
        }

        public async Task<bool> Store(User user)
        {
            using (var conn = new SqlConnectionWrapper(this.ConnectionString).Connection)
            {
                return await InsertOrUpdate(user, conn, null);
            }
        }

        public async Task<bool> Store(User user, SqlConnection conn, SqlTransaction tran)
        {
            return await UserLoader.InsertOrUpdate(user, conn, tran);
        }

        private static async Task<bool> InsertOrUpdate(User user, SqlConnection conn, SqlTransaction tran)
        {
            // if DB id is empty => new entry
            // else update entry in the DB
           
            string sql;
            // Only negative ids count as new. Zero falls through to the update, which then matches
            // a row with ix_user = 0 if one exists.
            if (user.IxUser < 0)
            {
                // retrieve id for this user from db
                user.IxUser = LoaderHelpers.AllocateIds(AllocateIdTable.TUsers, 1, conn, tran);

                // The allocated id is written onto user before the insert runs, so the caller sees
                // it on the object afterwards; AllocateIds is asked for a block of 1.
                sql = @"insert into t_users ( ix_user
                    , ulogin
                    , name
                    , upwd
                    , role
                    , is_activ
                    , new_group
                    , new_group_mode
                    , lastin
                    , lastPasswordChange
                    , email
                    , last_changed_by
                    , last_changed_on) values  (@ix_user
                    , @ulogin
                    , @name
                    , @upwd
                    , @role
                    , @is_activ
                    , @new_group
                    , @new_group_mode
                    , @lastin
                    , @lastPasswordChange
                    , @email
                    , @last_changed_by
                    , @last_changed_on)";
            }
            else
            {
                sql = @"update t_users 
                        set ulogin = @ulogin
                        , name = @name
                        , upwd = @upwd
                        , role = @role
                        , is_activ = @is_activ
                        , new_group = @new_group
                        , new_group_mode = @new_group_mode
                        , lastin = @lastin
                        , lastPasswordChange = @lastPasswordChange
                        , email = @email
                        , last_changed_by = @last_changed_by
                        , last_changed_on = @last_changed_on
                        where ix_user =  @ix_user";
            }
            using (SqlCommandWrapper wrapper = new SqlCommandWrapper(sql, conn, tran))
            {
                SqlCommand sqlc = wrapper.Command;
                AddValues(user, sqlc);
                // IsNotNull records whether the statement touched a row and is also the return
                // value.
                user.IsNotNull = await sqlc.ExecuteNonQueryAsync() > 0;
                // CommitAndClose is called on the command wrapper after execution, whether or not
                // a row was affected.
                wrapper.CommitAndClose();
            }
            return user.IsNotNull;

        }

        public static async Task<User> RetrieveById(long ixUser, SqlConnection conn, SqlTransaction tran)
        {
            // A negative id returns without touching the database and, like a missing row, yields
            // an empty User instead of null, so a null check cannot detect it.
            if (ixUser < 0)
                return new User() ;

            string condition = @"where [ix_user] = @ixuser";
            var param1 = new SqlParameter("@ixuser", SqlDbType.BigInt) { Value = ixUser };
            var actIds = await Retrieve(conn, tran, condition, param1);
            if (actIds.Count < 1)
                return new User();

            return actIds[0];
        }

        public async Task<List<User>> GetGroupReferencedUsers(long groupid)
        {
            // The join is appended after FROM t_users, so the condition carries both the join and
            // its WHERE. Only users linked to groupid through t_user_group come back, one per
            // matching link row.
            string condition =
                @"
                
                inner join t_user_group on t_user_group.userid = t_users.ix_user 
                where t_user_group.groupid = @groupId";
            var param1 = new SqlParameter("@groupId", SqlDbType.BigInt) { Value = groupid };

            using (var conn = new SqlConnectionWrapper(this.ConnectionString).Connection)
            {
                return await Retrieve(conn, null, condition, param1);
            }
        }

        public async Task<List<User>> GetUsersWithDefaultGroup(long groupid)
        {
            // Matches users whose default new_group is the given group, not users linked through
            // t_user_group.
            string condition =
                @"
                where new_group = @groupId";
            var param1 = new SqlParameter("@groupId", SqlDbType.BigInt) { Value = groupid };

            using (var conn = new SqlConnectionWrapper(this.ConnectionString).Connection)
            {
                return await Retrieve(conn, null, condition, param1);
            }
        }

        public async Task<User> RetrieveDomainUserByLogin(string loginName)
        {
            if (String.IsNullOrEmpty(loginName))
                return null;

            // The pattern %login% finds candidates anywhere in ulogin, and any % or _ inside
            // loginName also acts as a wildcard. The loop below keeps only a backslash-qualified
            // login: for abc, X\abc is returned, but X\abc2 or a bare abc are skipped.
            string condition = @"where [ulogin] like @domainlogin";
            var param1 = new SqlParameter("@domainlogin", SqlDbType.NVarChar) { Value = "%" + loginName + "%" };
            using (var conn = new SqlConnectionWrapper(this.ConnectionString).Connection)
            {
                var users = await Retrieve(conn, null, condition, param1);
                if (users.Count > 0)
                {
                    foreach (var user in users)
                    {
                        var parts = user.Login.Split('\\');
                        // Split cuts at every backslash, and only the segment between the first
                        // and second is compared, exactly and case-sensitively. For A\abc\x,
                        // parts[1] is abc, so it still matches.
                        if (parts.Length > 1 && parts[1] == loginName)
                            return user;
                    }
                }
            }
            return null;
        }

        public static async Task<User> RetrieveByLogin(string loginName, SqlConnection conn, SqlTransaction tran)
        {
            if (String.IsNullOrEmpty(loginName))
                return null;

            string condition = @"where [ulogin] = @ulogin";
            var param1 = new SqlParameter("@ulogin", SqlDbType.NVarChar) { Value = loginName };
            var actIds = await Retrieve(conn, tran, condition, param1);
            if (actIds.Count < 1)
                return null;

            return actIds[0];
        }

        /// <summary>
        /// condition defaults to null and formats as empty, which selects every user. parameters
        /// can arrive as null when a caller passes null explicitly, which the check below skips.
        /// </summary>
        private static async Task<List<User>> Retrieve(SqlConnection conn
            , SqlTransaction tran
            , string condition = null
            , params SqlParameter[] parameters)
        {
            string sql = string.Format(@"
                select [ix_user]
                      ,[ulogin]
                      ,[name]
                      ,[upwd]
                      ,[role]
                      ,[is_activ]
                      ,[new_group]
                      ,[new_group_mode]
                      ,[lastin]
                      ,[lastPasswordChange]
                      ,email
                      ,last_changed_by
                      ,last_changed_on
                from [t_users] {0}
                ", condition ?? "");

            var list = new List<User>();
            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                if (parameters != null)
                {
                    sqlc.Parameters.AddRange(parameters);
                }
                // Rows are read asynchronously into the list; an empty result gives an empty list,
                // never null.
                using (SqlDataReader reader = await sqlc.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                        list.Add(Create(reader));
                }
            }
            return list;
        }

        private static User Create(SqlDataReader reader)
        {
            // Every column except lastin, lastPasswordChange and the last two is read as non-null;
            // a NULL in any of them throws here. A NULL date is read back as DateTime.MinValue.
            User Info = new User(reader.GetFieldValue<long>("ix_user"));

            Info.Login = reader.GetFieldValue<string>("ulogin"); 
            Info.Name = reader.GetFieldValue<string>("name");
            Info.Password = reader.GetFieldValue<string>("upwd");
            Info.Role = reader.GetFieldValue<long>("role");
            Info.IsActive = reader.GetFieldValue<bool>("is_activ");
            Info.NewGroup = reader.GetFieldValue<long>("new_group");
            Info.NewGroupMode = reader.GetFieldValue<User.NewGroupModes>("new_group_mode");
            Info.LastLogin = reader.GetFieldValue<DateTime?>("lastin") ?? DateTime.MinValue;
            Info.LastPasswordChange = reader.GetFieldValue<DateTime?>("lastPasswordChange") ?? DateTime.MinValue;
            Info.Email = reader.GetFieldValue<string>("email");
            Info.LastChangedBy = reader.GetFieldValue<long?>("last_changed_by");
            Info.LastChangedOn = reader.GetFieldValue<DateTime?>("last_changed_on");
            return Info;
        }

        private static void AddValues(User a, SqlCommand sqlc)
        {
            // Both the insert and the update use @ix_user, so one parameter set serves either
            // statement.
            sqlc.Parameters.AddWithValue("@ix_user", a.IxUser);
            sqlc.Parameters.AddWithValue("@ulogin", a.Login);
            sqlc.Parameters.AddWithValue("@name", a.Name);
            sqlc.Parameters.AddWithValue("@upwd", a.Password);
            sqlc.Parameters.AddWithValue("@role", a.Role);
            sqlc.Parameters.AddWithValue("@is_activ", a.IsActive);
            sqlc.Parameters.AddWithValue("@new_group", a.NewGroup);
            sqlc.Parameters.AddWithValue("@new_group_mode", a.NewGroupModeValue);
            // DateTime.MinValue is written as NULL and Create maps NULL back to MinValue, so unset
            // dates survive a round trip.
            sqlc.Parameters.AddWithNullableValue("@lastin", a.LastLogin == DateTime.MinValue ? null : (DateTime?)a.LastLogin, SqlDbType.DateTime);
            sqlc.Parameters.AddWithNullableValue("@lastPasswordChange", a.LastPasswordChange == DateTime.MinValue ? null : (DateTime?)a.LastPasswordChange, SqlDbType.DateTime);
            sqlc.Parameters.AddWithNullableValue("@email", a.Email);
            sqlc.Parameters.AddWithNullableValue("@last_changed_by", a.LastChangedBy);
            // last_changed_on is always set to the current UTC time at save; the object's
            // LastChangedOn is not used.
            sqlc.Parameters.AddWithNullableValue("@last_changed_on", DateTime.Now.ToUniversalTime());


        }


        /// <summary>
        /// Deletes settings, then group links, then the user, in one transaction; only the user
        /// delete decides: if it removes no rows, nothing is committed and false is returned.
        /// </summary>
        public  bool DeleteUserWithSettings(User user)
        {
            using (var wrapper = new SqlConnectionWrapper(this.ConnectionString, IsolationLevel.ReadCommitted))
            {
                // rowsAffected first guards against ids at or below zero, then is overwritten with
                // the result of the user delete.
                bool rowsAffected = user.IxUser > 0;
                if (rowsAffected)
                {
                    string sql = "delete from t_settings where ix_user = @ixUser";
                    using (SqlCommandWrapper wrapper2 = new SqlCommandWrapper(sql, wrapper.Connection, wrapper.Transaction, IsolationLevel.Unspecified))
                    {
                        wrapper2.Command.Parameters.AddWithValue("@ixUser", user.IxUser);

                        // A user may have no settings rows, so the count does not stop the chain.
                        wrapper2.Command.ExecuteNonQuery();
                    }
                    var userGrpLoader = new UserGroupLoader();
                    // Blocks on the async delete, because this method is synchronous. A user may
                    // have no group links either, so this count does not stop the chain.
                    userGrpLoader.DeleteAsync(user.IxUser, wrapper.Connection, wrapper.Transaction).Wait();
                    // Runs last, after this user's settings and group links have been removed
                    // inside the same transaction.
                    rowsAffected = DeleteUser(user.IxUser, wrapper.Connection, wrapper.Transaction) > 0;

                }
                // When false, CommitAndClose is skipped and the wrapper is disposed without a
                // commit.
                if (rowsAffected)
                {
                    wrapper.CommitAndClose();
                }
                return rowsAffected;
            }

        }


    }

}
