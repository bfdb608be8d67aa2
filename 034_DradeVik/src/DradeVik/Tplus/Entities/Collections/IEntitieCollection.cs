/*
 * Declares a collection contract for entities: adding without duplicates, replacing, positioning
 * first, last, next, current or previous by entity, and sorting by default or by an IComparer.
 */
using System.Collections;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities.Collections
{
    interface IEntitieCollection
    {
        void AddNoDuplicates(IEntity entity);
        void Replace(IEntity entity);
        void First(IEntity entity);
        void Last(IEntity entity);
        void Next(IEntity entity);
        void Current(IEntity entity);
        void Previous(IEntity entity);
        void Sort();
        void Sort(IComparer comparer);
    }
}
