/*
 * Holds InfriState objects in a CollectionBase list, with typed add, remove, lookup and two
 * in-place sorts that reorder the inner list with different comparers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DradeVik.Tplus.Wrc.Core
{
    public class InfriStateCollection : CollectionBase
    {
        public void Add(InfriState ifrst)
        {
            this.List.Add(ifrst);
        }
        public void Remove(int index)
        {
            if ((index > (List.Count - 1)) || (index < 0))
            {
                // A bad index throws, so callers can detect the
                // failed removal.
                throw new ArgumentOutOfRangeException("index", "Index out of range");
            }
            else
            {
                List.RemoveAt(index);
            }
        }
        public void RemoveAll()
        {
            // Removes items from the front one at a time through List, so CollectionBase's remove
            // hooks run for each item.
            while (List.Count != 0)
            {
                List.RemoveAt(0);
            }
        }
        public InfriState Item(int index)
        {
            // An index outside 0 to Count - 1 throws from List; the cast assumes each stored item
            // is an InfriState.
            return (InfriState)List[index];
        }
        public int indexOf(InfriState ifrst)
        {
            return List.IndexOf(ifrst);
        }
        public void shortByMin()
        {
            // Sorting InnerList directly skips the CollectionBase change hooks.
            InnerList.Sort(new MinimunComparer());
        }
        public void shortByDNumber()
        {
            InnerList.Sort(new MinDComparer());
        }
    }
}
