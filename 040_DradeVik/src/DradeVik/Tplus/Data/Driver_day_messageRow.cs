/*
 * Wraps one t_driver_day_messages DataRow with typed properties. Reads go through Def with a
 * fallback default, and writes go straight into the row, dates via ToSQLDate. The message text
 * comes from one static delegate shared by every row. The referenced timaroule can be loaded on
 * demand over the row's connection.
 */
namespace DradeVik.Tplus.Data
{
    using System;
    using System.Data.SqlClient;

    public class Driver_day_messageRow : EntityRow
    {
        /// <summary>
        /// Static, so assigning MessageTextProvider changes the text of every row in the process.
        /// </summary>
        private static MessageTextProviderType _messageTextProvider;

        public TimarouleRow RetrieveTimaroule() => 
            new TimaroulesTbl(base.Connection, this.Id_timaroule).GetFirstItem();

        /// <summary>
        /// True when Ack is later than 1900-01-01. The setter writes the current UTC time only when
        /// value is true and the row is not yet acknowledged, and writes MINSQLTIME in every other
        /// case.
        /// </summary>
        public bool AckBool
        {
            get => 
                this.Ack > new System.DateTime(1900, 1, 1);
            set => 
                this.Ack = (value && !this.AckBool) ? DateTime.Now.ToUniversalTime() : MINSQLTIME;
        }

        public DradeVik.Tplus.Common.Tima.TimaRouleTypes Type =>
            (DradeVik.Tplus.Common.Tima.TimaRouleTypes) this.Enum_type;

        /// <summary>
        /// The column exists only when the loading query adds it, as Driver_day_messagesTbl's
        /// subselect on t_timaroules does; otherwise this returns 0.
        /// </summary>
        public short Enum_type =>
            this.Row.Table.Columns.Contains("enum_type") ? Def<short>(this.Row["enum_type"], 0) : (short) 0;

        public string Message
        {
            get
            {
                // Without a provider every row yields the same placeholder text instead of null.
                if (_messageTextProvider != null)
                {
                    return _messageTextProvider(this);
                }
                return "** no message provider set **";
            }
        }

        public static MessageTextProviderType MessageTextProvider
        {
            get => 
                _messageTextProvider;
            set => 
                _messageTextProvider = value;
        }

        public Driver_day_messageRow(SqlConnection sqlc, System.Data.DataRow row) : base(sqlc, row)
        {
        }

        public long Id_driver
        {
            get => 
                Def<long>(this.Row["id_driver"], 0L);
            set => 
                this.Row["id_driver"] = value;
        }

        /// <summary>
        /// The setter passes the value through ToSQLDate before storing it.
        /// </summary>
        public System.DateTime Day_date
        {
            get => 
                Def<System.DateTime>(this.Row["day_date"], new System.DateTime());
            set => 
                this.Row["day_date"] = ToSQLDate(value);
        }

        public int Timezone
        {
            get => 
                Def<int>(this.Row["timezone"], 0);
            set => 
                this.Row["timezone"] = value;
        }

        public long Id_timaroule
        {
            get => 
                Def<long>(this.Row["id_timaroule"], 0L);
            set => 
                this.Row["id_timaroule"] = value;
        }

        public int Mt_from
        {
            get => 
                Def<int>(this.Row["mt_from"], 0);
            set => 
                this.Row["mt_from"] = value;
        }

        public int Mt_to
        {
            get => 
                Def<int>(this.Row["mt_to"], 0);
            set => 
                this.Row["mt_to"] = value;
        }

        public int Mt_value1
        {
            get => 
                Def<int>(this.Row["mt_value1"], 0);
            set => 
                this.Row["mt_value1"] = value;
        }

        public int Mt_value2
        {
            get => 
                Def<int>(this.Row["mt_value2"], 0);
            set => 
                this.Row["mt_value2"] = value;
        }

        /// <summary>
        /// A value at or before MINSQLTIME counts as unacknowledged in the table code and in the
        /// 1900 comparison above.
        /// </summary>
        public System.DateTime Ack
        {
            get => 
                Def<System.DateTime>(this.Row["ack"], new System.DateTime());
            set => 
                this.Row["ack"] = ToSQLDate(value);
        }

        /// <summary>
        /// Receives the row so the provider can build text from its rule id, type and mt_ values.
        /// </summary>
        public delegate string MessageTextProviderType(Driver_day_messageRow row);
    }
}
