using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

using DradeVik.Melrilin.Entities.Org;

namespace  DradeVik.Melrilin.Data{
	/// <summary>
	///  Clase que se utiliza para obtener una lista de grupos de un conductor que está ligado
	///  una base de datos específica. En general la lista se cargará en un control tipo
	///  combobox.
	/// </summary>
	public class DriverGroupSet{

		private DataTable _tblDriverGroup;

		/// <summary>
		///  Devuelve las filas de la tabla en su conjunto.
		/// </summary>
		public DataRowCollection Rows
		{
			// When no table is loaded, a new empty collection is returned each time. Callers can
			// always read Count without a null check.
			get
			{
				// si hemos importado la tabla devolvemos sus filas
				if (_tblDriverGroup != null)
					return _tblDriverGroup.Rows;

				// en caso contrario devolvemos una coleccion de filas (tabla) vacia
				DataTable tblEmpty = new DataTable("empty");
				return tblEmpty.Rows;
			}


		}

		/// <summary>
		///  Constructor por defecto. Includos los grupos eliminados
		/// </summary>
		public DriverGroupSet()
		{
			// An empty condition loads every link with no WHERE clause.
			LoadDriverGroupSet("");
		}

		/// <summary>
		///  Constructor parametrizado. Dado un ID de driver recupera todos los grupos
		///  relacionados con ese conductor.
		/// </summary>
		/// <param name="driverid"> Id del driver </param>
		public DriverGroupSet(long driverid)
		{
			// The id is a long formatted into the SQL text, so only digits and a sign can enter
			// the query.
			LoadDriverGroupSet(cond: String.Format("driverid = {0}", driverid));
		}

		/// <summary>
		///  Constructor parametrizado. Dado un ID de driver y un id de grupo 
		///  recupera todos los DrvierGroups relacionados.
		/// </summary>
		/// <param name="driverid"> Id del driver </param>
		/// <param name="groupid"> Id del grupo </param>
		public DriverGroupSet(long driverid, long groupid)
		{
			LoadDriverGroupSet(cond: String.Format("driverid = {0} and groupid = {1}", driverid, groupid));
		}

		/// <summary>
		///  Constructos parametrizado. Carga la lista según una condición SQL.
		/// </summary>
		/// <param name="cond"> Codición sql para cargar la lista de grupos </param>
		public DriverGroupSet(string cond)
		{
			// cond is appended verbatim after WHERE. It must be a valid SQL predicate over the
			// joined t_driver_group and v_base_tree columns.
			LoadDriverGroupSet(cond);
		}

		/// <summary>
		///  Binds to a list control
		/// </summary>
		/// <param name="lc"></param>
		public void Bind(ListControl lc)
		{
			// The member names are database column names, not DriverGroupItem properties. They
			// must match the query's result columns.
			lc.DataSource = _tblDriverGroup;
			lc.DisplayMember = "fullpath";
			lc.ValueMember = "ix_driver_group";
		}

		// ****************************************
		//		Funciones estaticas y staff
		// ****************************************

		/// <summary>
		///  Recupera un objeto DriverGroup de la base de datos a partir de su ID (ixDriverGroup).
		/// </summary>
		/// <param name="ixDriverGroup"> La id del driverGroup </param>
		/// <returns> Entidad DriverGroup </returns>
		public static DriverGroup ReadDriverGroup(long ixDriverGroup)
		{
			return (DataStoreService.GetInstance().RetrieveDriverGroupByPK(ixDriverGroup));
		}

		/// <summary>
		///  Añade una nueva entrada en la entidad DriverGroup.
		/// </summary>
		/// <param name="ixDriver"> El id del driver </param>
		/// <param name="groupid"> El id del grupo </param>
		/// <returns> La entidad guardada, o la existente si ya estaba </returns>
		public static DriverGroup AddDriverGroup(long ixDriver, long groupid)
		{
			DriverGroup dg = new DriverGroup();
			dg.Driverid = ixDriver;
			dg.Groupid = groupid;
			// SaveDriverGroup removes duplicates. If the driver-group pair already exists, the
			// stored row is returned and no second row is inserted.
			dg = SaveDriverGroup(dg);
			return dg;
		}

		/// <summary>
		//  Verifica la existencia del uderGroup en la bd
		/// </summary>
		/// <param name="ug"> La entidad DriverGroup </param>
		/// <returns> True si existe false en caso contrario </returns>
		public static bool DriverGroupExists(DriverGroup ug)
		{
			DriverGroupSet ugs = new DriverGroupSet(ug.Driverid, ug.Groupid);

            // The inner join with v_base_tree means a link whose group has no tree entry counts as
            // not existing.
            return (ugs.Rows.Count > 0);
		}

		/// <summary>
		///  Guarda la entidad en la BBDD
		/// </summary>
		/// <param name="ug"> Entidad DriverGroup </param>
		public static DriverGroup SaveDriverGroup(DriverGroup ug)
		{
			DataStoreService dsService = DataStoreService.GetInstance();

			// The existence check and the insert are separate statements with nothing binding them
			// together.
			DriverGroupSet ugs = new DriverGroupSet(ug.Driverid, ug.Groupid);
			if (ugs.Rows.Count > 0) { 
                // si ya existe la entidad devolvemos la entidad encontrada (reload desde BBDD)
                return (ReadDriverGroup((new DriverGroupItem(ugs.Rows[0])).IxDriverGroup));
            } 
			return (dsService.StoreDriverGroup(ug));
        }

		/// <summary>
		///  Elimina una entidad DriverGroup.
		/// </summary>
		/// <param name="driverGroup"> Entidad DriverGroup </param>
		public static void DeleteDriverGroup(DriverGroup driverGroup)
		{
			DataStoreService dsService = DataStoreService.GetInstance();

			dsService.DeleteDriverGroup(driverGroup);
		}

		/// <summary>
		///  Elimina una entidada de la base de datos a partir de su id
		/// </summary>
		/// <param name="ix_driverGroup"> Id del driverGroup </param>
		/// <returns> true si se elimina false en caso contrario </returns>
		public static bool DeleteDriverGroup(long ix_driverGroup)
		{
			// get connection
			DataStoreService dsService = DataStoreService.GetInstance();

			int result = 0;

			SqlCommand deleteCmd = new SqlCommand(String.Format("delete from t_driver_group where ix_driver_group = {0}", ix_driverGroup), dsService.getSqlConnection());
			// The result is the number of rows deleted, so false means no row had that id.
			result = deleteCmd.ExecuteNonQuery();

			return (result > 0);
		}

		/// <summary>
		///  Elimina una entidada de la base de datos a partir de los ids del id y grupo.
		/// </summary>
		/// <param name="driverid"> Id del driver </param>
		/// <param name="groupid"> Id del grupo </param>
		/// <returns> true si se ha eliminado correctamente false en caso contrario </returns>
		public static bool DeleteDriverGroup(long driverid, long groupid)
		{
			// get connection
			DataStoreService dsService = DataStoreService.GetInstance();

			int result = 0;

			// Every row for the pair is deleted. The method returns true if at least one was
			// removed.
			SqlCommand deleteCmd = new SqlCommand("delete from t_driver_group where driverid = " + driverid + " and groupid = " + groupid, dsService.getSqlConnection());
			result = deleteCmd.ExecuteNonQuery();

			return (result > 0);
		}


		/// <summary>
		/// Each group of the reference driver is copied to the destination driver. Groups already
		/// linked to the destination are reused, not duplicated.
		/// </summary>
		public static bool CloneDriverGroup(long refDriverIx, long destDriverIx)
		{
			DriverGroupSet dgs = new DriverGroupSet(refDriverIx);
			// Insertamos el driverid de los registros de DriverGroup
			bool result = true;
			DriverGroupItem dg;
            foreach (DataRow row in dgs.Rows)
			{
				dg = new DriverGroupItem(row);
				// The add runs first, so every group is still added after an earlier add
				// fails.
				result = AddDriverGroup(destDriverIx, dg.Groupid).IsNotNull && result;
			}

			return result;
		}

		/// <summary>
		///  Devuelve el número de drivers que referencias al grupo con ID == groupid
		/// </summary>
		/// <param name="groupid"> La id del grupo </param>
		/// <returns> Numero de referencias a este grupo </returns>
		public static int ReferencedDrivers(long groupid)
		{
			// connection
			DataStoreService dsService = DataStoreService.GetInstance();
			SqlConnection cn = dsService.getSqlConnection();

			// query + command
			string strComm = "select count(*) from t_driver_group where groupid = " + groupid;
			// The count is taken from t_driver_group alone, with no join, so links to groups
			// missing from v_base_tree are still counted.
			SqlCommand mySqlCommand = new SqlCommand(strComm, cn);
			
			// execute
			// the count() return a int32 so the excution must return an int32
			return (int)mySqlCommand.ExecuteScalar(); 
		}

		/// <summary>
		///  Carga la lista de grupos
		/// </summary>
		/// <param name="cond"> Codición where que se tendrá en cuenta a la hora de cargar la tabla grupos </param>
		/// <returns> Número de filas de la lista gourdGroups </returns>
		private int LoadDriverGroupSet(string cond)
		{

			SqlDataAdapter a = new SqlDataAdapter();
			DataSet ds = new DataSet();

			// creamos el comand con la query
			string strQuery = @"
				select t_driver_group.*, v_base_tree.fullpath
					from t_driver_group inner join v_base_tree 
					on t_driver_group.groupid = v_base_tree.ix_group";
			// A null or empty condition leaves the query unfiltered.
			if (!String.IsNullOrEmpty(cond))
				strQuery += @"
					where " + cond;
			a.SelectCommand = new SqlCommand(strQuery, DataStoreService.GetInstance().getSqlConnection());
			
			// cargamos la tabla que devuelve a dataset
			a.Fill(ds);

			// assignamos la tabla al atributo de la clase
			_tblDriverGroup = ds.Tables[0];

			return _tblDriverGroup.Rows.Count;
		}

		/// <summary>
		///  UNIó dos cadenas separadas por un delimitador. Si una de las dos cadenas es null 
		///  se considera como una cadena vacia. Esto soluciona la mayoria  de la casuisca posible en
		///  que se sabe que el resulado no puede ser null.
		/// </summary>
		/// <param name="a"> La primera cadena </param>
		/// <param name="b"> La segunda cadena </param>
		/// <param name="delim"> El delimitador que separa las dos cadenas </param>
		/// <returns> Concatenación de las dos cadenas </returns>
		private static string DelimJoin(string a, string b, string delim)
		{
			if(a == null)
				a = "";
			if (b == null)
				b = "";
			// The delimiter is added only when both parts are non-empty. For example, ("a", "",
			// "/") gives "a", and ("a", "b", "/") gives "a/b".
			if (a.Length > 0 && b.Length > 0)
				return a + delim + b;
			return a + b;
		}
		
	} // class DriverGroupSet
} // namespace DradeVik.Melrilin.Data
