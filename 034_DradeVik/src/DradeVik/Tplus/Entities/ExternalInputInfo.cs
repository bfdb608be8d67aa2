/*
 * Holds one timestamped reading of a numbered input pin, ordered by time when sorted.
 */
using System;

namespace DradeVik.Tplus.Entities
{
	public class ExternalInputInfo : IComparable<ExternalInputInfo>
	{
		public DateTime Time { get; set; }

		public byte Pin { get; set; }

		public byte Value { get; set; }

		public ExternalInputInfo(DateTime time, byte pin, byte value)
		{
			Time = time;
			Pin = pin;
			Value = value;
		}

		/// <summary>
		/// Compares only Time, so readings of different pins at the same instant sort as equal. A
		/// null other throws, because other.Time is read directly.
		/// </summary>
		public int CompareTo(ExternalInputInfo other)
		{
			return Time.CompareTo(other.Time);
		}

		public override string ToString()
		{
			return Time.ToString("dd.MM.yyyy HH:mm:ss.fff") + " Pin " + Pin.ToString() + " : " + Value.ToString();
		}
	}
}
