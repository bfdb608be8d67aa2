/*
 * Wraps a t_timaterminals DataRow with typed properties for identity, names, terminal type and
 * number, IP address and port, language and a binary settings value. Each getter reads through Def
 * with a default of 0 or null, and each setter writes the raw value into the row. TimaterminalsTbl
 * creates these rows.
 */
namespace DradeVik.Tplus.Data
{
    using System.Data;
    using System.Data.SqlClient;

    public class TimaterminalRow : EntityRow
    {
        public long Id
        {
            get => 
                Def<long>(this.Row["id"], 0L);
            set => 
                this.Row["id"] = value;
        }

        public string Ix_identification_evntsource_id
        {
            get => 
                Def<string>(this.Row["ix_identification_evntsource_id"], null);
            set => 
                this.Row["ix_identification_evntsource_id"] = value;
        }

        public string Name
        {
            get => 
                Def<string>(this.Row["name"], null);
            set => 
                this.Row["name"] = value;
        }

        public string Name_short
        {
            get => 
                Def<string>(this.Row["name_short"], null);
            set => 
                this.Row["name_short"] = value;
        }

        public int Type_terminal
        {
            get => 
                Def<int>(this.Row["type_terminal"], 0);
            set => 
                this.Row["type_terminal"] = value;
        }

        /// <summary>
        /// Stored as a string and not parsed here; null when the column is empty.
        /// </summary>
        public string Ip_adr
        {
            get => 
                Def<string>(this.Row["ip_adr"], null);
            set => 
                this.Row["ip_adr"] = value;
        }

        public int Ip_port
        {
            get => 
                Def<int>(this.Row["ip_port"], 0);
            set => 
                this.Row["ip_port"] = value;
        }

        /// <summary>
        /// Returned and stored as the raw byte array; no interpretation happens in this class.
        /// </summary>
        public byte[] Term_spec_values
        {
            get => 
                Def<byte[]>(this.Row["term_spec_values"], null);
            set => 
                this.Row["term_spec_values"] = value;
        }

        public int Term_nr
        {
            get => 
                Def<int>(this.Row["term_nr"], 0);
            set => 
                this.Row["term_nr"] = value;
        }

        /// <summary>
        /// The property name differs from its column, which is "lang".
        /// </summary>
        public string Term_Lang
        {
            get => 
                Def<string>(this.Row["lang"], null);
            set => 
                this.Row["lang"] = value;
        }

        public TimaterminalRow(SqlConnection sqlc, DataRow row) : base(sqlc, row)
        {
        }
    }
}
