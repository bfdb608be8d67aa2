/*
 * A closed set of table-name values: the private constructor means only the static instances
 * declared here can exist, and ToString returns each one's name.
 */
using System;

namespace DradeVik.Tplus.Factories
{
    public sealed class AllocateIdTable
    {
        private readonly String _name;

        public static readonly AllocateIdTable TActuators =
            new AllocateIdTable("t_actuators");

        public static readonly AllocateIdTable TDriverGroup =
            new AllocateIdTable("t_driver_group");

        public static readonly AllocateIdTable TEvents =
            new AllocateIdTable("t_events");

        public static readonly AllocateIdTable TEvntsources =
            new AllocateIdTable("t_evntsources");

        public static readonly AllocateIdTable TGroups =
            new AllocateIdTable("t_groups");

        public static readonly AllocateIdTable TReferences =
            new AllocateIdTable("t_references");

        /// <summary>
        /// These two are internal, so only code in the same assembly can use them; the other
        /// instances are public.
        /// </summary>
        internal static readonly AllocateIdTable TUserGroup =
            new AllocateIdTable("t_user_group");

        internal static readonly AllocateIdTable TUsers =
            new AllocateIdTable("t_users");

        public static readonly AllocateIdTable TVehicleGroup =
            new AllocateIdTable("t_vehicle_group");

        private AllocateIdTable(String name)
        {
            _name = name;
        }

        /// <summary>
        /// No other member exposes _name, so this is the only way to read the name; for example,
        /// TEvents.ToString() yields "t_events".
        /// </summary>
        public override String ToString()
        {
            return _name;
        }
    }
}
