/*
 * Holds one country entry: the time of entry, a nation, a kilometre count and a selection flag.
 */
using System;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.Personal
{
    internal class CountryEntry
    {        
		#region properties

        internal TimeSpan EntryTime { get; set; }
	
        internal Nation Nation { get; set; }
	
        internal int Kilometers { get; set; }
	
        internal bool IsSelected { get; set; }
        #endregion
    }
}
