/*
 * Wraps one DataRow of company card data and exposes its columns as typed properties. Values are
 * read from and written to the row directly rather than copied, so a setter changes the row held
 * by its DataTable.
 */
using DradeVik.Commons;
using System.Data;
using DradeVik.Tplus.Credentials;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Commons;
namespace DradeVik.Tplus.Queries
{
    public class CompanyCardItem
    {
        private DataRow _row;
        public CompanyCardItem(DataRow row)
        {
            _row = row;
        }

        public string IxIdentification
        {
            // Unboxing DBNull to string throws InvalidCastException, so a null column fails here.
            // The other cast getters behave the same way.
            get { return (string)_row["ix_identification"]; }
        }

        public long Groupid
        {
            get { return (long)_row["groupid"]; }
            set { _row["groupid"] = value; }
        }

        public string LongName
        {
            get { return (string)_row["label"]; }
        }

        public string Label
        {
            get { return (string)_row["label"]; }
            set { _row["label"] = value; }
        }

        public string Name
        {
            get { return (string)_row["name"]; }
        }

        public string Number
        {
            get { return (string)_row["number"]; }
        }

        public bool IsActive
        {
            get { return (bool)_row["is_activ"]; }
            set { _row["is_activ"] = value; }
        }

        public bool IsReadOnly
        {
            // Returns false for every instance, whatever the row holds.
            get { return false; }
        }

    }
}
