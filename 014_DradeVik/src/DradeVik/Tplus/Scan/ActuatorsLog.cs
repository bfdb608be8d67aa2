/*
 * Keeps a timeline of actuator insertions and removals keyed by time, and answers which actuator
 * applies at a given moment. Add records each time in the base list and its status in a
 * dictionary, so a repeated time appears twice in the list but keeps only its latest status. The
 * time indexer sorts the list on every call and reads statuses through the dictionary.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DradeVik.Commons;
using DradeVik.GUI;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Scan
{
	public class ActuatorsLog : CollectionBase
	{
        private struct ActuatorStat
        {
            public Entities.Actuator Actuator;
            public bool Inserted;
            public ActuatorStat( Entities.Actuator act, bool isIn )
            {
                Actuator = act;
                Inserted = isIn;
            }
        }

        /// <summary>
        /// Maps each recorded time to its actuator and whether that time was an insertion.
        /// </summary>
        private System.Collections.Specialized.HybridDictionary dd = new System.Collections.Specialized.HybridDictionary();

        public void Add( DateTime key, Entities.Actuator objValue, bool isInsertion )
        {
            InnerList.Add(key);
            dd[key] = new ActuatorStat(objValue,isInsertion);
        }

        public Entities.Actuator this[DateTime dtime]
        {
            get
            {
                // Sorting here also reorders the positions that the integer indexer reads.
                InnerList.Sort();
                if (InnerList.Count < 1)
                    return null;

                DateTime dtMinor = (DateTime)InnerList[0];
                ActuatorStat statMinor = (ActuatorStat)dd[dtMinor];
                if (dtime == dtMinor)
                {
                    if (!statMinor.Inserted) // added to eradicate old actuator...
                        return null;
                    return statMinor.Actuator;
                }
                // A query before the first entry returns the actuator only when that entry is a
                // removal, because the actuator must already have been in place.
                if (dtime < dtMinor)
                {
                    if (!statMinor.Inserted) // added to eradicate old actuator...
                        return statMinor.Actuator;
                    return null;
                }

                dtMinor = (DateTime)InnerList[InnerList.Count - 1];
                statMinor = (ActuatorStat)dd[dtMinor];
                if (dtime == dtMinor)
                {
                    if (!statMinor.Inserted) // added to eradicate old actuator...
                        return null;
                    return statMinor.Actuator;
                }
                if (dtime > dtMinor)
                {
                    if (statMinor.Inserted)
                        return statMinor.Actuator;
                    return null;
                }

                DateTime dtMajor;
                Entities.Actuator act = null;
                ActuatorStat statMajor;
                // Pairs are walked from the latest down, so earlier pairs overwrite the result.
                // For example, with A inserted at 10:00, A removed at 12:00 and B inserted at
                // 14:00: a query at 11:00 gives A, a query at 12:00 also gives A through the
                // removal check, and a query at 13:00 gives null.
                for (int i = InnerList.Count - 1; i > 0; i--)
                {
                    dtMajor = (DateTime)InnerList[i];
                    dtMinor = (DateTime)InnerList[i - 1];
                    statMinor = (ActuatorStat)dd[dtMinor];
                    statMajor = (ActuatorStat)dd[dtMajor];
                    if (dtMinor <= dtime && dtime < dtMajor && statMinor.Inserted)
                    {
                        act = statMinor.Actuator;
                    }
                    if ( dtime == dtMajor && !statMajor.Inserted )
                    {
                        act = statMajor.Actuator;
                    }
                }
                return act;
            }
        }

        public Entities.Actuator this[int idx]
        {
            get
            {
                // An index outside the list returns null instead of throwing. Positions follow
                // insertion order until a time lookup sorts the list.
                if (idx < 0 || idx >= this.InnerList.Count)
                    return null;
                return ((ActuatorStat)dd[InnerList[idx]]).Actuator;
            }
        }
	}
}
