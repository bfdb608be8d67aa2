/*
 * Maps a row that links one vehicle to one group, together with an access value, through foreign
 * keys into the vehicle and group tables. The parameterless constructor marks the row as new and
 * leaves its key at long.MinValue. The key constructor marks the row as existing.
 */
using DradeVik.Data;
using System;

namespace DradeVik.Tplus.Entities.Org
{
    #region VehicleGroup

    /// <summary>
    /// Tplus DbTable elements for VehicleGroup
    /// </summary>
    [DBMap("tplus_org", "t_vehicle_group")]
    [Serializable]
    public class VehicleGroup : IEntity
    {
        private bool _isNotNull;

        #region properties

        /// <summary>
        /// long.MinValue marks a key that has not been set; the primary key column is mapped with
        /// AUTOINCREMENT_0_1.
        /// </summary>
        private long _pk = long.MinValue;

        /// <summary>
        /// Default constructor for VehicleGroup DbTable elements
        /// </summary>
        public VehicleGroup()
        {
            _isNotNull = false;
        }

        /// <summary>
        /// Default constructor for VehicleGroup DbTable elements
        /// </summary>
        /// <param name="pk">Primary key</param>
        public VehicleGroup([DBMap("tplus_org", "t_vehicle_group", "ix_vehicle_group")]long pk)
        {
            _pk = pk;
            // Unlike Vehicle, any key passed here marks the row as existing, even a negative one.
            _isNotNull = true;
        }

        [DBMap("tplus_org", "t_vehicle_group", "ix_vehicle_group", "PRIMARY, AUTOINCREMENT_0_1")]
        public long IxVehicleGroup
        {
            get { return _pk; }
            set { _pk = value; }
        }

        [DBMap("tplus_org", "t_vehicle_group", "access")]
        public short Access
        {
            get { return _access; }
            set { _access = value; }
        }

        private short _access;

        [DBMap("tplus_org", "t_vehicle_group", "vehicleid", "REFERENCES t_vehicles#ix_vehicle")]
        public long Vehicleid
        {
            get { return _vehicleid; }
            set { _vehicleid = value; }
        }

        private long _vehicleid;

        [DBMap("tplus_org", "t_vehicle_group", "groupid", "REFERENCES t_groups#ix_group")]
        public long Groupid
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        private long _groupid;

        #endregion

        #region IEntityMembers

        public bool IsNew
        {
            // IsNew is the inverse of IsNotNull, which callers may also set directly.
            get { return !IsNotNull; }
        }

        public bool IsNotNull
        {
            get { return _isNotNull; }
            set { _isNotNull = value; }
        }

        public Version Version
        {
            get { return new Version(1, 0, 0, 1); }
        }

        #endregion IEntityMembers
    }
    #endregion VehicleGroup
}
