/*
 * Lists entity types grouped as Tplus, Org and Sys, with each getter building a new array on every
 * call, and defines a placeholder entity whose flags always report it as null and new.
 */
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Entities.Sys;
using System;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Entities
{
    public class EntitiesUtil
    {
        public static Type[] TplusTypes
        {
            get
            {
                return new Type[]{
					typeof(Event),
					typeof(Actuator),
					typeof(ActuatorsIdentifications),
					typeof(EventSource),
					typeof(EventSourcesIdentifications),
				};
            }
        }

        public static Type[] OrgTypes
        {
            get
            {
                return new Type[]{
					typeof(Driver),
					typeof(Vehicle),
					typeof(Group),
					typeof(Org.User),
					typeof(UserGroup),
					typeof(DriverGroup),
					typeof(VehicleGroup),
				};
            }
        }

        public static Type[] SysTypes
        {
            get
            {
                return new Type[]{
					typeof(Sys.User),
				};
            }
        }

        public static Type[] Types
        {
            get
            {
                // The length works out to 1 + 5 + 7 - 1 = 12. The next two copies fill it with the
                // five Tplus types at indexes 0 to 4 and the seven Org types at indexes 5 to 11.
                Type[] allTypes = new Type[SysTypes.Length + TplusTypes.Length + OrgTypes.Length - 1];
                Array.Copy(TplusTypes, allTypes, TplusTypes.Length);
                Array.Copy(OrgTypes, 0, allTypes, TplusTypes.Length, OrgTypes.Length);
                return allTypes;
            }
        }
    }

    public struct Dummy : IEntity
    {
        /// <summary>
        /// IsNotNull always returns false and its setter discards the value, so IsNew is always
        /// true.
        /// </summary>
        public bool IsNew { get { return !IsNotNull; } }
        public System.Version Version
        {
            get { return new System.Version(0, 0, 0, 0); }
        }

        public bool IsNotNull { get { return false; } set { } }
    }
}
