/*
 * Edits and deletes users looked up by login name, and both methods return false when no user has
 * that login. ChangeUserAsync rewrites login, name, e-mail, new group and role, stores the user,
 * then saves the user's group memberships over a fresh connection. Its result is true only when
 * both steps succeed.
 */
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using System.Linq;
using System.Threading.Tasks;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Dss
{
    public class UserWrapper
    {
        private readonly UserLoader _userLoader;
        private readonly UserGroupLoader _userGroupLoader;
        private readonly string _connectionString;

        public UserWrapper(string connectionString)
        {
            _userLoader = new UserLoader(connectionString);
            // The group loader gets no connection string, so the string is kept for the connection
            // that ChangeUserAsync opens.
            _userGroupLoader = new UserGroupLoader();
            _connectionString = connectionString;
        }

        public async Task<bool> ChangeUserAsync(ChangeUser changeUser)
        {
            var user = await _userLoader.GetByLoginName(changeUser.CurrentLogin).ConfigureAwait(false);

            if (user is null)
            {
                return false;
            }

            user.Login = changeUser.NewLogin;
            user.Name = changeUser.FullName;
            // The e-mail is set to the new login as well, so the two match after every change.
            user.Email = changeUser.NewLogin;
            user.NewGroup = changeUser.NewGroupId;
            // Listing group Id 0 selects the all-bits role value; any other list gets the second
            // fixed value.
            user.Role = changeUser.GroupIds.Contains(0L) ? 0xFFFFFFFF : 2149908479;

            var resultSave = await _userLoader.Store(user).ConfigureAwait(false);
            // Group 0 only decides the role and is not stored as a membership. For example,
            // GroupIds {0, 5, 7} yields memberships for groups 5 and 7. Memberships are keyed by
            // changeUser.UserId, not by the Id of the user loaded by login.
            var groups = changeUser
                .GroupIds
                .Where(x => x != 0)
                .Select(x => new UserGroup { Groupid = x, Userid = changeUser.UserId });

            // Only the wrapper's Connection is held by the using block, so that connection is
            // disposed when the block ends.
            using (var connW = new DradeVik.Tplus.SqlConnectionWrapper(_connectionString, System.Data.IsolationLevel.Unspecified).Connection)
            {
                // The && short-circuits, so memberships are not saved when storing the user
                // failed.
                resultSave = resultSave && await _userGroupLoader.SaveForWebAsync(changeUser.UserId, groups, connW, null);
            }
            
            return resultSave;
        }

        public async Task<bool> DeleteUserWithSettings(string login)
        {
            var user = await _userLoader.GetByLoginName(login).ConfigureAwait(false);

            if(user is null)
            {
                return false;
            }

            // The result reports whether the delete itself succeeded.
            return _userLoader.DeleteUserWithSettings(user);
        }


    }
}
