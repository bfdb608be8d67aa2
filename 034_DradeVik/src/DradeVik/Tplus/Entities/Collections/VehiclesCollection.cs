/*
 * Keeps a list of vehicles and answers which vehicle was in use at a given time. It does this by
 * keeping the list sorted by FirstUse, then LastUse, and binary-searching each vehicle's use
 * period. A flag records whether that order is current, and every time query re-sorts only when
 * the flag is false. A cached list of overlapping periods is built from the sorted list and may
 * swap neighbours while it is built. Lookups use it to return the earliest vehicle of an
 * overlapping run. Duplicate handling merges use ranges instead of keeping two entries. Callers
 * that want gaps in LastUse filled call PerformCorrectionsToList before querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.TachographBaseTypes;

namespace DradeVik.Tplus.Entities.Collections
{
    public class VehiclesCollection : EntitiesCollection<Vehicle>
    {
        /// <summary>
        /// Shared comparer instances, static so every collection reuses the same objects.
        /// </summary>
        private static VehicleComparer OneVehicleComparer = new VehicleComparer();
        private static VehicleComparerChrono OneVehicleComparerChrono = new VehicleComparerChrono();
        /// <summary>
        /// True while the list is in VehicleComparerChrono order; set by SortCronoIfRequired,
        /// cleared by Add and Sort.
        /// </summary>
        private bool _isSortedChrono;
        /// <summary>
        /// Each tuple spans one run of overlapping vehicles, from the run's first FirstUse to its
        /// last LastUse; null means not built yet, and Add resets it to null so the next
        /// HasOverlapTimes rebuilds it.
        /// </summary>
        private List<Tuple<DateTime, DateTime>> _overlapTimesList; 
     
        /// <summary>
        /// The cast selects the base constructor overload that takes a nullable capacity and passes
        /// no capacity.
        /// </summary>
        public VehiclesCollection()
            : base((int?)null)
        {
        }
        public VehiclesCollection(int capacity)
            :base(capacity)
        {
        }
        public VehiclesCollection(VehiclesCollection other)
            : base(other)
        {
        }
        /// <summary>
        /// VehicleComparer is not chronological, so the flag is cleared and the next time lookup
        /// sorts again.
        /// </summary>
        public void Sort()
        {
            _isSortedChrono = false;
            Sort(OneVehicleComparer);
        }
        /// <summary>
        /// IxVehicle of every vehicle, in the current list order.
        /// </summary>
        public long[] Keys
        {
            get { return this.Select(x => x.IxVehicle).ToArray(); }
        }
        /// <summary>
        /// LastUse gaps are filled first so that the overlap list is built from the corrected end
        /// times.
        /// </summary>
        public void PerformCorrectionsToList()
        {
            FixInvalidLastUse();
            BuildOverlapList();
        }
        /// <summary>
        /// A vehicle whose LastUse is empty or has an invalid year gets one minute before the next
        /// vehicle's FirstUse, e.g. next FirstUse 10:00 gives LastUse 09:59; the last vehicle, and
        /// any whose successor's FirstUse is also invalid, keep their value.
        /// </summary>
        private void FixInvalidLastUse()
        {
            SortCronoIfRequired();

            for (var i = 0; i < Count; i++)
            {
                var veh = this[i];
                if (TimeReal.IsEmptyOrInvalidYear(veh.LastUse) && (i + 1) < Count)
                {
                    var nextVeh = this[i + 1];
                    if (!TimeReal.IsEmptyOrInvalidYear(nextVeh.FirstUse))
                    {
                        veh.LastUse = nextVeh.FirstUse.AddMinutes(-1.0);
                    }
                }
            }
        }
        /// <summary>
        /// Walks the chronological list; neighbours with equal RegistrationNumber are merged into
        /// the earlier one (later LastUse, event source with the later validity) and the later is
        /// removed, otherwise overlaps are cut so each period ends where the next starts.
        /// </summary>
        [Obsolete]
        private void SortAndReduceChrono()
        {
            SortCronoIfRequired();

            if (Count < 2)
            {
                return;
            }

            var prevVeh = this.First();
            var i = 1;
            while (i < Count)
            {
                var curVeh = this[i];
                // After RemoveAt the next vehicle shifts into index i, so i is not advanced in the
                // merge branch.
                if (ArrayUtils.Compare(curVeh.RegistrationNumber, prevVeh.RegistrationNumber) == 0)
                {
                    // Merge
                    if (curVeh.LastUse > prevVeh.LastUse)
                    {
                        prevVeh.LastUse = curVeh.LastUse;
                    }
                    if (curVeh.EventSource.CurrentIdentification.ValidUntil > prevVeh.EventSource.CurrentIdentification.ValidUntil
                        || curVeh.EventSource.CurrentIdentification.ValidFrom > prevVeh.EventSource.CurrentIdentification.ValidFrom)
                    {
                        prevVeh.EventSource = curVeh.EventSource;
                    }
                    // Remove                
                    RemoveAt(i);
                }
                else
                {
                    // Adjust                
                    if (curVeh.FirstUse <= prevVeh.FirstUse)
                    {
                        // A start not after the previous start is pushed to 100 ms after it,
                        // keeping FirstUse strictly increasing.
                        curVeh.FirstUse = prevVeh.FirstUse.AddMilliseconds(100);
                    }
                    if (prevVeh.LastUse > curVeh.FirstUse)
                    {
                        prevVeh.LastUse = curVeh.FirstUse;
                    }
                    prevVeh = curVeh;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Any addition can break the chronological order and the overlap runs, so both caches are
        /// invalidated.
        /// </summary>
        public override void Add(Vehicle vehicle)
        {
            _isSortedChrono = false;
            _overlapTimesList = null;
            base.Add(vehicle);
        }

        [Obsolete]
        public Vehicle this[DateTime dtime]
        {
            // Same as GetVehicle in PreviousVehicle mode.
            get { return GetVehicle(dtime, GetVehicleMode.PreviousVehicle); }
        }

        /// <summary>
        /// Sorts if needed, builds the overlap list, binary-searches the period containing dtime,
        /// and falls back by mode when none contains it; null on an empty list.
        /// </summary>
        public Vehicle GetVehicle(DateTime dtime, GetVehicleMode mode)
        {
            if (Count == 0)
            {
                return null;
            }
            // E.g. 10:05:00 becomes 10:05:59, so a vehicle with FirstUse 10:05:30 is treated as in
            // use.
            if (dtime.Second == 0)
            {
                // If dtime is a full minute, we want to include the vehicles for this minute
                dtime = dtime.AddSeconds(59);
            }
            SortCronoIfRequired();

            // Building the overlap list may reorder overlapping vehicles, so it is done before the search.
            _ = HasOverlapTimes;
            // A negative result is the bitwise complement of the insertion point, decoded below.
            var vehicleIndex = this.BinarySearch(dtime, BinarySearchCompareVehicle);
            Vehicle vehicle;
            if (vehicleIndex < 0)
            {
                // Not found, get the nearest one
                vehicleIndex = ~vehicleIndex;
                vehicle = GetVehicleIfNotFound(mode, vehicleIndex);
            }
            else
            {
                // Several overlapping vehicles can contain dtime and the search may land on any of
                // them; walking back returns the earliest consecutive one that still contains it.
                if (IsTimeInOverlapList(dtime))
                {
                    for (var i = vehicleIndex - 1; i >= 0; i--)
                    {                        
                        if (dtime >= this[i].FirstUse && dtime <= this[i].LastUse)
                        {
                            vehicleIndex = i;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                vehicle = this[vehicleIndex];
            }
            return vehicle;
        }

        /// <summary>
        /// Example: A 08:00–09:00, B 10:00–11:00, dtime 09:30 gives insertion point 1; Strict
        /// returns null, PreviousVehicle returns A, NextVehicle returns B.
        /// </summary>
        private Vehicle GetVehicleIfNotFound(GetVehicleMode mode, int index)
        {
            switch (mode)
            {
                case GetVehicleMode.Strict:
                    return null;

                case GetVehicleMode.PreviousVehicle:
                    return (index > 0) ? this[index - 1] : null;

                case GetVehicleMode.NextVehicle:
                    // Next mode returns the vehicle at the insertion point, null when the time is
                    // after the last vehicle.
                    return (index < Count) ? this[index] : null;

                default:
                    return null;
            }
        }
        /// <summary>
        /// Returns -1 when dtime is before the period, 0 inside it and 1 after it; a LastUse of
        /// MinValue or a year of 2106 or later counts as open-ended.
        /// </summary>
        private int BinarySearchCompareVehicle(DateTime dtime, Vehicle vehicle)
        {
            if (dtime < vehicle.FirstUse)
            {
                return -1;
            }
            if (dtime >= vehicle.FirstUse
                && (vehicle.LastUse == DateTime.MinValue || vehicle.LastUse.Year >= 2106 || dtime <= vehicle.LastUse)
            )
            {
                return 0;
            }
            return 1;
        }
        /// <summary>
        /// Returns the first vehicle in chronological order whose LastUse is not before dtime, or
        /// null if every vehicle ended earlier; FirstUse is not checked.
        /// </summary>
        public Vehicle LastVehicleAtTime(DateTime dtime)
        {
            SortCronoIfRequired();

            for (var i = 0; i < Count; i++)
            {
                if (dtime <= this[i].LastUse)
                {
                    return this[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns DateTime.MinValue when the collection is empty.
        /// </summary>
        public DateTime GetEarliestVehicleFirstUse()
        {
            SortCronoIfRequired();
            return Count > 0
                ? this[0].FirstUse
                : DateTime.MinValue;
        }
        /// <summary>
        /// Builds lazily; building can swap vehicles, which is why GetVehicle reads this before
        /// searching.
        /// </summary>
        public bool HasOverlapTimes
        {
            get
            {
                if (_overlapTimesList == null)
                {
                    BuildOverlapList();
                }
                return _overlapTimesList.Any();
            }
        }
        public bool IsTimeInOverlapList(DateTime time)
        {
            if (!HasOverlapTimes)
            {
                return false;
            }
            return _overlapTimesList.Any(x => time >= x.Item1 && time <= x.Item2);
        }
        /// <summary>
        /// Example: A 08:00–12:00, B 09:00–10:00: diff is 1 h and 12:00 &gt; 10:00+1 h, so they
        /// swap to B, A and the span (09:00, 12:00) is recorded; after a swap the list is no longer
        /// strictly ordered by FirstUse.
        /// </summary>
        private void BuildOverlapList()
        {
            SortCronoIfRequired();
            _overlapTimesList = new List<Tuple<DateTime, DateTime>>();
            for (var i = 1; i < Count; i++)
            {
                if (this[i].FirstUse < this[i-1].LastUse)
                {
                    var diff = this[i].FirstUse - this[i - 1].FirstUse;
                    if (this[i - 1].LastUse > (this[i].LastUse + diff))
                    {
                        // Swap
                        var aux = this[i - 1];
                        this[i - 1] = this[i];
                        this[i] = aux;
                    }
                    var count = i;
                    // Extends the run while each vehicle starts before its predecessor ends;
                    // setting i to count resumes after the run.
                    for (var j = (i + 1); j < Count; j++)
                    {
                        if (this[j].FirstUse >= this[j - 1].LastUse)
                        {
                            break;
                        }
                        count = j;
                    }
                    _overlapTimesList.Add(new Tuple<DateTime, DateTime>(this[i - 1].FirstUse, this[count].LastUse));
                    i = count;
                }
            }

        }
        /// <summary>
        /// Picks the latest FirstUse, not LastUse, without using the sort; null when empty.
        /// </summary>
        public Vehicle GetLastUsedVehicle()
        {
            return this.OrderByDescending(t => t.FirstUse).FirstOrDefault();
        }
        private void SortCronoIfRequired()
        {
            if (_isSortedChrono)
                return;                        
            Sort(OneVehicleComparerChrono);
            _isSortedChrono = true;                    
        }
        /// <summary>
        /// Matches on IdentificationNumber; a match widens the existing vehicle's range instead of
        /// adding a second entry.
        /// </summary>
        public override void AddNoDuplicates(Vehicle obj)
        {
            var existingVehicle = this.FirstOrDefault(x => x.IdentificationNumber.Equals(obj.IdentificationNumber));

            if (existingVehicle == null)
            {
                Add(obj);
                return;
            }

            ConditionalCopyValuesToVehicle(existingVehicle, obj);
        }
        public bool Exists(string identificationNumber)
        {
            return this.Exists(x => x.HasSameVehicleIdentificationNumber(identificationNumber));
        }
        /// <summary>
        /// Keys on (IdentificationNumber, Labelling). The first vehicle with a key is kept and
        /// later ones are merged into it. The list is then refilled from the dictionary's values.
        /// </summary>
        public void RemoveDuplicates()
        {
            if (Count <= 0)
            {
                return;
            }

            var dictUniq = new Dictionary<Tuple<string, string>, Vehicle>();

            foreach (var item in this)
            {
                Vehicle existingVehicle;
                var keyTuple = new Tuple<string, string>(item.IdentificationNumber, item.Labelling);
                if (!dictUniq.TryGetValue(keyTuple, out existingVehicle))
                {
                    dictUniq.Add(keyTuple, item);
                    continue;
                }

                ConditionalCopyValuesToVehicle(existingVehicle, item);
            }

            Clear();

            AddRange(dictUniq.Values);

        }

        /// <summary>
        /// Example: existing 08:00–10:00, other 07:00–11:00 gives 07:00–11:00, and the odometer is
        /// taken from the other vehicle because it supplied the later LastUse.
        /// </summary>
        private static void ConditionalCopyValuesToVehicle(Vehicle vehicle2Update, Vehicle skip)
        {
            if (vehicle2Update.FirstUse > skip.FirstUse)
            {
                vehicle2Update.FirstUse = skip.FirstUse;
            }
            if (vehicle2Update.LastUse < skip.LastUse)
            {
                vehicle2Update.LastUse = skip.LastUse;
                vehicle2Update.Odometer = skip.Odometer;
            }
        }

        /// <summary>
        /// First vehicle whose EventSource.MatricStr equals the given one, or null.
        /// </summary>
        public Vehicle GetByEventSource(EventSource eventSource)
        {
            Vehicle vehicleRet = null;

            foreach (var veh in this)
            {
                if (veh.EventSource.MatricStr.Equals(eventSource.MatricStr))
                {
                    vehicleRet = veh;
                    break;
                }
            }

            return vehicleRet;
        }

        /// <summary>
        /// First vehicle with an equal IdentificationNumber, or null.
        /// </summary>
        public Vehicle GetByIdentification(string identificationNumber)
        {
            Vehicle vehicleRet = null;

            foreach (var veh in this)
            {
                if (veh.IdentificationNumber.Equals(identificationNumber))
                {
                    vehicleRet = veh;
                    break;
                }
            }

            return vehicleRet;
        }

        /// <summary>
        /// Returns this instance itself when the argument is null or empty. Otherwise it scans the
        /// larger collection, keeping vehicles whose MatricStr appears in the smaller one. With
        /// equal counts the argument is scanned, so the result holds its instances.
        /// </summary>
        public VehiclesCollection Intersect(VehiclesCollection vehicles)
        {
            if (vehicles == null || vehicles.Count < 1)
            {
                return this;
            }
            var result = new VehiclesCollection();
            var veh1 = Count > vehicles.Count ? this : vehicles;
            var veh2 = Count <= vehicles.Count ? this : vehicles;
            foreach (var veh in veh1)
            {
                if (veh2.GetByEventSource(veh.EventSource) != null)
                {
                    result.Add(veh);
                }
            }
            return result;
        }

        public enum GetVehicleMode : byte
        {
            Strict,
            PreviousVehicle,
            NextVehicle,
        }

        /// <summary>
        /// A null on either side gives -1; ties on the vehicle's own ordering fall back to the
        /// odometer difference, and any fraction in it is rounded up.
        /// </summary>
        public class VehicleComparer : IComparer<Vehicle>
        {
            public int Compare(Vehicle x, Vehicle y)
            {
                if (x == null || y == null)
                    return -1;

                var ret = x.CompareTo(y);
                if (ret == 0)
                {
                    ret = (int)Math.Ceiling((double)(x.Odometer - y.Odometer));
                }

                return ret;
            }
        }

        /// <summary>
        /// Orders by LastUse only.
        /// </summary>
        public class VehicleComparerChronoLastUse : IComparer<Vehicle>
        {
            public int Compare(Vehicle x, Vehicle y)
            {
                if (x == null || y == null)
                    return -1;

                return (x.LastUse.CompareTo(y.LastUse));
            }
        }
        /// <summary>
        /// Nulls sort first; ties on FirstUse are broken by LastUse, the order the binary search
        /// and overlap build rely on.
        /// </summary>
        public class VehicleComparerChrono : IComparer<Vehicle>
        {
            public int Compare(Vehicle x, Vehicle y)
            {
                if (x == null)
                    return -1;

                if (y == null)
                    return 1;

                int ret = x.FirstUse.CompareTo(y.FirstUse);
                if (ret == 0)
                {
                    ret = x.LastUse.CompareTo(y.LastUse);
                }
                return ret;
            }
        }
    }
}
