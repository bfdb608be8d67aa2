/*
 * Gives the actuator collection a fixed ordering: actuators are compared by Type, and only when
 * the types compare equal does ArrayUtils.Compare on IdentityNumber decide. Sort applies this
 * ordering to the collection.
 */
using System;
using DradeVik.Tplus.Utils;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities.Collections
{
    public class ActuatorsCollection : EntitiesCollection<Actuator>
    {
        public class ActuatorComparer : IComparer<Actuator>
        {
            #region IComparer<Actuator> Members

            public int Compare(Actuator x, Actuator y)
            {
                if (x == null || y == null)
                    return -1;

                var comparedTypes = x.Type.CompareTo(y.Type);
                if (comparedTypes == 0)
                {
					comparedTypes = ArrayUtils.Compare(x.IdentityNumber, y.IdentityNumber);
                }
                return comparedTypes;
            }

            #endregion
        }

        public void Sort()
        {
            // A new comparer is created on each call; it holds no state, so nothing carries over
            // between sorts.
            this.Sort(new ActuatorComparer());
        }
    }
}
