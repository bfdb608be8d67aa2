/*
 * Wraps three database loaders, all built from the same connection string, behind plain methods
 * that read, save and delete notification groups and notification templates and link notification
 * groups to groups. The list reads copy the loader's sequence into a List with ToList, so
 * enumeration has finished before the method returns. The save methods turn the loader's bool into
 * a long: 0 on failure, otherwise the saved object's Id. ChangeUserEmail chains the list read, the
 * single-group read and the group save to rewrite a login across every notification group.
 */
using DradeVik.Tplus.Factories;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Notification.Enums;

namespace TPlus.Wrapper.Notification
{
    public class NotificationWrapper
    {
        #region Private Fields

        private readonly NotificationGroupLoader _ngl;
        private readonly NotificationTemplateLoader _ntl;
        private readonly GroupNotificationGroupLoader _gngl;

        #endregion

        #region Constructor

        /// <summary>
        /// All three loaders receive the same connection string; nothing else is kept by the
        /// wrapper.
        /// </summary>
        public NotificationWrapper(string connectionString)
        {
            _ngl = new NotificationGroupLoader(connectionString);
            _ntl = new NotificationTemplateLoader(connectionString);
            _gngl = new GroupNotificationGroupLoader(connectionString);
        }

        #endregion

        #region GET

        public List<NotificationGroup> GetNotificationGroups()
        {
            // Passes false where GetNotificationGroup passes true, which is why ChangeUserEmail
            // reloads each listed group by Id before it reads Items.
            return _ngl.GetAll(false).ToList();
        }

        public List<NotificationGroup> GetNotificationGroups(PurposeType purposeType)
        {
            var purposeTypes = _ngl.GetByPurposeType(purposeType, false);
            return purposeTypes.ToList();
        }

        /// <summary>
        /// deepLoad is forwarded unchanged, so the caller decides how much of each group is loaded.
        /// </summary>
        public List<NotificationGroup> GetNotificationGroups(long groupId, bool deepLoad)
        {
            var notificationGroups = _ngl.GetByGroupId(groupId, deepLoad);
            return notificationGroups.ToList();
        }

        public List<NotificationGroup> GetParentNotificationGroups(long groupId, bool deepLoad)
        {
            var notificationGroups = _ngl.GetParentNotificationGroups(groupId, deepLoad);
            return notificationGroups.ToList();
        }

        public NotificationGroup GetNotificationGroup(long notificationGroupId)
        {
            // The true flag gives the full load that ChangeUserEmail depends on before it edits
            // and re-saves a group.
            return _ngl.GetById(notificationGroupId, true);
        }

        #endregion

        #region SAVE

        public long SaveNotificationGroup(NotificationGroup notificationGroup)
        {
            // A failed save yields 0, which ChangeUserEmail treats as failure; on success the Id
            // is read from the same object after Save, e.g. a stored group with Id 42 returns 42.
            if (!_ngl.Save(notificationGroup))
                return 0;
            return notificationGroup.Id;
        }

        #endregion

        #region DELETE

        public bool DeleteNotificationGroup(long notificationGroupId)
        {
            // Only Id is set on the object handed to the loader.
            return _ngl.Delete(new NotificationGroup() { Id = notificationGroupId });
        }

        #endregion

        #region NotificationTemplate

        #region GET

        public List<NotificationTemplate> GetNotificationTemplates(bool isCustomerUser = true)
        {
            // isCustomerUser defaults to true and is passed through as the loader's first
            // argument.
            return _ntl.GetAll(isCustomerUser, false).ToList();
        }

        public NotificationTemplate GetNotificationTemplate(long notificationTemplateId)
        {
            return _ntl.GetById(notificationTemplateId, true);
        }

        #endregion

        #region SAVE

        public long SaveNotificationTemplate(NotificationTemplate notificationTemplate)
        {
            // Same contract as SaveNotificationGroup: 0 means the loader reported failure.
            if (!_ntl.Save(notificationTemplate))
                return 0;
            return notificationTemplate.Id;
        }

        #endregion

        #region Delete

        public bool DeleteNotificationTemplate(long notificationTemplateId)
        {
            return _ntl.Delete(new NotificationTemplate() { Id = notificationTemplateId });
        }

        #endregion

        #endregion

        #region NotificationGroup

        #region SAVE

        public bool SaveGroupNotificationGroups(IEnumerable<GroupNotificationGroup> groupNotificationGroups, long groupId)
        {
            return _gngl.Save(groupNotificationGroups, groupId);
        }

        #endregion

        #region Zuordnung

        public bool AssignToGroup(long notificationGroupId, long groupId)
        {
            // A single pairing is built, and groupId is set both in the item and as the save
            // argument.
            var newList = new List<GroupNotificationGroup>()
            {
                new GroupNotificationGroup() { GroupId = groupId, NotificationGroupId = notificationGroupId }
            };
            return SaveGroupNotificationGroups(newList, groupId);
        }

        #endregion

        #endregion

        #region Andere

        /// <summary>
        /// Loads every notification group in full and replaces each item value that is the old
        /// login with the new one. Every group is re-saved even if nothing changed. Returns false
        /// if any group fails to save.
        /// </summary>
        public bool ChangeUserEmail(ChangeUser changeUser)
        {
            var allSaved = true;
            // The list read supplies only the Ids; each group is then fetched again with its
            // details.
            var notificationGroups = GetNotificationGroups();
            foreach (var notificationGroup in notificationGroups)
            {
                var detailedNotificationGroup = GetNotificationGroup(notificationGroup.Id);
                foreach (var item in detailedNotificationGroup.Items)
                {
                    // Only a value that is the whole old login is replaced, not a longer value
                    // that contains it.
                    if (item.Value == changeUser.CurrentLogin)
                        item.Value = changeUser.NewLogin;
                }
                // A failed save only clears the result flag; the loop carries on, so later groups
                // are still updated and saved.
                if (SaveNotificationGroup(detailedNotificationGroup) == 0)
                    allSaved = false;
            }
            return allSaved;
        }

        #endregion
    }
}
