/*
 * Maps rows of t_supplement_texts to objects. Fill copies one reader row into the five properties,
 * Read turns a command's whole result into a list, and AddParm binds the properties to the
 * placeholders of SQLINSERT. The caller owns the connection for both Read and the insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;



namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses
{
    [Serializable]
    public class Supplement_textItem : DbBaseItem
    {
        public const String SQLSELECT = @"SELECT
             [baseid]
             ,[lang]
             ,[stpShort]
             ,[stpLText]
             ,[stpExplanation]
         from t_supplement_texts";

        public const String SQLINSERT = @"INSERT INTO [t_supplement_texts] (
             [baseid]
             ,[lang]
             ,[stpShort]
             ,[stpLText]
             ,[stpExplanation]
         ) VALUES (
             @baseid
             ,@lang
             ,@stpShort
             ,@stpLText
             ,@stpExplanation
         );";


        public System.Int32 Baseid
        {
            get;
            set;
        }

        public System.String Lang
        {
            get;
            set;
        }

        public System.String StpShort
        {
            get;
            set;
        }

        public System.String StpLText
        {
            get;
            set;
        }

        public System.String StpExplanation
        {
            get;
            set;
        }
        /// <summary>
        /// Reads by position, so the query must return baseid, lang, stpShort, stpLText and
        /// stpExplanation in that order, as SQLSELECT does. NULL columns leave a property at its
        /// default: null for the strings, 0 for Baseid.
        /// </summary>
        public Supplement_textItem Fill(SqlDataReader dr)
        {

            if (!dr.IsDBNull(0))
            {
                // baseid must be an int column; any other type fails the unboxing cast.
                this.Baseid = (Int32)dr[0];
            }
            if (!dr.IsDBNull(1))
            {
                this.Lang = (String)dr[1];
            }
            if (!dr.IsDBNull(2))
            {
                this.StpShort = (String)dr[2];
            }
            if (!dr.IsDBNull(3))
            {
                this.StpLText = (String)dr[3];
            }
            if (!dr.IsDBNull(4))
            {
                this.StpExplanation = (String)dr[4];
            }
            return this;
        }
        /// <summary>
        /// Reads all rows into memory. The caller opens and closes the connection.
        /// </summary>
        public static List<Supplement_textItem> Read(SqlCommand command)
        {
            List<Supplement_textItem> res = new List<Supplement_textItem>();
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    res.Add(new Supplement_textItem().Fill(reader));
                }
                reader.Close();
            }
            return res;
        }



        /// <summary>
        /// Parameter names must match the SQLINSERT placeholders exactly.
        /// </summary>
        public void AddParm(SqlCommand command)
        {
            DbBaseItem.Addnullable(command, "@baseid", this.Baseid);
            DbBaseItem.Addnullable(command, "@lang", this.Lang);
            DbBaseItem.Addnullable(command, "@stpShort", this.StpShort);
            DbBaseItem.Addnullable(command, "@stpLText", this.StpLText);
            DbBaseItem.Addnullable(command, "@stpExplanation", this.StpExplanation);
        }

    }
}
