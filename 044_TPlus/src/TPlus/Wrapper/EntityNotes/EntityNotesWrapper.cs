/*
 * Manages notes attached to a driver or a vehicle through the static DriverNotesLoader, using the
 * connection string and user time zone taken from the shared settings object. It lists note
 * templates together with the last chosen note type and saves that choice to the user's note
 * settings. It also reads, adds, updates and deletes notes, and the write methods return the note
 * on success and null on failure.
 */
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.Data;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.EntityNotes
{
    public class EntityNotesWrapper
    {
        private readonly CommonProperties _properties;
        /// <summary>
        /// The time zone is read once in the constructor, so a later replacement in the user pane
        /// is not seen by this instance.
        /// </summary>
        private readonly TimeZoneInfo _userTimeZone;

        public EntityNotesWrapper(CommonProperties properties)
        {
            _properties = properties;
            _userTimeZone = properties.GSettings.PaneUser.UserTimeZone;
        }


        /// <summary>
        /// Get Driver templates
        /// </summary>
        public InitialNoteInfo GetInitialNoteInfo(long userId)
        {
            // LastSelectedType is the stored integer cast to NoteTypes without a range check, so
            // an unknown value comes through as a bare number.
            return new InitialNoteInfo
                {
                    Templates = DriverNotesLoader.GetTemplates(_properties.ConnectionString, userId, _userTimeZone),
                    LastSelectedType = (NoteTypes)_properties.GSettings.Notes.LastNoteType
                };
        }

        /// <summary>
        /// SetLastSelectedType
        /// </summary>
        public int SetLastSelectedType(long userId, int lastSelectedType)
        {
            bool success = false;

            // The shared settings object is changed before saving, so it keeps the new type in
            // memory even if the save fails.
            using (DradeVik.Tplus.SqlConnectionWrapper connW = new DradeVik.Tplus.SqlConnectionWrapper(_properties.ConnectionString, IsolationLevel.Unspecified ))
            {
                _properties.GSettings.Notes.LastNoteType = lastSelectedType;
                // Only the Notes section of the global settings is written for this user.
                success = _properties.GSettings.SaveToDatabase(connW.Connection, userId, DradeVik.GlobalSetting.STypes.Notes);
               
            }

            // -1 signals failure; on success the requested type is echoed back.
            if (!success)
            {
                return -1;
            }

            return lastSelectedType;
        }

        /// <summary>
        ///  Get Entity Notes
        /// </summary>
        /// <param name="entityId">driverId or vehicleId</param>
        public List<DriverNote> GetEntityNotes(long entityId, bool isDriver, DateTime periodStart, DateTime periodEnd)
        {
            // Exactly one of the two Ids is set: isDriver true passes entityId as the driver Id,
            // and false passes it as the vehicle Id.
            long? driverId = isDriver ? entityId : null;
            long? vehicleId = isDriver ? null : entityId;

            // The period bounds and the user's time zone go to the loader unchanged; the remaining
            // arguments are the same fixed values on every call.
            return DriverNotesLoader.Get(
                                         _properties.ConnectionString,
                                         driverId,
                                         vehicleId,
                                         periodStart,
                                         periodEnd,
                                         false,
                                         _userTimeZone,
                                         null,
                                         false);
        }

        /// <summary>
        /// UpdateEntityNote
        /// </summary>
        public DriverNote UpdateEntityNote(DriverNote entityNote)
        {

            // A note without a positive NoteId returns null before the database is touched, so new
            // notes must go through AddEntityNote.
            if (entityNote.NoteId <= 0)
            {
                return null;
            }

            if (!DriverNotesLoader.SaveNote(_properties.ConnectionString, entityNote))
            {
                return null;
            }


            return entityNote;
        }

        /// <summary>
        ///  AddEntityNote
        /// </summary>
        public DriverNote AddEntityNote(DriverNote entityNote)
        {

            // Any incoming NoteId is replaced with -1 before SaveNote, so an existing note's Id
            // never reaches the loader through this path.
            entityNote.NoteId = -1;

            if (!DriverNotesLoader.SaveNote(_properties.ConnectionString, entityNote))
            {
                return null;
            }

            return entityNote;
        }

        public DriverNote DeleteEntityNote(DriverNote entityNote)
        {
            // Deletion uses only NoteId, and on success the caller's note object is returned
            // unchanged.
            if (!DriverNotesLoader.DeleteNote(_properties.ConnectionString, entityNote.NoteId))
            {
                return null;
            }

            return entityNote;
        }
    }
}
