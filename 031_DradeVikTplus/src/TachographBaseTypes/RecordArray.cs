/*
 * Gen2 record array (Annex 1C, appendix 7): recordType (1 byte), recordSize (2 bytes), noOfRecords
 * (2 bytes), then noOfRecords records of recordSize bytes each. The derived classes hand over how one
 * record is read; the array moves the cursor exactly recordSize bytes per record whatever the reader
 * took, so a record that is longer in a later data generation does not shift the next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public abstract class RecordArray<T>
    {
        private readonly IBsBuffer buffer;
        private readonly Func<IBsBuffer, int, Tuple<T, bool>> readRecord;

        /// <summary>
        /// Reads the header at once; the records are read by ReadRecords. readRecord gets the buffer
        /// at the start of a record and the record size, and returns the record and whether it is
        /// kept in Records.
        /// </summary>
        protected RecordArray(IBsBuffer buffer, Func<IBsBuffer, int, Tuple<T, bool>> readRecord)
        {
            this.buffer = buffer;
            this.readRecord = readRecord;
            RecordTypeValue = new INTEGER_U8(buffer);
            RecordSize = new INTEGER_U16(buffer);
            NoOfRecords = new INTEGER_U16(buffer);
            Records = new List<T>(NoOfRecords);
        }

        public byte RecordTypeValue { get; }

        public RecordType RecordType => RecordTypeMethods.GetRecordType(RecordTypeValue);

        public ushort RecordSize { get; }

        public ushort NoOfRecords { get; }

        public List<T> Records { get; }

        protected void ReadRecords()
        {
            for (int i = 0; i < NoOfRecords; i++)
            {
                int start = buffer.Pos;
                var record = readRecord(buffer, RecordSize);
                buffer.Pos = start + RecordSize;
                if (record.Item2)
                {
                    Records.Add(record.Item1);
                }
            }
        }

        /// <summary>
        /// The last record of the array (the newest one, e.g. the VU certificate after the member
        /// state certificate); default when the array is empty.
        /// </summary>
        public T GetLastRecord()
        {
            return Records.LastOrDefault();
        }

        public override string ToString()
        {
            return $"{RecordType} {Records.Count}x{RecordSize}";
        }
    }
}
