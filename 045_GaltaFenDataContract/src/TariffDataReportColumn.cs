/*
 * Describes a tariff data report column and works out from its name, id and balance flag whether
 * it is shown.
 */
namespace GaltaFen.DataContract
{
    public class TariffDataReportColumn
    {
        public TariffDataReportColumn(int id, string name, bool balance)
        {
            Id = id;
            Name = name;
            MustAddToBalance = balance;
        }

        /// <summary>
        /// Sets Id to 0 and the balance flag to false, so a column named Report0 built this way is
        /// hidden.
        /// </summary>
        public TariffDataReportColumn(string name) : this(0, name, false)
        { }

        public int Id { get; set; }

        public bool Visible
        {
            get
            {
                // Hidden only when the name is the placeholder "Report" plus the id and the column
                // is not added to the balance. For example, Id 7 with Name "Report7" and the flag
                // false is hidden, while a different name or the flag set makes it visible.
                return Name!="Report"+Id.ToString() || MustAddToBalance;
            }
        }

        public bool MustAddToBalance { get; private set; }

        public string Name { get; private set; }
    }
}
