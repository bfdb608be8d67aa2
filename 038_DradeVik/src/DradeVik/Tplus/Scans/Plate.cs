/*
 * Holds one plate entry: raw id bytes, a start time, an end time left open until set, and an
 * odometer reading; entries sort by start time and compare ids byte by byte.
 */
using System;
using System.Runtime.CompilerServices;

namespace DradeVik.Tplus.Scans
{
    internal class Plate: IComparable<Plate>
    {
        internal byte[] Id { get; set; }
        internal DateTime From { get; set; }
        internal DateTime To { get; set; }
        internal int Odo { get; set; }

        internal Plate(byte[] id, DateTime from, uint odo)
        {
            Id = id;
            From = from;
            To = DateTime.MaxValue;
            // Readings above Int32.MaxValue are clamped, not wrapped: 3000000000 becomes
            // 2147483647.
            Odo = (odo > Int32.MaxValue) ? Int32.MaxValue : (int)odo;
        }

        internal bool HasSameIdAs(Plate other)
        {
            // A null id on either side never matches, so two entries with null ids are not equal.
            if (Id == null || other.Id == null) return false;
            if (Id.Length != other.Id.Length) return false;

            for (int i = 0; i < Id.Length; i++)
            {
                if (Id[i] != other.Id[i])
                {
                    return false;
                }
            }
            return true;
        }

        public int CompareTo(Plate other)
        {
            return From.CompareTo(other.From);
        }
    }
}
