/*
 * Orders infringements by a fixed grouping of infringement numbers and reports each number's group
 * head. On first access, InfringementCollectionOrderPerArticle is turned into a dictionary from
 * each number to its group index and the group's first member. The comparer ranks by that index,
 * then by Start, and GetInfringementHeadNumber reads the first member. Numbers absent from the
 * groups use their own numeric value as their rank.
 */
using STData = DradeVik.Tplus.Data;
using GaltaFen.DataContract.Infringements;

using System.Linq;
using System.Collections.Generic;
using DradeVik.Commons;

namespace TachoPlus.Infringements
{
    public class InfringementSorting
    {
        public static int[] InfringementCollectionOrder = { 0, 1, 2, 3, 45, 46, 4, 7, 5, 15, 6, 9, 10, 11, 13, 25, 26, 39, 28, 29,
            14, 16, 30, 37, 19, 8, 17, 18, 20, 36, 31, 32, 24, 43, 33, 34, 35, 47, 67, 12, 27, 40, 41, 42, 38,
            50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 68
        };

        /// <summary>
        /// Each inner array is one group: its position is its sort rank and its first element is
        /// the head number. A number may appear in only one group, because the dictionary build
        /// uses Add and would throw on a repeat.
        /// </summary>
        public static int[][] InfringementCollectionOrderPerArticle = { new int[] { 0 }, new int[] { 1 },
            new int[] { 2, 3, 45, 46 },
            new int[] { 4 }, new int[] { 7 }, new int[] { 5, 6, 9 }, new int[] { 15 }, new int[] { 10 }, new int[] { 11 }, new int[] { 13 }, new int[] { 25 }, new int[] { 26 }, new int[] { 39 }, new int[] { 28 }, new int[] { 29 }, new int[] { 16 }, new int[] { 14, 30 },
            new int[] { 37 }, new int[] { 19 }, new int[] { 8, 17, 18 }, new int[] { 20 }, new int[] { 36 }, new int[] { 31, 32 }, new int[] { 24 }, new int[] { 43 }, new int[] { 33 },
            new int[] { 34, 35 }, new int[] { 47 }, new int[] { 67 }, new int[] { 12 }, new int[] { 27 }, new int[] { 40 }, new int[] { 41 }, new int[] { 42 }, new int[] { 38 }, new int[] { 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 63, 64, 65, 66, 68 }
        };

        private class InfringementSortComparer : IComparer<Infringement>
        {
            /// <summary>
            /// Infringements in the same group compare equal on rank, so numbers 2, 3, 45 and 46
            /// are ordered purely by Start. An unlisted number is compared by its raw value against
            /// the group indices 0–35, so an unlisted 44 sorts after every group.
            /// </summary>
            public int Compare(Infringement x, Infringement y)
            {
                int xx;
                int yy;
                InfringementSortSection xSection;
                if (InfringementNumberSectionDict.TryGetValue((int) x.Number, out xSection))
                {
                    xx = xSection.Index;
                }
                else
                {
                    xx = (int)x.Number;
                }
                InfringementSortSection ySection;
                if (InfringementNumberSectionDict.TryGetValue((int) y.Number, out ySection))
                {
                    yy = ySection.Index;
                }
                else
                {
                    yy = (int)y.Number;
                }
                int result = xx.CompareTo(yy);
                if (result == 0)
                {
                    return x.Start.CompareTo(y.Start);
                }
                return result;
            }
        }   


        /// <summary>
        /// Holds a number's group rank and the first number of that group.
        /// </summary>
        private class InfringementSortSection
        {
            public InfringementSortSection (int index, int infringementHeadNumber)
            {
                this.Index = index;
                this.InfringementHeadNumber = infringementHeadNumber;
            }

            public int Index { get; set; }
            public int InfringementHeadNumber { get; set; }
        }

        private static Dictionary<int, InfringementSortSection> _infringementNumberSectionDict;
        /// <summary>
        /// Built lazily on first read, then reused for all comparisons and head lookups.
        /// </summary>
        private static Dictionary<int, InfringementSortSection> InfringementNumberSectionDict 
        {
            get 
            {
                if (_infringementNumberSectionDict == null)
                {
                    _infringementNumberSectionDict = GetInfringementNumberSectionDictionary();
                }
                return _infringementNumberSectionDict;
            }
        }

        private static Dictionary<int, InfringementSortSection> GetInfringementNumberSectionDictionary()
        {
            Dictionary<int, InfringementSortSection> dict = new Dictionary<int, InfringementSortSection>();
            
            for (int index = 0; index < InfringementCollectionOrderPerArticle.Length; index++)
            {
                int[] numbers = InfringementCollectionOrderPerArticle[index];
                foreach(int number in numbers)
                {
                    // Every member of a group gets the same index and the group's first element as
                    // head; for example, 46 maps to index 2 with head 2.
                    dict.Add(number, new InfringementSortSection(index, numbers[0]));
                }
            }
            return dict;
        }

        /// <summary>
        /// Returns null for numbers in no group, such as 44, rather than the number itself.
        /// </summary>
        public static int? GetInfringementHeadNumber(GaltaFen.DataContract.Infringements.InfringementNumber number)
        {
            InfringementSortSection section;
            if (InfringementNumberSectionDict.TryGetValue((int)number, out section))
            {
                return section.InfringementHeadNumber;
            }
            return null;
        }

        public static List<Infringement> GetSortInfringementList(List<Infringement> infringementList)
        {
            // OrderBy is a stable sort, so items equal in both rank and Start keep their input
            // order. The input list is left unchanged and a new list is returned.
            return infringementList.OrderBy(x => x, new InfringementSortComparer()).ToList();
        }
    }
}
