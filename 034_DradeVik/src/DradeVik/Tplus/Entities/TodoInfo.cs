using System;
using System.Collections.Generic;
using DradeVik.Tplus.TachographBaseTypes;

namespace DradeVik.Tplus.Entities
{
    public class TodoList:List<TodoInfo>
    {
		public enum SortBy { Time, Name, StatusAndName };

		/// <summary>
		/// An enum value outside the three named members falls through to the same sortval ordering
		/// as SortBy.Time. List.Sort is not stable, so entries with equal keys may change their
		/// relative order.
		/// </summary>
		public void Sort(SortBy sorting)
		{
			switch(sorting)
        	{
				case SortBy.Time:
					{
						Sort(new TodoInfo.TodoInfoElapseComparer());
						break;
					}
				case SortBy.Name:
					{
						Sort(new TodoInfo.TodoInfoNameComparer());
						break;
					}
				case SortBy.StatusAndName:
					{
						Sort(new TodoInfo.TodoInfoStatusNameComparer());
						break;
					}
				default:
					{
						Sort(new TodoInfo.TodoInfoElapseComparer());
						break;
					}
            }
		}

		public void Sort()
		{
			Sort(new TodoInfo.TodoInfoElapseComparer());
		}
    }

    public class TodoInfo
    {

        public class TodoInfoNameComparer : IComparer<TodoInfo>
        {
            public int Compare(TodoInfo x, TodoInfo y)
            {
                // Uses culture-sensitive string comparison. A null label on x throws, while a null
                // label only on y sorts before any text.
                return x.label.CompareTo(y.label);
            }
        }

        public class TodoInfoStatusNameComparer : IComparer<TodoInfo>
        {
            public int Compare(TodoInfo x, TodoInfo y)
            {
                // The status comparison is negated so that higher statuses come first. Equal
                // statuses are then ordered by label, ascending. For example, status 2 comes
                // before status 1, and two rows with status 1 are ordered "A" before "B".
                int ret = -x.status.CompareTo(y.status);
                if (ret == 0)
                    ret = x.label.CompareTo(y.label);
                return ret;
            }
        }

        public class TodoInfoElapseComparer : IComparer<TodoInfo>
        {
            public int Compare(TodoInfo x, TodoInfo y)
            {
                // Orders by sortval, ascending.
                return x.sortval.CompareTo(y.sortval);
            }
        }

        public float ypos;

        public long key { get; set; }

        public int type { get; set; }

        public int sortval { get; set; }

        public int status { get; set; }

        public string label { get; set; }

        public DateTime? lastcollection { get; set; }

        public DateTime? validUntil { get; set; }

        public string validDays { get; set; }

        public DateTime? lastevent { get; set; }

        public DateTime? elapsesDate { get; set; }

        public string elapsesIn { get; set; }

        public float ygappos;
        public int gapStatus { get; set; }

        public DateTime? lastgapstart { get; set; }

        public DateTime? lastgapend { get; set; }

        public float ylockpos;
        public int lockStatus { get; set; }

        public DateTime? lockDate { get; set; }

        public VuCompanyLocksRecord lockBy;
        /// <summary>
        /// Necessary for Json Serilization but only the array
        /// </summary>
        public string lockByStr
        {
            // ToString is called directly on lockBy, so reading this property while lockBy is null
            // throws a NullReferenceException.
            get
            { return lockBy.ToString(); }
        }

        public float yverifypos;
        public int verifyStatus { get; set; }

        public DateTime? verifyGapStart { get; set; }

        public DateTime? verifyGapEnd { get; set; }

        public DateTime? verifyLogStart { get; set; }

        public DateTime? verifyLogEnd { get; set; }

        public DateTime? verifyChangeStart { get; set; }

        public DateTime? verifyChangeEnd { get; set; }

        public DateTime? verifyLast { get; set; }
    }
}
