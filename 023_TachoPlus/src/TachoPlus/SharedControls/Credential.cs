/*
 * Tracks who is logged in for the whole process, keeping the user and the logged-in flag in
 * MainProperties and a status message in _text. In fleet builds, role checks go through Check,
 * which first uses the current session, then tries a silent login as "auto" with an empty
 * password, then shows a login dialog, and only then tests the role. Login looks the account up by
 * name, falls back to a domain lookup, verifies the password and the expiry policy, and hands over
 * to AfterSuccessfulLogin. That method loads settings and only then sets the logged-in flag. Async
 * loader calls are run to completion synchronously through AsyncBridge.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Utils;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using Tplus.Entities;
using TPlus.Wrapper.Logging;
using GaltaFen.DataContract.Logging;

namespace TachoPlus.SharedControls
{
    /// <summary>
    /// All members are static, so every caller shares one login state held here and in
    /// MainProperties.
    /// </summary>
    public class Credential
    {
        public static long NewGroup
        {
            get 
            {
                // Falls back to 1 while nobody is logged in.
                return MainProperties.IsLoggedIn ? MainProperties.User.NewGroup : 1;
            }
        }

        public static User.NewGroupModes NewGroupMode
        {
            get
            {
                // The literal 0 converts implicitly to the enum, so nobody logged in yields the
                // enum's zero value.
                return MainProperties.IsLoggedIn ? MainProperties.User.NewGroupMode : 0;
            }
        }

        /// <summary>
        /// Result is one of three shapes: the one-element array {0} for no-login builds or users
        /// passing Role.User; the user's group ids read from t_user_group; or {-1} when the Login
        /// check fails or no rows come back. Because Check may log in or prompt, reading this
        /// property can open the login dialog.
        /// </summary>
        public static long[] UserGroups
        {
            get
            {
                if (CompilationFlags.IsNoLogin)
                    return new long[] { 0 };
                // Check(Role.Login) may trigger the auto login or the login dialog before the role
                // test.
                if (Check(Role.Login))
                {
                    if (Check(Role.User))
                        return new long[] { 0 };

                    DataTable dtGroup;
                    SqlDataAdapter da = new SqlDataAdapter();
                    DataSet ds = new DataSet();
                    using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified).Connection)
                    {
                        da.SelectCommand = new SqlCommand("SELECT groupid  FROM t_user_group  WHERE userid = @userid", connection);
                        da.SelectCommand.Parameters.AddWithValue("@userid", MainProperties.User.IxUser);
                        da.Fill(ds);
                    }
                    dtGroup = ds.Tables.Count > 0 ? ds.Tables[0] : null;
                    if ((dtGroup != null) && (dtGroup.Rows.Count > 0))
                    {
                        long[] arrGroup = new long[dtGroup.Rows.Count];
                        for (int i = 0; i < arrGroup.Length; ++i)
                            arrGroup[i] = (long)dtGroup.Rows[i]["groupid"];
                        return arrGroup;
                    }
                }
                return new long[] { -1};
            }
        }

        /// <summary>
        /// Login name of the last successful login; AfterSuccessfulLogin compares against it to
        /// avoid reloading the user XML settings for the same user. Logout does not clear it.
        /// </summary>
        private static string LastLogin { get; set; }

        /// <summary>
        /// True only while SystemLogin runs; it lets Login accept the account without checking the
        /// password.
        /// </summary>
        private static bool _systemLogin = false;
        /// <summary>
        /// Status message shared by login, logout and password methods; every failure path
        /// overwrites it, and ChangePWD appends to it on success.
        /// </summary>
        private static string _text = TextResources.GetText(1032, "Nicht eingeloggt");
        public static string Text
        {
            get { return Credential._text; }
            set { Credential._text = value; }
        }
        /// <summary>
        /// Builds a new array on every call, with masks in ascending order; for example 65535 has
        /// the low 16 bits set, 16777215 the low 24 and 2147483647 the low 31. MatchUserRole
        /// depends on this order, because ties go to the earlier entry.
        /// </summary>
        public static UserRole[] GetUserRoles()
        {
            // Like in the old system there are 4 different roles, but even more combinations are used in the end
            // So we need a hard defined mapping of possible combinations of roles to our 4 user modes
            return new UserRole[] {
                new UserRole( 247, TextResources.GetText(1792, "Eingeschränkter Benutzer" ) ),
                new UserRole( 6655, TextResources.GetText(4909, "Benutzer Erfassung" ) ),
                new UserRole(65535, TextResources.GetText(581,  "Benutzer" ) ),
                new UserRole(2424831, TextResources.GetText(3914,  "Benutzer fortgeschritten" ) ),
                new UserRole(16056311, TextResources.GetText(6485,  "Cloudbenutzer ohne Tachoscheiben" ) ),
                new UserRole(16056319, TextResources.GetText(6486,  "Cloudbenutzer" ) ),
                new UserRole(16777215, TextResources.GetText(1793, "Supervisor" ) ),
                new UserRole(2147483647, TextResources.GetText(1794,  "Administrator" ) )
            };
        }

        /// <summary>
        /// Returns the first role whose mask gives a Bitdiff of 0 against the flag. Otherwise it
        /// returns the role with the smallest Bitdiff, and only a strictly smaller value replaces
        /// the current pick. If the first and a later role both give 3, the first one stays.
        /// </summary>
        public static UserRole MatchUserRole(long userFlag)
        {
            UserRole[] roles = GetUserRoles();
            UserRole nearestRole = roles[0];
            // Starting above any possible difference means the first role's difference always
            // replaces it, so roles[0] is the result only if it really is nearest or ties for
            // nearest.
            int nearestDiff = 65;   // max 64 bits in long

            foreach (UserRole role in roles)
            {
                int bitDiff = BitwiseUtils.Bitdiff(userFlag, role.Mask);
                if (bitDiff == 0)
                {
                    return role;
                }
                else if (bitDiff < nearestDiff)
                {
                    nearestDiff = bitDiff;
                    nearestRole = role;
                }
            }
            return nearestRole;
        }

        public static bool IsUserRestricted()
        {
            // Returns the negation of the RestrictedUser check, so true means the current user
            // does not pass that role. Like every Check call, this may log in or prompt first.
            return !Check(Role.RestrictedUser);
        }

        public static bool IsUserAuto()
        {
            // string.Equals is ordinal and case-sensitive here, so only the exact login "auto"
            // counts.
            return MainProperties.IsLoggedIn ? (MainProperties.User.Login.Equals("auto")) : false;
        }

        /// <summary>
        /// The flag is first mapped to its nearest predefined role. An exact 2147483647 gives
        /// Administrator and true, while 65535 maps to "Benutzer" and gives false. A flag that is
        /// only close to either mask still counts if no other role is nearer.
        /// </summary>
        public static bool IsRoleAdministratorOrSupervisor(long role)
        {
            long userRoleMask = MatchUserRole(role).Mask;

            return userRoleMask == 2147483647 || userRoleMask == 16777215;
        }

        public static bool Check()
        {
            // Runs the same login sequence as the other overloads, passing role value 0 to
            // CheckRole.
            return Check(0);
        }

        public static bool CheckMsg(Role role)
        {
            // Receives the login dialog result when a dialog was shown, so a cancelled login gets
            // no extra warning.
            DialogResult result;
            if (Check(role, out result))
             {
                 return true;
             }
            else if (!CompilationFlags.IsApi && result != DialogResult.Cancel)
            {
                MessageBox.Show(TextResources.GetText(1795, "Sie haben nicht genügend Benutzerrechte für diese Aktion"),
                         String.Format(TextResources.GetText(1796,
                         "Benutzer {0}", MainProperties.UserName)), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            return false;
        }

        /// <summary>
        /// Non-fleet builds grant every role and never log in. In fleet builds the || chain
        /// short-circuits: the session, then the silent "auto" login, then the prompt. CheckRole
        /// runs only if one of them succeeds. result stays Ignore unless the prompt showed a
        /// dialog. Login rethrows database errors, so this call can throw.
        /// </summary>
        public static bool Check(Role role, out DialogResult result)
        {
            result = DialogResult.Ignore;
            if (!CompilationFlags.IsFleet)
            {
                return (true);
            }

            return ((MainProperties.IsLoggedIn || Login("auto", "") || PromptForLogin(out result)) &&
                (MainProperties.User.CheckRole(role)));
        }

        public static bool Check(Role role)
        {
            DialogResult result;
            return Check(role, out result);
        }

        public static async Task<List<User>> GetUsersByRole(Role role)
        {
            // The enum is passed to the loader as its long value.
            return await new DradeVik.Tplus.Factories.UserLoader(MainProperties.ConnectionString).GetAllUsersByRole((long)role);
        }

        /// <summary>
        /// No-login and personal builds report success without any dialog. Only Enterprise or
        /// PoliceControl licences outside API and webservice mode show FormLogin. In every other
        /// case the method just reports the current login state.
        /// </summary>
        public static bool PromptForLogin(out DialogResult result)
        {
            result = DialogResult.Ignore;
            if (CompilationFlags.IsNoLogin || CompilationFlags.IsPersonal)
            {
                return true;
            }
            if (LicenceFlags.IsEnterprise || LicenceFlags.IsPoliceControl)
            {
                if (!CompilationFlags.IsApi && !MainProperties.IfWebservice)
                {
                    FormLogin login = new FormLogin(false, true);
                    result = login.ShowDialog();
                }
            }
            
            // Success is read from the logged-in flag after the dialog closes, not from the
            // dialog's return value.
            return MainProperties.IsLoggedIn;
        }

        public static bool PromptForLogin()
        {
            DialogResult result;
            return PromptForLogin(out result);
        }

        /// <summary>
        /// Writes user settings back to the database only for a stored user (IxUser above 0)
        /// holding the SettingsAdmin bit, and never in webservice mode. After that it clears the
        /// session, logs the logout if configured and resets the status text.
        /// </summary>
        public static async Task Logout()
        {
            if (MainProperties.User != null && MainProperties.User.IxUser > 0 &&
               ((MainProperties.User.Role & Convert.ToInt64(Role.SettingsAdmin)) != 0) && !MainProperties.IfWebservice)
            {
                using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified).Connection)
                {
                    MainProperties.GSetting.SaveToDatabase(connection, MainProperties.User.IxUser, DradeVik.GlobalSetting.STypes.User);
                }
            }
            // Id and name are captured before the user is cleared, so the logout entry written
            // afterwards still names the user who left.
            var id = MainProperties.UserId;
            var userName = MainProperties.UserName;
            MainProperties.IsLoggedIn = false;
            MainProperties.User = null;

            if (MainProperties.GSetting.PaneLog.LogUserLoginLogout)
            {
                await new Logger(TextResources.GetText(581, "Benutzer"), MainProperties.ConnectionString, Environment.UserName)
                    .Log(id, userName, null, null, null, null, null, null, LogTypes.LogOut);
            }

            _text = TextResources.GetText(1032, "Nicht eingeloggt");
            
        }

        /// <summary>
        /// Logs in as "admin" with an empty password while _systemLogin makes Login skip the
        /// password check; the password policy check still runs. The finally block resets the flag
        /// even if Login throws.
        /// </summary>
        public static bool SystemLogin()
        {
            _systemLogin = true;
            try
            {
                return Login("admin", "");
            }
            finally
            {
                _systemLogin = false;
            }
        }

        public static bool Login(string login, string password, bool usePassword = true)
        {
            bool isPasswordValid;
            bool needsWarning;
            int daysToExpiration;
            string passwordPolicyText;

            // Convenience overload that discards the password-policy outputs.
            return Login(login, password, usePassword, out isPasswordValid, out needsWarning, out daysToExpiration, out passwordPolicyText);
        }

        public static bool Login(string login, string password, bool usePassword, out bool isPasswordValid, out bool needsWarning, out int daysToExpiration, out string passwordPolicyText )
        {
            // Do the cleanup for a potentially logged in user

            if (MainProperties.IsLoggedIn)
            {
                // A login attempt always ends the previous session first, including its settings
                // save and logout log entry, so a failed attempt leaves nobody logged in.
                using (var bridge = AsyncBridge.AsyncHelper.Wait)
                {
                    bridge.Run(Logout());
                }
            }
                      
            isPasswordValid = true;
            needsWarning = false;
            daysToExpiration = 0;
            passwordPolicyText = String.Empty;
            
            try
            {
                var userLoader = new UserLoader(MainProperties.ConnectionString);

                User found = null;
                using (var bridge = AsyncBridge.AsyncHelper.Wait)
                {
                    bridge.Run(userLoader.GetByLoginName(login), result => {
                        found = result;
                    });
                }

                new DataStoreService(MainProperties.ConnectionString, true);
                // A name not found in the user table, or found only as a new record, is retried as
                // a domain account.
                if (found == null || found.IsNew)
                {
                    using (var bridge = AsyncBridge.AsyncHelper.Wait)
                    {
                        bridge.Run(userLoader.RetrieveDomainUserByLogin(login), result => {
                            found = result;
                        });
                    }
                }
                // An empty User stands in when both lookups fail, so MainProperties.User is never
                // null after this point and IsNotNull decides the outcome.
                if (found == null)
                {
                    found = new User();
                }
                MainProperties.User =found;

                if (MainProperties.User.IsNotNull && MainProperties.User.IsActive)
                {
                    // Without a password, the login succeeds only if the stored login equals the
                    // typed one, ignoring case; a domain lookup returning a different login string
                    // is refused here.
                    if (!usePassword && StringComparer.OrdinalIgnoreCase.Equals(MainProperties.User.Login, login))
                    {
                        AfterSuccessfulLogin(MainProperties.User);
                    }
                    else if (_systemLogin || CheckPassword(password))
                    {
                        // A correct password is still refused when the policy reports the password
                        // expired for a non-admin; the policy text then becomes the status
                        // message.
                        isPasswordValid = CheckPasswordPolicy(MainProperties.User, out needsWarning, out daysToExpiration, out passwordPolicyText);

                        if (isPasswordValid)
                        {
                            AfterSuccessfulLogin(MainProperties.User);
                        }
                        else
                        {
                            _text = passwordPolicyText;
                        }
                    }
                    else
                    {
                        _text = TextResources.GetText(1034, "Login verweigert");
                    }

                    // Old log records are purged after every attempt by an active user, whether or
                    // not the password was accepted.
                    using (var bridge = AsyncBridge.AsyncHelper.Wait)
                    {
                        bridge.Run(new LogLoader(MainProperties.ConnectionString).DeleteOldLogRecords(
                            MainProperties.GSetting.PaneLog.Number_Months_Back));
                    }
                    
                }
                else
                {
                    _text = TextResources.GetText(1034, "Login verweigert");
                }
            }
            catch (Exception e)
            {
                // The status text is set before rethrowing, so callers catching the exception can
                // still show it.
                _text = TextResources.GetText(1035, "Fehler beim Zugriff auf die Systemdatenbank: {0}",
                    e.Message);
                throw e;
            }

            // IsLoggedIn is set true only by AfterSuccessfulLogin, and the Logout above has
            // already cleared it, so this reflects just the current attempt.
            return MainProperties.IsLoggedIn;
        }


        // here we set current user roles to admin with previous password, but we do not change settings
        internal static bool SetCurrentUserAsAdmin(string login, string password)
        {
            // The looked-up account only serves as proof. The elevation itself is applied to
            // MainProperties.CurrentUser.
            bool isAdmin = false;

            try
            {
                var userLoader = new UserLoader(MainProperties.ConnectionString);

                User found = null;
                using (var bridge = AsyncBridge.AsyncHelper.Wait)
                {
                    bridge.Run(userLoader.GetByLoginName(login), result => {
                        found = result;
                    });
                }

                // Needs a non-empty password whose hash matches and all bits of the administrator
                // mask. Settings and the login are left as they are. Only the role bits and the
                // elevated flag change.
                if (found.IsNotNull & found.IsActive & password.Length>0 && found.Password == UserBase.HashPassword(password) &&
                    ((found.Role & 2147483647L) == 2147483647L))
                {
                    isAdmin = true;

                    MainProperties.CurrentUser.Role = MainProperties.CurrentUser.Role | 2147483647L;
                    MainProperties.CurrentUser.UserRoleIsElevated = true;
                    _text = _text + " " + TextResources.GetText(7580, "(Administrator)");
                }
            }
            catch (Exception e)
            {
                _text = TextResources.GetText(1035, "Fehler beim Zugriff auf die Systemdatenbank: {0}",
                    e.Message);
            }

            return isAdmin;
        }

        /// <summary>
        /// Returns false only when the policy reports the password expired and the user is not an
        /// admin. The "auto" account is exempt and never loads the policy. The policy is read from
        /// the database on each call.
        /// </summary>
        public static bool CheckPasswordPolicy(User user, out bool needsWarning, out int daysToExpiration, out string text)
        {
            needsWarning = false;
            text = string.Empty;

            daysToExpiration = 0;
            if (user.Login.Equals("auto")) return true;

            PasswordPolicy policy;
            using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified).Connection)
            {
                policy = PasswordPolicy.LoadPasswordPolicyFromSettings(connection, MainProperties.GSetting);
            }
                

            bool passwordExpired = false;
            if (policy.IsPasswordExpired(user, out needsWarning, out daysToExpiration))
            {
                text = TextResources.GetText(6685, "Die Gültigkeit Ihres Passwortes ist abgelaufen.");
                text += "\n" + TextResources.GetText(6686, "Bitte ändern Sie jetzt Ihr Passwort");
                text += "\n" + TextResources.GetText(6687, "oder melden Sie sich bitte bei Ihrem Administrator");

                // An expired admin password is downgraded to a warning, so the login still goes
                // through.
                if (user.CheckRole(Role.Admin))
                {
                    text = $"{text} {TextResources.GetText(6688, "Aber Sie sind admin.")}";
                    needsWarning = true;
                }
                else
                {
                    passwordExpired = true;
                }
            }

            // Whenever needsWarning is set, whether by the policy or by the admin branch above,
            // this replaces any text built so far with the days-to-expiry message.
            if (needsWarning)
            {
                text = TextResources.GetText(6689, "Kennwort innerhalb der nächsten {0} Tage ablaufen wird.", daysToExpiration);
            }

            return !passwordExpired;
        }

        /// <summary>
        /// Called only after the account and password were accepted. It loads settings, then marks
        /// the session logged in, then logs the login.
        /// </summary>
        private static void AfterSuccessfulLogin(User user)
        {
            _text = TextResources.GetText(1033, "Eingeloggt als: {0} ", user.Login);

            // SettingsAdmin users get their user settings from the database every time, after the
            // local attestation-company section is dropped.
            if ((MainProperties.User != null) && (MainProperties.User.Role & Convert.ToInt64(Role.SettingsAdmin)) != 0)
            {
                MainProperties.GSetting.DeleteSectionLocal("pane_attestationCompany_");
                MainProperties.GSetting.VuSerialDownload.DefaultSettingsVersion = 0;//TPLUSDEV-7335
                using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified).Connection)
                {
                    MainProperties.GSetting.LoadFromDatabase(connection, MainProperties.User.IxUser, DradeVik.GlobalSetting.STypes.User, "", true);
                }
            }
            // Only load last settings from XML if not just logged in (this would load system default otherwise)
            // Or if the last login ist not equal 
            else if (String.IsNullOrEmpty(LastLogin) || LastLogin != user.Login)
            {
                MainProperties.GSetting.DeleteSectionLocal("pane_attestationCompany_");
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + MainProperties.ApplicationName + "\\conf\\GSettingsUser.xml";
                MainProperties.GSetting.LoadFromXML(folder, DradeVik.GlobalSetting.STypes.User);
            }

            // For Fleet -> load Settings from the DB (mind the license!)!
            if (CompilationFlags.IsFleet)
            {
                using (SqlConnectionWrapper connection = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified))
                {
                    MainProperties.GSetting.LoadFromDatabase(connection.Connection, MainProperties.User.IxUser, DradeVik.GlobalSetting.STypes.Group, "", true);
                }
            }

            MainProperties.UpdateUserGlobalSettings();
            MainProperties.UpdateSettingsAfterLogin(LicenceFlags.IsPoliceControl || LicenceFlags.IsPoliceControlPersonal,
                                                LicenceFlags.IsPoliceControlIxvoVia && LicenceUtils.GetOption(99) == 0); 
                                               
            // LastLogin and the logged-in flag are set only after all settings are loaded, so the
            // flag never shows a session whose settings are half-loaded.
            LastLogin = MainProperties.User?.Login;
            MainProperties.IsLoggedIn = true;

            if (MainProperties.GSetting.PaneLog.LogUserLoginLogout)
            {
                using (var bridge = AsyncBridge.AsyncHelper.Wait)
                {
                    bridge.Run(new Logger(TextResources.GetText(581, "Benutzer"), MainProperties.ConnectionString, Environment.UserName)
                        .Log(MainProperties.UserId, MainProperties.UserName, null, null, null, null, null, null, LogTypes.LogIn));
                }
            }
        }

        /// <summary>
        /// Reads the policy from the settings through a fresh connection on each call, so nothing
        /// is cached.
        /// </summary>
        public static PasswordPolicy GetCurrentPasswordPolicy()
        {
            PasswordPolicy policy;
            using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString, IsolationLevel.Unspecified).Connection)
            {
                policy = PasswordPolicy.LoadPasswordPolicyFromSettings(connection, MainProperties.GSetting);
            }

            return policy;
        }

        /// <summary>
        /// Validates a proposed new password against the current policy. On failure text holds the
        /// generic message plus the policy's complexity rules; on success it is empty.
        /// </summary>
        public static bool CheckPasswordPolicy(string password, out string text)
        {
            var policy = GetCurrentPasswordPolicy();
            bool isValid = policy.IsPasswordValid(password);

            if (!isValid)
            {
                text = TextResources.GetText(6690, "Kennwort muss Sicherheitsanforderungen erfülle. ");
                text += "\n" + policy.GetPasswordComplexityText();
                return isValid;
            }

            text = "";
            return isValid;
        }

        /// <summary>
        /// Checks the old password against the logged-in user before changing anything. Success
        /// appends to the existing status text, while failures replace it. Exceptions from the
        /// update, such as an Active Directory rejection, become status text and a false result.
        /// This method does not apply the complexity policy to the new password.
        /// </summary>
        public static async Task<bool> ChangePWD(string oldPassword, string newPassword)
        {
            if (!CheckPassword(oldPassword))
            {
                // With no user loaded, CheckPassword fails regardless of the input, so the message
                // says "not logged in" instead of "wrong password".
                if (MainProperties.IsLoggedIn)
                {
                    _text = TextResources.GetText(1036, "Passwort falsch");
                }
                else
                {
                    _text = TextResources.GetText(1032, "Nicht eingeloggt");
                }
                return false;
            }

            try
            {
                if (await UpdateUserPWD(oldPassword, newPassword))
                {
                    _text += TextResources.GetText(1376, " Passwort geändert");
                    return true;
                }
                else
                {
                    _text = TextResources.GetText(1377, "Passwort konnte nicht geändert werden");
                }
            }
            catch (Exception e)
            {
                _text = TextResources.GetText(1378, "Passwort konnte nicht geändert werden: {0}", e.Message);
            }

            return false;
        }

        private static bool CheckPassword(string password)
        {
            // Also covers the empty placeholder User that Login stores when no account is found.
            if (MainProperties.User == null || !MainProperties.User.IsNotNull)
            {
                return false;
            }

            return MainProperties.User.CheckPassword(password);
        }

        /// <summary>
        /// Expects a login of the form DOMAIN\name. Split gives the domain at index 0 and the
        /// account name at index 1, and any further segments are ignored. It returns false when
        /// there is no backslash or the account is not found. Any failure during the change is
        /// rethrown as InvalidOperationException with a localized message.
        /// </summary>
        private static async Task<bool> UpdateDomainUserPWD(string oldPassword, string newPassword)
        {
            if (MainProperties.User.Login.Contains(@"\"))
            {
                var parts = MainProperties.User.Login.Split('\\');

                try
                {
                    using (PrincipalContext context = new PrincipalContext(ContextType.Domain, parts[0]))
                    {
                        using (UserPrincipal user = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, parts[1]))
                        {
                            if (user == null)
                            {
                                return false;
                            }

                            // ChangePassword runs on a pool thread and is awaited, and Save
                            // follows only after it has completed.
                            await Task.Factory.StartNew(() => { user.ChangePassword(oldPassword, newPassword); });
                            user.Save();
                        }
                    }

                    return true;
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(TextResources.GetText(6652, "Neues Passwort wurde vom Active-Directory nicht akzeptiert"), e);
                }
            }

            return false;
        }

        private static async Task<bool> UpdateUserPWD(string oldPassword, string newPassword)
        {

            // Domain accounts are changed only in Active Directory, and the stored hash stays
            // untouched.
            if (MainProperties.User.Login.Contains(@"\"))
            {
                return await UpdateDomainUserPWD(oldPassword, newPassword);
            }
            else
            {
                // The in-memory user gets the new hash and timestamp before Store runs. If Store
                // throws, ChangePWD reports failure while this copy already holds the new values.
                MainProperties.User.Password = UserBase.HashPassword(newPassword);
                MainProperties.User.LastPasswordChange = DateTime.Now;
                await new UserLoader(MainProperties.ConnectionString).Store(MainProperties.User);
                return (MainProperties.User.IsNotNull);
            }
        }
    }
}
