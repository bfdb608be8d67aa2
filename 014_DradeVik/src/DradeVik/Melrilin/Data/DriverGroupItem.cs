using System.Data;

using System.Reflection;
using DradeVik.Melrilin.Entities.Org;

namespace  DradeVik.Melrilin.Data{
	/// <summary>
	///  Clase que alberga una fila de la clase DriverGroupSet.
	/// </summary>
	public class DriverGroupItem{

		private long ixDriverGroup;
		private long driverid;
		private long groupid;
		private string name;

		/// <summary>
		///  Extrae la información del DataRow y la guarda en esta clase.
		/// </summary>
		/// <param name="row">  </param>
		public DriverGroupItem(DataRow row){

			// The column names come from the DriverGroup property names through
			// Util.GetColumnName. The values are unboxed straight to long, so a DBNull or an int
			// column throws InvalidCastException.
			ixDriverGroup = (long)row[Util.GetColumnName(IxDriverGroupProp)];
			driverid = (long)row[Util.GetColumnName(DriveridProp)];
			groupid = (long)row[Util.GetColumnName(GroupidProp)];
			// The name is the group's full path. When GroupSet has no path for the group, the name
			// becomes "(null)", so Name and LongName never return null.
			name	= GroupSet.GetFullPath(groupid);
			if (name == null)
				name = "(null)";
		}

		/// <summary>
		///  Constructor completo
		/// </summary>
		/// <param name="driverGroup"> Entidad DriverGroup </param>
		public DriverGroupItem(DriverGroup driverGroup)
		{
			// This builds the item from an entity instead of a row. It follows the same naming
			// rule as the DataRow constructor.
			ixDriverGroup = driverGroup.IxDriverGroup;
			driverid =  driverGroup.Driverid;
			groupid = driverGroup.Groupid;
			name = GroupSet.GetFullPath(groupid);
			if (name == null)
				name = "(null)";
		}

		public long IxDriverGroup
		{
		  get { return this.ixDriverGroup; }

		}
		public long Driverid
		{
			get { return this.driverid; }
		}
		public long Groupid
		{
			get { return this.groupid; }
		}
		public string Name
		{
			get { return this.name; }
		}
		/// <summary>
		/// LongName adds the link id so that items with the same path can be told apart. For
		/// example, a group path "Norte" with id 12 gives "Norte (12)".
		/// </summary>
		public string LongName
		{
			get { return name + " (" + ixDriverGroup + ")"; }
		}

		/// <summary>
		///  Obtiene el objeto Driver a partir del id en esta clase.
		/// </summary>
		/// <returns> Entidad driver </returns>
		public Driver ReadDriver()
		{
			// This is a fresh database lookup on every call. Nothing is cached.
			return DataStoreService.GetInstance().RetrieveDriverByPK(driverid);
		}


		// properties de la tabla
		private static PropertyInfo IxDriverGroupProp = typeof(DriverGroup).GetProperty("IxDriverGroup");
		/// <summary>
		/// These are resolved once per type. If a property is renamed in DriverGroup, GetProperty
		/// returns null, and that fails in the constructor.
		/// </summary>
		private static PropertyInfo DriveridProp =typeof(DriverGroup).GetProperty("Driverid");
		private static PropertyInfo GroupidProp= typeof(DriverGroup).GetProperty("Groupid");
	}
}
