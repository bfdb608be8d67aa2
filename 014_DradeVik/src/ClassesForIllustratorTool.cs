/*
 * Holds panel points as PanelSpot records and looks one up near a position. PanelSpots.Add moves
 * an existing spot that has the same Time and Value instead of adding a duplicate. GetSpotUnder
 * sorts the list by X and then Y, and scans only the run of spots inside the X window.
 */
using System;
using System.Collections;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
public class PanelSpot
{
    public int X;
    public int Y;
    public object Value;
    public DateTime Time;

    public PanelSpot()
    {
    }

    public PanelSpot(int x, int y, object val, DateTime dtime)
    {
        X = x; Y = y; Value = val; Time = dtime;
    }
}

// ReSharper disable once CheckNamespace
public class PanelSpots : System.Collections.CollectionBase
{
    public PanelSpots()
    {

    }
    
    public void Sort()
    {
        InnerList.Sort();
    }
    

    public void Sort(IComparer comparer)
    {
        InnerList.Sort(comparer);
    }
    
    public void Add(PanelSpot spot)
    {
        foreach (PanelSpot s in InnerList)
        {
            // Value is an object, so == compares references, and two separately boxed equal
            // numbers do not match.
            if (s.Time == spot.Time && s.Value == spot.Value)
            {
                s.X = spot.X;
                s.Y = spot.Y;
                return;
            }
        }
        InnerList.Add(spot);
    }
    
    public PanelSpot this[int i]
    {
        get
        {
            return ((PanelSpot)InnerList[i]);
        }
    }
    
    public PanelSpot GetSpotUnder(int x, int y, int r)
    {
        // The sort reorders the stored list on every call, so indexes taken before the call no
        // longer point to the same spots.
        Sort(new XYcomparer());
        int idx;
        // With x=10 and r=3, spots with X below 7 are skipped. Spots with X from 7 up to 12 are
        // then checked for a Y strictly between y-3 and y+3.
        for (idx = 0; idx < Count && this[idx].X < x - r; idx++) { }
        while (idx < Count && this[idx].X < x + r)
        {
            if (this[idx].Y < y + r && this[idx].Y > y - r)
                return this[idx];
            idx++;
        }
        return null;

    }

    public class XYcomparer : IComparer
    {
        public int Compare(object o1, object o2)
        {
            int ret = ((PanelSpot)o1).X - ((PanelSpot)o2).X;
            if (ret == 0)
                ret = ((PanelSpot)o1).Y - ((PanelSpot)o2).Y;
            return ret;
        }
    }

    /// <summary>
    /// Sorts by Y first, so spots in the same row sit next to each other.
    /// </summary>
    public class YXcomparer : IComparer
    {
        public int Compare(object o1, object o2)
        {
            int ret = ((PanelSpot)o1).Y - ((PanelSpot)o2).Y;
            if (ret == 0)
                ret = ((PanelSpot)o1).X - ((PanelSpot)o2).X;
            return ret;
        }
    }
}
