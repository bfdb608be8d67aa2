/*
 * Describes one booking and formats it as a semicolon line: personnel number, date, an empty
 * column, booking code, numeric booking type, then either a time or an amount, and finally the
 * numeric transaction type. BookingCode defaults to "STAMP" unless a caller overrides it.
 */
using System;

namespace ExportCommons.ExportStructures
{
    public class StructurePresentoPro : StructureBase
    {
        private readonly string del = ";";

        public StructurePresentoPro()
        {
            BookingCode = "STAMP";
        }

        public string PersonnelNumber { get; set; }
        public DateTime Begin { get; set; }
        public DateTime End { get; set; }
        public BookingTypePresento Type { get; set; }
        public string BookingCode { get; set; }
        public string Amount { get; set; }
        public TransactionType TransactionType { get; set; }

        public override string ToString()
        {
            string result = PersonnelNumber + del;
            result = result + (this).Begin.ToString("dd.MM.yyyy") + del;
            // The second delimiter leaves the third column empty. End is never written.
            result = result + del;
            result = result + this.BookingCode + del;
            // The enum is written as its integer value, not its name.
            result = result + ((int)Type).ToString() + del;
            // A manual stamp writes the time of Begin in the sixth column. Every other type writes
            // Amount there, which is empty when Amount is null.
            if (Type == BookingTypePresento.ManuelleStempelung)
            {
                result = result + (this).Begin.ToString("HH:mm") + del;
            }
            else
            {
                result = result + Amount + del;
            }
            // The last column has no trailing delimiter.
            result = result + ((int)TransactionType).ToString();
            return result;
        }
    }
}
