using System.Collections.Generic;
using System.Data.SqlClient;

namespace DradeVik.Tplus.ExportMergeLibrary.TableClasses {
	/// <summary>
	/// Row of t_driver_supplement; stamp and id are set by the database, so AddParm passes neither.
	/// </summary>
	[System.Serializable]
	public class Driver_supplementItem : DbBaseItem {
		public const string SQLSELECT = @"SELECT
             [ix_driver]
             ,[type]
             ,[mode]
             ,[code]
             ,[date_d]
             ,[value]
             ,[remarks]
             ,[stamp]
             ,[id]
             ,[basetypeid]
             ,is_system_entry 
         from t_driver_supplement";

		/// <summary>
		/// is_system_entry and basetypeid are always sent; a NULL read from the source becomes
		/// false and 0 here.
		/// </summary>
		public const string SQLINSERT = @"INSERT INTO [t_driver_supplement] (
             [ix_driver]
             ,[type]
             ,[mode]
             ,[code]
             ,[date_d]
             ,[value]
             ,[remarks]
             --,[stamp]
             --,[id]
             ,[basetypeid]
            , is_system_entry
         ) VALUES (
             @ix_driver
             ,@type
             ,@mode
             ,@code
             ,@date_d
             ,@value
             ,@remarks
             --,@stamp
             --,@id
             ,@basetypeid
             ,@is_system_entry
         );";




		public Driver_supplementItem() {
		}

		public long? Ix_driver { get; set; } 


		public short? Type { get; set; } 


		public short? Mode { get; set; } 


		public int? Code { get; set; } 


		public System.DateTime? Date_d { get; set; } 


		public string Value { get; set; } 


		public string Remarks { get; set; } 


		public byte[] Stamp { get; set; } 


		public int Id { get; set; } 


		public int Basetypeid { get; set; } 


		public bool IsSystemEntry { get; set; } 


		/// <summary>
		/// Fills this instance with data. 
        /// The order of the columns is:	ix_driver,	type,	mode,	code,	date_d,	value,	remarks,	stamp,	id,	basetypeid,	is_system_entry
		/// </summary>
		/// <param name="dr">SqlDataReader returned from Select command.</param>
		public Driver_supplementItem Fill(SqlDataReader dr)
		{
			// Column positions follow SQLSELECT, where is_system_entry is last at index 10.
			if (!dr.IsDBNull(0))
			Ix_driver = (long?)dr[0];
			if (!dr.IsDBNull(1))
			Type = (short?)dr[1];
			if (!dr.IsDBNull(2))
			Mode = (short?)dr[2];
			if (!dr.IsDBNull(3))
			Code = (int?)dr[3];
			if (!dr.IsDBNull(4))
			Date_d = (System.DateTime?)dr[4];
			if (!dr.IsDBNull(5))
			Value = (string)dr[5];
			if (!dr.IsDBNull(6))
			Remarks = (string)dr[6];
			if (!dr.IsDBNull(7))
			Stamp = (byte[])dr[7];
			if (!dr.IsDBNull(8))
			Id = (int)dr[8];
			if (!dr.IsDBNull(9))
			Basetypeid = (int)dr[9];
			if (!dr.IsDBNull(10))
			IsSystemEntry = (bool)dr[10];
            return this;
        }

			
			
		/// <summary>
		/// Reads from the database and gives a List with the content.
		/// </summary>
		/// <param name="command">command can be any sort of select (SELECT*, specific, parameterized, ord by etc)</param>
		public static List<Driver_supplementItem> Read(SqlCommand command) {
            var list = new List<Driver_supplementItem>();
            using (var dr = command.ExecuteReader()) {
                while (dr.Read()) {
                    list.Add(new Driver_supplementItem().Fill(dr));
                }
                dr.Close();
            }
            return list;
        }

			
		/// <summary>
		/// Add's all the obejcts parmeters to a sql command.By calling AddParm
		/// </summary>
		/// <param name="command">command that the parameters are added to</param>
		public void AddParm(SqlCommand command) {
            Addnullable(command,"@ix_driver",Ix_driver);
            Addnullable(command,"@type",Type);
            Addnullable(command,"@mode",Mode);
            Addnullable(command,"@code",Code);
            Addnullable(command,"@date_d",Date_d);
            Addnullable(command,"@value",Value);
            Addnullable(command,"@remarks",Remarks);
            Addnullable(command,"@basetypeid",Basetypeid);
            Addnullable(command,"@is_system_entry",IsSystemEntry);
        }
    }
}
