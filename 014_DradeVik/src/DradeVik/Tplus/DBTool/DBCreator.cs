/*
 * Generates database schemas for MS Access, MSDE/SQL Server and Oracle from DBMap attributes on
 * entity classes, then runs or only logs the SQL. Reflection over entity types fills an XML schema
 * document, and an engine-specific XSL stylesheet from ConstXsl turns that document into a create
 * or upgrade script. Generated SQL passes through AppendToScriptSchema into a script buffer and,
 * through LastSQL, to observers; with the pretend flag set, scripts are produced but not executed.
 * A collect step must fill the document before CreateDb or UpgradeDb runs, and the table versions
 * it records feed BootstrapTblVersions.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Data;
using DradeVik.Patterns;
using System.IO;
using System.Runtime.CompilerServices;
using DradeVik.Tplus.Entities.Sys;

namespace DradeVik.Tplus.DBTool
{	
	/// <summary>
	/// The Observable base lets views follow progress: every write to LastSQL calls
	/// NotifyObservers, so listeners receive each generated script piece as it is produced. An
	/// instance keeps state between calls (the XML document, the script buffer, the column list and
	/// the version map). The collect step and the create, upgrade or bootstrap step that uses its
	/// results must therefore run on the same object, in that order.
	/// </summary>
	public class DBCreator : Observable
	{
		/// <summary>
		/// Application base directory. The local-server branch of CreateDbInstance resolves the
		/// folder for the data and log files relative to it: three levels up, then DBs/MSDE.
		/// </summary>
		private string			_cwd			= AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// Creates Enterprise Library Database objects by configuration name. CreateDb, UpgradeDb
		/// and the bootstrap methods pass dbInst.Name, and CreateDbInstance asks for "masterMSDE",
		/// so those entries must exist in the data configuration. Otherwise the factory cannot
		/// resolve them.
		/// </summary>
		private DatabaseProviderFactory
								_dbFactory		= new DatabaseProviderFactory();
		/// <summary>
		/// XML schema description that the collect methods fill and the XSL stylesheets turn into
		/// SQL. Each collect entry point replaces it with a fresh document from
		/// DDLMLDocumentBuilder.InitDatabase. CollectSchema(Type) then appends to its
		/// DocumentElement, so the document must be initialised before any type is collected.
		/// </summary>
		private XmlDocument		_xddl			= new XmlDocument();
		/// <summary>
		/// Backing field of LastSQL. It holds only the most recent logged piece with its leading
		/// newline, never the whole script.
		/// </summary>
		private string			_lastWrite		= String.Empty;
		/// <summary>
		/// Accumulated script text. CollectSchema(Type[]) and CollectOrgSchema empty it, so it
		/// holds only what was appended since the last multi-type collect. Pieces are joined
		/// without separators.
		/// </summary>
		private StringBuilder	_sddl			= new StringBuilder();

		/// <summary>
		/// Catalog name for the main and organisation schema documents, and for the database that
		/// CreateDbInstance drops and recreates on MSDE.
		/// </summary>
		public const string			CATALOG_NAME	= "db_tplus";
		public const string			CATALOG_NAME_ORG= "db_tplus_org";
		/// <summary>
		/// Used for the User-only document in CollectSysGlobalSchema. CreateDropSysDb also uses it
		/// as the MSDE database name or as the Access file name.
		/// </summary>
		public const string			CATALOG_NAME_SYS= "db_tplus_sys";

		/// <summary>
		/// Maps a table name to its entity's Version as a string. CollectSchema(Type) fills it and
		/// BootstrapTblVersions reads it. StringDictionary lowercases its keys, so table names come
		/// back in lower case, and adding a table it already holds throws. ResetSchema swaps in an
		/// empty map.
		/// </summary>
		private StringDictionary	_entVers;
		/// <summary>
		/// Case-insensitive sorted list keyed "Schema.Table.Column", holding a DataColumn named
		/// after the column with the property's CLR type. It is recreated at the start of every
		/// multi-type collect, and the first property mapped to a given key keeps the entry.
		/// </summary>
		private SortedList			_cols;

		/// <summary>
		/// Setting the property, from inside or outside the class, stores the value first and then
		/// notifies observers. An observer that reads LastSQL in its callback therefore sees the
		/// new text.
		/// </summary>
		public		string			LastSQL
		{
			get {return _lastWrite;}
			set {_lastWrite = value; this.NotifyObservers();}
		}

		/// <summary>
		/// Logging step for generated SQL; it never executes anything. The text goes onto the end
		/// of _sddl unchanged, and LastSQL receives it with a leading newline, which fires the
		/// observer notification. Example: appending "--mydb" leaves _sddl ending in "--mydb" and
		/// sets LastSQL to NewLine + "--mydb". Callers invoke it before their pretend check, so dry
		/// runs and real runs log the same text.
		/// </summary>
		private		void			AppendToScriptSchema(string script)
		{
			script = script;
			_sddl.Append(script);
			LastSQL = Environment.NewLine + script;
		}

		/// <summary>
		/// Joins the connection-string parameters into name=value pairs separated by semicolons.
		/// Each pair is written with a leading ";" and the first character is dropped at the end.
		/// Example: Provider=X and Data Source=a.mdb give ";Provider=X;Data Source=a.mdb" and then
		/// "Provider=X;Data Source=a.mdb". No parameters give an empty string. Names and values are
		/// copied verbatim in index order, without quoting or escaping.
		/// </summary>
		public	static		string	BuildConnectionString(ConnectionStringData connData)
		{
			ParameterData pd;
			StringBuilder connstr = new StringBuilder();
			connstr.Remove(0, connstr.Length);

			// Walks Parameters by index, bounded by the key count, so the indexer and the key
			// collection must report the same number of entries.
			for(int i = 0; i < connData.Parameters.Keys.Count; i++)
			{
				pd = connData.Parameters[i];
				connstr.Append(";" + pd.Name + "=" + pd.Value);
			}
			
			// Strips only the leading separator. The length check keeps an empty result from being
			// trimmed.
			if(connstr.Length > 1)
				connstr.Remove(0, 1);

			return connstr.ToString();
		}

		/// <summary>
		/// Engine detection looks only at the configured instance name. A name ending in "MSDE"
		/// (case-sensitive, e.g. "localMSDE") selects the SQL Server path. Callers test the three
		/// suffixes in different orders, so a name should end in exactly one of them.
		/// </summary>
		private		bool	IsMsSql(InstanceData dbInst)
		{
			return dbInst.Name.EndsWith("MSDE");
		}
		/// <summary>
		/// Selects the Oracle path when the instance name ends with "ORACLE", matched
		/// case-sensitively.
		/// </summary>
		private		bool	IsOracle(InstanceData dbInst)
		{
			return dbInst.Name.EndsWith("ORACLE");
		}
		/// <summary>
		/// Selects the OLE DB/Access path when the instance name ends with "MSAccess". Names
		/// matching none of the three suffixes reach UnsupportedDBMS in the methods that throw it.
		/// </summary>
		private		bool	IsMsAccess(InstanceData dbInst)
		{
			return dbInst.Name.EndsWith("MSAccess");
		}

		/// <summary>
		/// Starts a document for the CATALOG_NAME_SYS catalog and collects only the User entity
		/// into it. CreateDropSysDb uses it.
		/// </summary>
		private		void	CollectSysGlobalSchema()
		{
			_xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME_SYS);
			
			CollectSchema(new Type[]{typeof(User)});
		}

		/// <summary>
		/// Starts a CATALOG_NAME document holding only SysTable, the table BootstrapTblVersions
		/// writes into. SysTable is also the one type whose Version property is not recorded in
		/// _entVers.
		/// </summary>
		private		void	CollectSysSchema()
		{
			_xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME);
			
			CollectSchema(new Type[]{typeof(SysTable)});
		}

		/// <summary>
		/// Collects the organisation type list from EntitiesUtil into a fresh CATALOG_NAME
		/// document. It repeats the clearing of the script buffer and column list that
		/// CollectSchema(Type[]) performs, then collects each type in array order.
		/// </summary>
		private		void	CollectOrgSchema()
		{
			_xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME);
			
			_sddl.Remove(0, _sddl.Length);
			_cols = CollectionsUtil.CreateCaseInsensitiveSortedList();

			Type[] entities = EntitiesUtil.OrgTypes;
			
			foreach(Type entity in entities)
				CollectSchema(entity);
		}

		/// <summary>
		/// Collects the full entity list from EntitiesUtil into a fresh CATALOG_NAME document.
		/// Called after the SysTable pass, it discards that pass's document and, through
		/// CollectSchema, its script buffer.
		/// </summary>
		private		void	CollectTplusSchema()
		{
			_xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME);
			CollectSchema(EntitiesUtil.TplusTypes);
		}

		/// <summary>
		/// Empties the table-to-version map. Public entry points call it before collecting because
		/// CollectSchema(Type) adds one entry per versioned entity, and the map rejects a table it
		/// already holds.
		/// </summary>
		public void ResetSchema()
		{
			_entVers = new StringDictionary();
		}

        /// <summary>
        /// Lets a caller collect any type list into a fresh CATALOG_NAME document without creating
        /// anything. The version map is not reset here, so collecting the same versioned types
        /// twice throws unless ResetSchema runs in between.
        /// </summary>
        public void CollectInTplusSchema(Type[] entities)
        {
            _xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME);
            CollectSchema(entities);
        }

		/// <summary>
		/// Shared multi-type collect step. It clears the script buffer and column list, then
		/// collects each type in array order into whatever document _xddl currently holds. Because
		/// it leaves _xddl alone, two calls in a row merge both type lists into one document;
		/// CreateUpgradeTplusDb relies on this.
		/// </summary>
		private void CollectSchema(Type[] entities)
		{
			_sddl.Remove(0, _sddl.Length);
			_cols = CollectionsUtil.CreateCaseInsensitiveSortedList();

			foreach(Type entity in entities)
				CollectSchema(entity);
		}

		/// <summary>
		/// Reflects one entity into _xddl. The class must carry exactly one DBMap, inherited ones
		/// included, or it is skipped without a table. It appends a table element described with
		/// the type's full name, then walks the public properties. Each DBMap on a property becomes
		/// a column, and a property named Version makes the code construct the entity and record
		/// its version for BootstrapTblVersions.
		/// </summary>
		private void CollectSchema(Type t)
		{
			// Creates the version map on first use, so a collect without an earlier ResetSchema
			// still works.
			if(_entVers == null)
				_entVers = new StringDictionary();

			// A type without DBMap yields an empty array, so the cast succeeds and the length
			// check skips the type. A type with two or more DBMap attributes is skipped as well.
			DBMap[] dbMaps	= t.GetCustomAttributes(typeof(DBMap), true) as DBMap[];
			if(dbMaps.Length != 1)
				return;

			XmlElement tableElement	= DDLMLDocumentBuilder.AppendTable(_xddl.DocumentElement, dbMaps[0]);
			// Descriptions read, for example, "Represents the entity: My.Namespace.Driver", which
			// links the table back to its CLR type.
			DDLMLDocumentBuilder.AppendDescription(tableElement, string.Format("Represents the entity: {0}", t.FullName));

			XmlElement columnElement;

			string	entClassName = "";

			foreach(PropertyInfo pi in t.GetProperties())
			{
				// Only a property named exactly Version triggers this, and SysTable is excluded
				// because it stores versions rather than carrying one. The entity is built through
				// its public parameterless constructor and cast to IEntity. Without such a
				// constructor GetConstructor returns null and the call throws; a type that does
				// not implement IEntity fails the cast.
				if(pi.Name.Equals("Version") && t != (typeof(SysTable)))
				{
					string ver	=  ((IEntity)t.GetConstructor(new Type[]{}).Invoke(null)).Version.ToString();
					// The key is the class-level table, not the property's table. Two entities
					// mapped to the same table would collide in _entVers.Add, which throws on a
					// duplicate key.
					string tab	= dbMaps[0].Table;
					_entVers.Add(tab, ver);
				}

				object[] dbMaps2 = pi.GetCustomAttributes(typeof(DBMap), true);
				if(dbMaps2.Length>0)
				{
					foreach(DBMap dbMap in dbMaps2)
					{
						// The key combines schema, table and column. For example, schema "dbo",
						// table "t_x" and column "colA" give "dbo.t_x.colA". The sorted list
						// ignores case, so keys that differ only in case count as one.
						entClassName = String.Format("{0}.{1}.{2}", dbMap.Schema, dbMap.Table, dbMap.Column);
						if(!_cols.ContainsKey(entClassName))
							_cols.Add(entClassName, new DataColumn(dbMap.Column, pi.PropertyType));
						// A property may map to a table other than its class's. In that case a
						// table element is appended for the attribute's table on every such
						// property and the column is placed there; otherwise the column joins the
						// class table.
						if(dbMap.Table != dbMaps[0].Table)
						{
							XmlElement rootNode = _xddl.DocumentElement;
							XmlElement newTable = DDLMLDocumentBuilder.AppendTable(rootNode, dbMap);
							columnElement = DDLMLDocumentBuilder.AppendColumn(newTable, dbMap, pi.PropertyType);
						}
						else
							columnElement = DDLMLDocumentBuilder.AppendColumn(tableElement, dbMap, pi.PropertyType);
    

							// Each column gets a description of the form "TypeName#PropertyName",
							// e.g. "Driver#Name", linking it to the property it came from.
							DDLMLDocumentBuilder.AppendDescription(columnElement, string.Format("{0}#{1}", t.Name, pi.Name));
					}
				}
			}
		}

		/// <summary>
		/// Prepares the physical database before tables are created. Access returns at once,
		/// because its file is addressed through the connection string. For MSDE it picks a folder
		/// for the data and log files, then drops and recreates CATALOG_NAME through the
		/// "masterMSDE" configuration entry. Any other engine, Oracle included, throws
		/// UnsupportedDBMS. There is no pretend mode: the script is logged and then run.
		/// </summary>
		private void CreateDbInstance(InstanceData dbInst, ConnectionStringData connData)
		{
			if(IsMsAccess(dbInst))
				return;

			if(IsMsSql(dbInst))
			{
				string path;
				
				// The default folder is built from the directory separator alone. On Windows,
				// Path.GetPathRoot("\") and Path.Combine with "\" both yield "\", the root of the
				// current drive.
				char   c	= Path.DirectorySeparatorChar;
				string root	= Path.GetPathRoot(c.ToString());
				c			= Path.DirectorySeparatorChar;
				path		= Path.Combine(root, c.ToString());
				// Applies only when a server parameter exists. Its first and last characters are
				// stripped and the rest is compared case-insensitively with "local", so "(local)"
				// matches. The value must be at least two characters long, or Substring throws.
				if(connData.Parameters["server"] != null)
				{
					string value = connData.Parameters["server"].Value;
					if(value.Substring(1, value.Length-2).ToLower().Equals("local"))
					{
						// For a local server the files go to DBs/MSDE three levels above the base
						// directory. For example, C:\app\bin\Debug\ becomes C:\DBs\MSDE\. The path
						// is normalised, given exactly one trailing separator (the script joins
						// the file name straight onto it) and created if missing.
						path = Path.Combine(_cwd, @"../../../DBs/MSDE");
						path = Path.GetFullPath(path);
						path = Path.GetFullPath(path.TrimEnd(Path.DirectorySeparatorChar));
						path += Path.DirectorySeparatorChar;
						if(!Directory.Exists(path))
							Directory.CreateDirectory(path);
					}
				}
				// The batch drops CATALOG_NAME if master lists it, then creates it. The data file
				// is {path}{name}.mdf with size 10, maximum 50 and growth 5, in megabytes as SQL
				// Server's default unit. The log file is {path}{name}.ldf with 5 MB, maximum 25 MB
				// and growth 5 MB. Argument {1} must end in a separator.
				string createDbScript = 
					String.Format(
						@"
IF (EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE name = '{0}'))
 DROP DATABASE {0};
CREATE DATABASE {0}
  ON (
    NAME = '{0}_data',
    FILENAME = '{1}{0}.mdf',
    SIZE = 10,
    MAXSIZE = 50,
    FILEGROWTH = 5
  )
  LOG ON(
    NAME = '{0}_log',
    FILENAME = '{1}{0}.ldf',
    SIZE = 5MB,
    MAXSIZE = 25MB,
    FILEGROWTH = 5MB
  )
", CATALOG_NAME, path);		

				// Runs against the "masterMSDE" entry rather than the target catalog, because the
				// target itself is being dropped. The text is logged before execution, so
				// observers see it even if the server rejects it.
				Database	db	=  _dbFactory.CreateDatabase("masterMSDE");
				DBCommandWrapper	dbCmd =  db.GetSqlStringCommandWrapper(createDbScript);
				AppendToScriptSchema(dbCmd.Command.CommandText);
				db.ExecuteNonQuery(dbCmd);
				return;
			}
			throw new UnsupportedDBMS(dbInst.DatabaseTypeName);
		}

		/// <summary>
		/// Creates tables only for the given types. It resets the version map, starts a fresh
		/// CATALOG_NAME document, collects the types and runs a real CreateDb. If DriverSupplTypes
		/// is among the types, the supplement seed rows and the collected versions are inserted
		/// afterwards, and the break keeps that from happening more than once.
		/// </summary>
		public void CreateTablesFor(Type[] entities, InstanceData dbInst, ConnectionStringData connData)
		{
			ResetSchema();
			_xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME);
			CollectSchema(entities);
			CreateDb(dbInst, connData);
			foreach(Type entity in entities)
			{
				if(entity == typeof(DradeVik.Tplus.Entities.Org.Extensions.DriverSupplTypes))
				{
					// Seeding comes after table creation because it inserts into tables just
					// created. The version rows come from the _entVers entries filled by the
					// CollectSchema call above, so they cover exactly the passed types.
					BootstrapTblSupplTypes(dbInst, connData, false);
					BootstrapTblVersions(dbInst, connData, false);
					break;
				}
			}
		}

		/// <summary>
		/// Upgrade counterpart of CreateTablesFor. It performs the same fresh collect of the given
		/// types, then runs UpgradeDb for real, with no seeding.
		/// </summary>
		public void UpgradeTablesFor(Type[] entities, InstanceData dbInst, ConnectionStringData connData)
		{
			ResetSchema();
			_xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME);
			CollectSchema(entities);
			UpgradeDb(dbInst, connData);
		}

		/// <summary>
		/// Shortcut for a real, non-pretend CreateDb.
		/// </summary>
		private void CreateDb(InstanceData dbInst, ConnectionStringData connData)
		{
			CreateDb(dbInst, connData, false);
		}

		/// <summary>
		/// Ausf?hren ins Skript ver?ffentlichen
		/// </summary>
		private void CreateDb(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			// Turns the current _xddl into a create script with the engine's XSL stylesheet. It
			// logs a "--" line naming the database and then the script, and, unless pretend is
			// set, executes it. Access runs the script statement by statement over OLE DB in one
			// transaction. MSDE and Oracle send it as one batch through the configured database.
			// Engines matching no suffix throw UnsupportedDBMS before anything is logged.
			string createDbScript	= null;
			string dbName			= null;
			XmlReader		xr;
			XslTransform	xt = new XslTransform();
			// The stylesheet reads an XPathDocument parsed from the serialised document, so
			// changes to _xddl after this point do not reach the script.
			XPathDocument	xd = new XPathDocument(new StringReader(_xddl.OuterXml));
			StringWriter	sw = new StringWriter(new StringBuilder());

			////////////////////////////////////////////////////////////////////////
			#region MsAccess
			if(IsMsAccess(dbInst))
			{
				xr = new XmlTextReader(new StringReader(ConstXsl.CREATE_MSACCESS));

				xt.Load(xr);
				// The transform writes into the StringWriter's builder. The text is read out
				// before the writer is closed.
				xt.Transform(xd, null, sw, null);

				/// createDbScript beinhaltet ein SQL-Skript
				createDbScript	= sw.GetStringBuilder().ToString();
				sw.Close();

				// The comment line names the database from Initial Catalog, falling back to Data
				// Source (the file path). For Access, one of the two must be present, or the
				// indexer's null result makes .Value throw.
				dbName			= connData.Parameters["Initial Catalog"] != null ? connData.Parameters["Initial Catalog"].Value : null;
				if(dbName == null)
					dbName = connData.Parameters["Data Source"].Value;
			}
			#endregion
			////////////////////////////////////////////////////////////////////////
			#region MsSql
			else if(IsMsSql(dbInst))
			{
				xr = new XmlTextReader(new StringReader(ConstXsl.CREATE_MSSQL));

				xt.Load(xr);
				xt.Transform(xd, null, sw, null);

				/// createDbScript beinhaltet ein SQL-Skript
				createDbScript	= sw.GetStringBuilder().ToString();
				sw.Close();

				// For MSDE the database parameter must be set, or .Value throws on null. Its value
				// only feeds the logged comment line, because execution uses the configured
				// database.
				dbName			= connData.Parameters["database"].Value;
			}
			#endregion
			////////////////////////////////////////////////////////////////////////
			#region Oracle
			else if(IsOracle(dbInst))
			{
				// Oracle leaves dbName null, so the logged comment line is a bare "--".
				xr = new XmlTextReader(new StringReader(ConstXsl.CREATE_ORACLE));

				xt.Load(xr);
				xt.Transform(xd, null, sw, null);

				/// createDbScript beinhaltet ein SQL-Skript
				createDbScript	= sw.GetStringBuilder().ToString();
				sw.Close();
			}
			#endregion
			////////////////////////////////////////////////////////////////////////
			else
				throw new UnsupportedDBMS(dbInst.DatabaseTypeName);

			// Prefixing "--" makes the first logged piece a SQL comment, e.g. "--db_tplus", so the
			// buffer can still be read as a script.
			AppendToScriptSchema("--" + dbName);
			AppendToScriptSchema(createDbScript);

			// In pretend mode the script has been logged and nothing connects to a database.
			if(pretend)
				return;

			// Only the Access branch uses this string. The other engines connect through the
			// configuration entry named dbInst.Name.
			string	connstr = BuildConnectionString(connData);

			if(IsMsAccess(dbInst))
			{
				OleDbConnection	oleDBConn = new OleDbConnection(connstr);

				oleDBConn.Open();
				OleDbCommand	dbCmd = oleDBConn.CreateCommand();
				// Access runs one statement per command, so CRLFs are removed and the text is
				// split at every semicolon. Line breaks vanish without a space, so the stylesheet
				// output must not rely on them to separate tokens. A semicolon inside a string
				// literal would also split that statement. The empty piece after a trailing
				// semicolon is skipped by the length check.
				string[]		cmds  = createDbScript.Trim().Replace("\r\n", "").Split(";".ToCharArray());

				OleDbTransaction	tran = null;
				try
				{
					// All statements share one ReadCommitted transaction. Any failure rolls back
					// everything run so far and is rethrown as DBCreateException carrying the
					// original message and exception. The connection is closed in every case.
					tran = oleDBConn.BeginTransaction (IsolationLevel.ReadCommitted);
					dbCmd.Transaction = tran;

					foreach (string cmd in cmds)
					{
						if(cmd.Length>0)
						{
							dbCmd.CommandText = cmd;
							dbCmd.ExecuteNonQuery();
						}
					}

					tran.Commit();
				}
				catch (Exception e)
				{
					if(tran != null)
						tran.Rollback();

					throw new DBCreateException(e.Message, e);
				}
				finally
				{
					oleDBConn.Close();
				}
			}
			else if(IsMsSql(dbInst) || IsOracle(dbInst))
			{
				Database			db;
				// The whole script goes to the server as a single batch inside one transaction. It
				// is logged once more as the command text before running.
				db =  _dbFactory.CreateDatabase(dbInst.Name);

				IDbTransaction		transact	= null;
				IDbConnection		conn		= null;
				
				try
				{
					conn = db.GetConnection();
					conn.Open();
					transact = conn.BeginTransaction();

					DBCommandWrapper	dbCmd		=  db.GetSqlStringCommandWrapper(createDbScript);
					AppendToScriptSchema(dbCmd.Command.CommandText);
					db.ExecuteNonQuery(dbCmd, transact);
					transact.Commit();
				}
				catch (Exception e)
				{
					// Rollback is tried only while the transaction still has a connection. The
					// error is then passed on, and the finally block closes the connection if it
					// is not already closed.
					if(transact != null && transact.Connection != null)
						transact.Rollback();
					throw e;
				}
				finally
				{
					if(conn != null && conn.State != ConnectionState.Closed)
						conn.Close();
				}
			}
		}

		/// <summary>
		/// Shortcut for a real run of the overload below.
		/// </summary>
		public void BootstrapTblVersions(InstanceData dbInst, ConnectionStringData connData)
		{
			BootstrapTblVersions(dbInst, connData, false);
		}
		/// <summary>
		/// Ausf?hren ins Skript ver?ffentlichen
		/// </summary>
		public void BootstrapTblVersions(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			// Writes one row per _entVers entry into the table that SysTable maps to. It tries an
			// insert first and, if that throws for any reason, updates the version instead. Table
			// and column names come from the DBMap attributes on SysTable's Table and Version
			// properties, through Util. A collect step or ResetSchema must have run first, or
			// _entVers is null here.
			SysTable	s = new SysTable();
			string		tableName = Util.GetTableName(s.GetType().GetProperty("Table"));
			string		colTableName = Util.GetColumnName(s.GetType().GetProperty("Table"));
			string		colVersion   = Util.GetColumnName(s.GetType().GetProperty("Version"));

			// Example: with table T, table column A and version column B, cmd is "INSERT INTO T
			// (A, B) VALUES (@A, @B);" and altCmd is "UPDATE T SET B=@B WHERE A = @A;".
			string		cmd = String.Format("INSERT INTO {0} ({1}, {2}) VALUES (@{1}, @{2});", tableName, colTableName, colVersion);
			string		altCmd = String.Format("UPDATE {0} SET {1}=@{1} WHERE {2} = @{2};", tableName, colVersion, colTableName);
			// Only the INSERT template, with its placeholders, is logged. The per-row values and
			// any fallback updates never reach the script buffer.
			AppendToScriptSchema(cmd);

			if(pretend)
				return;

			string	connstr = BuildConnectionString(connData);

			// One OleDbCommand is reused for every entry. Both parameters are declared once as
			// VarWChar, and only their values change per row. The connection is closed in the
			// finally block even when an update fails.
			if(IsMsAccess(dbInst))
			{
				OleDbConnection	oleDBConn = null;
				OleDbCommand			dbCmd;

				try
				{
					oleDBConn = new OleDbConnection(connstr);
					oleDBConn.Open();
					dbCmd = oleDBConn.CreateCommand();

					dbCmd.CommandText = cmd;

					dbCmd.Parameters.Add("@" + colTableName, OleDbType.VarWChar);
					dbCmd.Parameters.Add("@" + colVersion,   OleDbType.VarWChar);
	
					// Entries come back with lowercase keys because StringDictionary stores them
					// that way, so the table names written are lowercase.
					IDictionaryEnumerator	en = (IDictionaryEnumerator)_entVers.GetEnumerator();
	
					while(en.MoveNext())
					{
						dbCmd.Parameters["@" + colTableName].Value = en.Key;
						dbCmd.Parameters["@" + colVersion].Value = en.Value;

						try
						{
							if(!pretend)
								dbCmd.ExecuteNonQuery();
						}
						catch
						{
							// On a failed insert the command text switches to the update, runs,
							// and switches back so the next entry starts with an insert again. An
							// exception from the update ends the loop and propagates.
							dbCmd.CommandText = altCmd;
							dbCmd.ExecuteNonQuery();
							dbCmd.CommandText = cmd;
						}
					}
				}
				finally
				{
					if(oleDBConn != null && oleDBConn.State != ConnectionState.Closed)
						oleDBConn.Close();
				}
			}
			else if(IsMsSql(dbInst) || IsOracle(dbInst))
			{
				// MSDE and Oracle use two command wrappers, insert and update, with the same two
				// string parameters. Each entry sets the values on both, so whichever runs has
				// current values. Rows are written one at a time without a transaction, so entries
				// processed before a failure stay written.
				Database		db;
				DBCommandWrapper		dbCmd;
				DBCommandWrapper		altDbCmd;

				// The database comes from configuration under dbInst.Name. connData only built the
				// unused-here connection string.
				db		=  _dbFactory.CreateDatabase(dbInst.Name);
				dbCmd	=  db.GetSqlStringCommandWrapper(cmd);
	
				dbCmd.AddInParameter("@" + colVersion, System.Data.DbType.String);
				dbCmd.AddInParameter("@" + colTableName,   System.Data.DbType.String);

				altDbCmd	=  db.GetSqlStringCommandWrapper(altCmd);
	
				altDbCmd.AddInParameter("@" + colVersion, System.Data.DbType.String);
				altDbCmd.AddInParameter("@" + colTableName,   System.Data.DbType.String);
	
				IDictionaryEnumerator	en = (IDictionaryEnumerator)_entVers.GetEnumerator();
	
				while(en.MoveNext())
				{
					dbCmd.SetParameterValue("@" + colTableName, en.Key);
					dbCmd.SetParameterValue("@" + colVersion, en.Value);

					altDbCmd.SetParameterValue("@" + colTableName,   en.Key);
					altDbCmd.SetParameterValue("@" + colVersion,     en.Value);

					try
					{
						if(!pretend)//ausfuehren
							db.ExecuteNonQuery(dbCmd);
						else
						{
							string pretendCmd = dbCmd.Command.CommandText;
							pretendCmd = pretendCmd.Replace("@" + colTableName, String.Format("'{0}'", en.Key));
							pretendCmd = pretendCmd.Replace("@" + colVersion,   String.Format("'{0}'", en.Value));

							AppendToScriptSchema(pretendCmd);
						}
					}
					catch
					{
						// Any insert failure falls back to the update. If the update also fails,
						// the exception propagates and the remaining entries are not written.
						try
						{
							if(!pretend)
								db.ExecuteNonQuery(altDbCmd);
						}
						catch (Exception e)
						{
							throw e;
						}
					}
				}
			}
			else
				throw new UnsupportedDBMS(dbInst.DatabaseTypeName);
		}

		/// <summary>
		/// Seeds t_supplement_types with fixed rows, then swaps stored types 1 and 2 in
		/// t_driver_supplement. For each language code (deu, fra, eng, ita, nld, vls, spa, dan)
		/// there are three groups by stpTyp, with 6, 14 and 5 positions. Only MSDE and Oracle
		/// instances execute anything. Other engines return without effect, and pretend returns
		/// before anything is logged or run.
		/// </summary>
		public void BootstrapTblSupplTypes(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			// The seed is one string of INSERT statements sent as a single command, so the target
			// must accept several statements in one command. The Spanish block quotes column names
			// with square brackets, which is SQL Server syntax. The rows carry fixed values, so
			// running the seed again inserts them again unless the table itself refuses
			// duplicates.
			string	cmd = 
@"
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 1,'deu',1,'Ws','garage','other works:garage'        ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 2,'deu',2,'Fp','vehicle service','other works:vehicle service',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 3,'deu',3,'Ld','Load/unload truck','other works:Load/unload truck'      ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 4,'deu',4,'Lg','Stock','other works:stock'               ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 5,'deu',5,'Bü','Büro','Andere Arbeiten:Büro'					,17,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 6,'deu',6,'Kd','Kundendienst','Andere Arbeiten:Kundendienst' ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 1,'deu', 1,'Ur','Urlaub','Abwesenheit:Urlaub'            ,19,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 2,'deu', 2,'Ft','Feiertag','Abwesenheit:Feiertag'        ,3,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 3,'deu', 3,'Az','Arztbesuch','Abwesenheit:Arztbesuch'    ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 4,'deu', 4,'Kr','Krankheit','Abwesenheit:Krankheit'      ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 5,'deu', 5,'Un','Unfall','Abwesenheit:Unfall'            ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 6,'deu', 6,'Mil','Militär','Abwesenheit Militär'         ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 7,'deu', 7,'Be','Behörde','Abwesenheit:Behörde'          ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 8,'deu', 8,'KU','Kompens. unbez.','Kompensation von Überstunden',18,0,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 9,'deu', 9,'Ga','Garage','Andere Arbeiten:Garage'         ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,10,'deu',10,'Sch','Schule','Abwesenheit:Schule'            ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,11,'deu',11,'Lg','Lager','Andere Arbeiten:Lager'           ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,12,'deu',12,'Lw','Lieferwagen','Andere Fahrten:Lieferwagen',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,13,'deu',13,'Mf','Mitfahren','Andere Fahrten:Mitfahren'     ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,14,'deu',14,'Ko','Kontrolle','Andere Arbeiten:Kontrolle'    ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 1,'deu', 1,'Bar','Bar-Spesen','Andere Arbeiten:Werkstatt'    ,0,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 2,'deu', 2,'SF','Frühstück','Andere Arbeiten:Werkstatt'      ,0,1,0,10);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 3,'deu', 3,'SM','Mittagessen','Andere Arbeiten:Werkstatt'    ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 4,'deu', 4,'NS','Nachtessen','Andere Arbeiten:Werkstatt'     ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 5,'deu', 5,'UN','Übernachtung','Andere Arbeiten:Werkstatt'   ,0,1,0,72);

--Französisch
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (1,1,'fra',1,'At','Atelier','Andere Arbeiten:Werkstatt',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (1,2,'fra',2,'Ev','Entretien véhicu','Andere Arbeiten:Fahrzeugpflege',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (1,3,'fra',3,'Cd','(Dé)charger','Andere Arbeiten:Auf-/Ablad',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (1,4,'fra',4,'St','Stock','Andere Arbeiten:Lager',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (1,5,'fra',5,'Bu','Bureau','Andere Arbeiten:Büro',17,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (1,6,'fra',6,'Ab','Absence prof.','Andere Arbeiten:Kundendienst',17,1,1,0.0);
-- type 2
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,1,'fra',1,'Va','Vacances','Abwesenheit:Ferien',19,1,0,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,2,'fra',2,'Fe','Férié','Abwesenheit:Feiertag',3,1,0,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,3,'fra',3,'Mv','Visite médicale','Abwesenheit:Arztbesuch',4,1,0,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,4,'fra',4,'Ma','Maladie','Abwesenheit:Krankheit',4,1,0,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,5,'fra',5,'Ac','Accident','Abwesenheit:Unfall',4,1,0,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,6,'fra',6,'Mil','Militaires','Abwesenheit Militär',12,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,7,'fra',7,'Co','Convoc. off.','Abwesenheit:Behörde',12,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,8,'fra',8,'Cnp','Congé non payé','Kompensation von Überstunden',18,0,0,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,9,'fra',9,'Ga','Garage','Andere Arbeiten:Garage',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,10,'fra',10,'Fo','Formation','Abwesenheit:Schule',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,11,'fra',11,'St','Stock','Andere Arbeiten:Lager',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,12,'fra',12,'Ca','Camionette','Andere Fahrten:Lieferwagen',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,13,'fra',13,'Aid','Aide chauffeur','Andere Fahrten:Mitfahren',2,1,1,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (2,14,'fra',14,'Ctr','Contrôle','Andere Arbeiten:Kontrolle',17,1,1,0.0);
--typ 3
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (3,1,'fra',1,'Bar','Frais de bar','Andere Arbeiten:Werkstatt',0,1,0,0.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (3,2,'fra',2,'Dj','Déjeuner','Andere Arbeiten:Werkstatt',0,1,0,10.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (3,3,'fra',3,'Dî','Dîner','Andere Arbeiten:Werkstatt',0,1,0,16.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (3,4,'fra',4,'Sou','Souper','Andere Arbeiten:Werkstatt',0,1,0,16.0);
INSERT INTO t_supplement_types (stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue) 
	VALUES (3,5,'fra',5,'Nui','Nuitée','Andere Arbeiten:Werkstatt',0,1,0,72.0);

--Englisch
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 1,'eng',1,'Ga','Garage','Andere Arbeiten:Werkstatt'        ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 2,'eng',2,'Mc','Machine care','Andere Arbeiten:Fahrzeugpflege',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 3,'eng',3,'Lt','Load/unload truck','Andere Arbeiten:Auf-/Ablad'      ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 4,'eng',4,'St','Stock','Andere Arbeiten:Lager'               ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 5,'eng',5,'Of','Office','Andere Arbeiten:Büro'					,17,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 6,'eng',6,'Cs','Client service','Andere Arbeiten:Kundendienst' ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 1,'eng', 1,'Ho','Holidays','Abwesenheit:Ferien'            ,19,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 2,'eng', 2,'Gh','general holiday','Abwesenheit:Feiertag'        ,3,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 3,'eng', 3,'Co','Consultation','Abwesenheit:Arztbesuch'    ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 4,'eng', 4,'Il','Illness','Abwesenheit:Krankheit'      ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 5,'eng', 5,'Ac','Accident','Abwesenheit:Unfall'            ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 6,'eng', 6,'Mi','Millitary','Abwesenheit Militär'         ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 7,'eng', 7,'Po','Public office','Abwesenheit:Behörde'          ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 8,'eng', 8,'Co','Compens. unpaid.','Kompensation von Überstunden',18,0,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 9,'eng', 9,'Ga','Garage','Andere Arbeiten:Garage'         ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,10,'eng',10,'Sc','Scool','Abwesenheit:Schule'            ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,11,'eng',11,'St','Stock','Andere Arbeiten:Lager'           ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,12,'eng',12,'Vn','Van','Andere Fahrten:Lieferwagen',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,13,'eng',13,'Ri','Riding','Andere Fahrten:Mitfahren'     ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,14,'eng',14,'Co','Control','Andere Arbeiten:Kontrolle'    ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 1,'eng', 1,'Cs','Cash expenses','Andere Arbeiten:Werkstatt'    ,0,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 2,'eng', 2,'Bf','Breakfast','Andere Arbeiten:Werkstatt'      ,0,1,0,10);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 3,'eng', 3,'Ln','Lunch','Andere Arbeiten:Werkstatt'    ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 4,'eng', 4,'Su','Supper','Andere Arbeiten:Werkstatt'     ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 5,'eng', 5,'Ac','Accommodation','Andere Arbeiten:Werkstatt'   ,0,1,0,72);

--Italienisch
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 1,'ita',1,'Ws','Werkstatt','Andere Arbeiten:Werkstatt'        ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 2,'ita',2,'Ws','Fahrzeugpflege','Andere Arbeiten:Fahrzeugpflege',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 3,'ita',3,'Fp','Auf/Ablad','Andere Arbeiten:Auf-/Ablad'      ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 4,'ita',4,'Ld','Lager','Andere Arbeiten:Lager'               ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 5,'ita',5,'Bü','Büro','Andere Arbeiten:Büro'					,17,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 6,'ita',6,'Kd','Kundendienst','Andere Arbeiten:Kundendienst' ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 1,'ita', 1,'Fe','Ferien','Abwesenheit:Ferien'            ,19,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 2,'ita', 2,'Ft','Feiertag','Abwesenheit:Feiertag'        ,3,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 3,'ita', 3,'Az','Arztbesuch','Abwesenheit:Arztbesuch'    ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 4,'ita', 4,'Kr','Krankheit','Abwesenheit:Krankheit'      ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 5,'ita', 5,'Un','Unfall','Abwesenheit:Unfall'            ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 6,'ita', 6,'Mil','Militär','Abwesenheit Militär'         ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 7,'ita', 7,'Be','Behörde','Abwesenheit:Behörde'          ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 8,'ita', 8,'Kp','Kompens. unbez.','Kompensation von Überstunden',18,0,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 9,'ita', 9,'Ga','Garage','Andere Arbeiten:Garage'         ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,10,'ita',10,'Sch','Schule','Abwesenheit:Schule'            ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,11,'ita',11,'Lg','Lager','Andere Arbeiten:Lager'           ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,12,'ita',12,'Lw','Lieferwagen','Andere Fahrten:Lieferwagen',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,13,'ita',13,'Mf','Mitfahren','Andere Fahrten:Mitfahren'     ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,14,'ita',14,'Ko','Kontrolle','Andere Arbeiten:Kontrolle'    ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 1,'ita', 1,'Bar','Bar-Spesen','Andere Arbeiten:Werkstatt'    ,0,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 2,'ita', 2,'SF','Frühstück','Andere Arbeiten:Werkstatt'      ,0,1,0,10);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 3,'ita', 3,'SM','Mittagessen','Andere Arbeiten:Werkstatt'    ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 4,'ita', 4,'SN','Nachtessen','Andere Arbeiten:Werkstatt'     ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 5,'ita', 5,'UN','Übernachtung','Andere Arbeiten:Werkstatt'   ,0,1,0,72);

--Niederländisch
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 1,'nld',1,'Ws','Werkstatt','Andere Arbeiten:Werkstatt'        ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 2,'nld',2,'Ws','Fahrzeugpflege','Andere Arbeiten:Fahrzeugpflege',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 3,'nld',3,'Fp','Auf/Ablad','Andere Arbeiten:Auf-/Ablad'      ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 4,'nld',4,'Ld','Lager','Andere Arbeiten:Lager'               ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 5,'nld',5,'Bü','Büro','Andere Arbeiten:Büro'					,17,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 6,'nld',6,'Kd','Kundendienst','Andere Arbeiten:Kundendienst' ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 1,'nld', 1,'Fe','Ferien','Abwesenheit:Ferien'            ,19,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 2,'nld', 2,'Ft','Feiertag','Abwesenheit:Feiertag'        ,3,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 3,'nld', 3,'Az','Arztbesuch','Abwesenheit:Arztbesuch'    ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 4,'nld', 4,'Kr','Krankheit','Abwesenheit:Krankheit'      ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 5,'nld', 5,'Un','Unfall','Abwesenheit:Unfall'            ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 6,'nld', 6,'Mil','Militär','Abwesenheit Militär'         ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 7,'nld', 7,'Be','Behörde','Abwesenheit:Behörde'          ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 8,'nld', 8,'Kp','Kompens. unbez.','Kompensation von Überstunden',18,0,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 9,'nld', 9,'Ga','Garage','Andere Arbeiten:Garage'         ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,10,'nld',10,'Sch','Schule','Abwesenheit:Schule'            ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,11,'nld',11,'Lg','Lager','Andere Arbeiten:Lager'           ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,12,'nld',12,'Lw','Lieferwagen','Andere Fahrten:Lieferwagen',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,13,'nld',13,'Mf','Mitfahren','Andere Fahrten:Mitfahren'     ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,14,'nld',14,'Ko','Kontrolle','Andere Arbeiten:Kontrolle'    ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 1,'nld', 1,'Bar','Bar-Spesen','Andere Arbeiten:Werkstatt'    ,0,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 2,'nld', 2,'SF','Frühstück','Andere Arbeiten:Werkstatt'      ,0,1,0,10);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 3,'nld', 3,'SM','Mittagessen','Andere Arbeiten:Werkstatt'    ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 4,'nld', 4,'SN','Nachtessen','Andere Arbeiten:Werkstatt'     ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 5,'nld', 5,'UN','Übernachtung','Andere Arbeiten:Werkstatt'   ,0,1,0,72);

--Flämisch
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 1,'vls',1,'Ws','Werkstatt','Andere Arbeiten:Werkstatt'        ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 2,'vls',2,'Ws','Fahrzeugpflege','Andere Arbeiten:Fahrzeugpflege',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 3,'vls',3,'Fp','Auf/Ablad','Andere Arbeiten:Auf-/Ablad'      ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 4,'vls',4,'Ld','Lager','Andere Arbeiten:Lager'               ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 5,'vls',5,'Bü','Büro','Andere Arbeiten:Büro'					,17,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 6,'vls',6,'Kd','Kundendienst','Andere Arbeiten:Kundendienst' ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 1,'vls', 1,'Fe','Ferien','Abwesenheit:Ferien'            ,19,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 2,'vls', 2,'Ft','Feiertag','Abwesenheit:Feiertag'        ,3,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 3,'vls', 3,'Az','Arztbesuch','Abwesenheit:Arztbesuch'    ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 4,'vls', 4,'Kr','Krankheit','Abwesenheit:Krankheit'      ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 5,'vls', 5,'Un','Unfall','Abwesenheit:Unfall'            ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 6,'vls', 6,'Mil','Militär','Abwesenheit Militär'         ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 7,'vls', 7,'Be','Behörde','Abwesenheit:Behörde'          ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 8,'vls', 8,'Kp','Kompens. unbez.','Kompensation von Überstunden',18,0,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 9,'vls', 9,'Ga','Garage','Andere Arbeiten:Garage'         ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,10,'vls',10,'Sch','Schule','Abwesenheit:Schule'            ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,11,'vls',11,'Lg','Lager','Andere Arbeiten:Lager'           ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,12,'vls',12,'Lw','Lieferwagen','Andere Fahrten:Lieferwagen',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,13,'vls',13,'Mf','Mitfahren','Andere Fahrten:Mitfahren'     ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,14,'vls',14,'Ko','Kontrolle','Andere Arbeiten:Kontrolle'    ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 1,'vls', 1,'Bar','Bar-Spesen','Andere Arbeiten:Werkstatt'    ,0,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 2,'vls', 2,'SF','Frühstück','Andere Arbeiten:Werkstatt'      ,0,1,0,10);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 3,'vls', 3,'SM','Mittagessen','Andere Arbeiten:Werkstatt'    ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 4,'vls', 4,'SN','Nachtessen','Andere Arbeiten:Werkstatt'     ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 5,'vls', 5,'UN','Übernachtung','Andere Arbeiten:Werkstatt'   ,0,1,0,72);

--Spanisch
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (1, 1,'spa',1,'Ta','Taller','Otros Trabajos: Taller'        ,2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (1, 2,'spa',2,'Ta','Cuidado de vehículos','Otros Trabajos: Cuidado de vehículos',2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (1, 3,'spa',3,'Ca','Des-/Carga','Otros Trabajos: Des-/Carga'      ,2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (1, 4,'spa',4,'Al','Almacén','Otros Trabajos: Almacén'               ,2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (1, 5,'spa',5,'Of','Oficina','Otros Trabajos: Oficina'					,17,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (1, 6,'spa',6,'SC','Servicio al cliente','Otros Trabajos: Servicio al cliente' ,17,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 1,'spa', 1,'Va','Vacaciones','Ausencia: Vacaciones'            ,19,1,0,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 2,'spa', 2,'Fes','Festivo','Ausencia: Festivo'        ,3,1,0,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 3,'spa', 3,'Méd','Médico','Ausencia: Médico'    ,4,1,0,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 4,'spa', 4,'Enf','Enfermo','Ausencia: Enfermedad'      ,4,1,0,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 5,'spa', 5,'Acc','Accidente','Ausencia: Accidente'            ,4,1,0,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 6,'spa', 6,'Mil','Militar','Abwesenheit Militar'         ,12,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 7,'spa', 7,'Ad','Administración','Ausencia: Administración'          ,12,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 8,'spa', 8,'Com','Compens. H. Ex.','Compensación Horas Extras',18,0,0,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2, 9,'spa', 9,'Ga','Garage','Otros Trabajos:Garage'         ,2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2,10,'spa',10,'For','Formación','Ausencia:Formación'            ,2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2,11,'spa',11,'Al','Almacén','Otros Trabajos:Garage'           ,2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2,12,'spa',12,'Fur','Furgoneta','Otros Trabajos:Furgoneta',2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2,13,'spa',13,'Co','Copiloto','Otro viaje:Copiloto'     ,2,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (2,14,'spa',14,'Co','Control','Otros Trabajos:Control'    ,17,1,1,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (3, 1,'spa', 1,'Bar','Dietas-Comidas','Otros Trabajos: Taller'    ,0,1,0,0);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (3, 2,'spa', 2,'DDe','Desayuno','Otros Trabajos: Taller'      ,0,1,0,10);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (3, 3,'spa', 3,'DCo','Comida','Otros Trabajos: Taller'    ,0,1,0,16);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (3, 4,'spa', 4,'DCe','Cena','Otros Trabajos: Taller'     ,0,1,0,16);
INSERT INTO t_supplement_types([stpTyp],[stpPosition],[stpLangCode],[stpCode],[stpShort],[stpLText],[stpExplanation],[stpColor],[stpAcountFlag],[stpLawFlag],[stpValue])
VALUES (3, 5,'spa', 5,'No','Pernoctar','Otros Trabajos: Taller'   ,0,1,0,72);

--Dänisch
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 1,'dan',1,'Ws','Werkstatt','Andere Arbeiten:Werkstatt'        ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 2,'dan',2,'Ws','Fahrzeugpflege','Andere Arbeiten:Fahrzeugpflege',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 3,'dan',3,'Fp','Auf/Ablad','Andere Arbeiten:Auf-/Ablad'      ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 4,'dan',4,'Ld','Lager','Andere Arbeiten:Lager'               ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 5,'dan',5,'Bü','Büro','Andere Arbeiten:Büro'					,17,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (1, 6,'dan',6,'Kd','Kundendienst','Andere Arbeiten:Kundendienst' ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 1,'dan', 1,'Fe','Ferien','Abwesenheit:Ferien'            ,19,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 2,'dan', 2,'Ft','Feiertag','Abwesenheit:Feiertag'        ,3,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 3,'dan', 3,'Az','Arztbesuch','Abwesenheit:Arztbesuch'    ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 4,'dan', 4,'Kr','Krankheit','Abwesenheit:Krankheit'      ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 5,'dan', 5,'Un','Unfall','Abwesenheit:Unfall'            ,4,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 6,'dan', 6,'Mil','Militär','Abwesenheit Militär'         ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 7,'dan', 7,'Be','Behörde','Abwesenheit:Behörde'          ,12,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 8,'dan', 8,'Kp','Kompens. unbez.','Kompensation von Überstunden',18,0,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2, 9,'dan', 9,'Ga','Garage','Andere Arbeiten:Garage'         ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,10,'dan',10,'Sch','Schule','Abwesenheit:Schule'            ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,11,'dan',11,'Lg','Lager','Andere Arbeiten:Lager'           ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,12,'dan',12,'Lw','Lieferwagen','Andere Fahrten:Lieferwagen',2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,13,'dan',13,'Mf','Mitfahren','Andere Fahrten:Mitfahren'     ,2,1,1,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (2,14,'dan',14,'Ko','Kontrolle','Andere Arbeiten:Kontrolle'    ,17,1,1,0);

INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 1,'dan', 1,'Bar','Bar-Spesen','Andere Arbeiten:Werkstatt'    ,0,1,0,0);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 2,'dan', 2,'SF','Frühstück','Andere Arbeiten:Werkstatt'      ,0,1,0,10);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 3,'dan', 3,'SM','Mittagessen','Andere Arbeiten:Werkstatt'    ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 4,'dan', 4,'SN','Nachtessen','Andere Arbeiten:Werkstatt'     ,0,1,0,16);
INSERT INTO t_supplement_types(stpTyp,stpPosition,stpLangCode,stpCode,stpShort,stpLText,stpExplanation,stpColor,stpAcountFlag,stpLawFlag,stpValue)
VALUES (3, 5,'dan', 5,'UN','Übernachtung','Andere Arbeiten:Werkstatt'   ,0,1,0,72);
";
			// Pretend mode returns here without logging the seed SQL, unlike the other generators
			// in this class.
			if(pretend)
				return;

			if(IsMsSql(dbInst) || IsOracle(dbInst))
			{
				Database			db;
				DBCommandWrapper	dbCmd;

				// Runs against the configured database named by dbInst.Name; connData is not used
				// on this path.
				db		=  _dbFactory.CreateDatabase(dbInst.Name);
				dbCmd	=  db.GetSqlStringCommandWrapper(cmd);
	
				db.ExecuteNonQuery(dbCmd);

				// Swaps types 1 and 2 using 11 as a temporary value. A row of type 1 becomes 11
				// and then 2, and a row of type 2 becomes 1. A row that already held 11 before the
				// swap also ends as 2. The three updates run as one batch without an explicit
				// transaction.
				cmd =  @"UPDATE t_driver_supplement SET type=11 where type=1;
UPDATE t_driver_supplement SET type=1 where type=2;
UPDATE t_driver_supplement SET type=2 where type=11;";

				dbCmd	=  db.GetSqlStringCommandWrapper(cmd);
	
				db.ExecuteNonQuery(dbCmd);
			}
		}


		/// <summary>
		/// Shortcut for a real run of the overload below.
		/// </summary>
		public void CreateDropOrgDb(InstanceData dbInst, ConnectionStringData connData)
		{
			CreateDropOrgDb(dbInst, connData, false);
		}

		/// <summary>
		/// Collects the organisation entity types into a fresh CATALOG_NAME document and creates
		/// them. No version reset or seeding happens here, so CollectSchema records versions into
		/// whatever _entVers already holds.
		/// </summary>
		public void CreateDropOrgDb(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			CollectOrgSchema();
			CreateDb(dbInst, connData, pretend);
		}

		/// <summary>
		/// Shortcut for a real run of the overload below.
		/// </summary>
		public void CreateDropTplusDb(InstanceData dbInst, ConnectionStringData connData)
		{
			CreateDropTplusDb(dbInst, connData, false);
		}

		/// <summary>
		/// Creates the main catalog in two passes: first the SysTable version table, then the full
		/// entity list. Each pass has its own freshly collected document and CreateDb call. The
		/// second collect empties _sddl, so afterwards the buffer holds only the second pass,
		/// although observers saw both through LastSQL. The version map is not reset, so repeating
		/// this call on one instance needs ResetSchema first.
		/// </summary>
		public void CreateDropTplusDb(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			if(IsMsAccess(dbInst))
			{
				CreateDbInstance(dbInst, connData);
			}
			CollectSysSchema();
			
			// The version table is created before the entity tables. Within each pass, the pretend
			// flag decides whether the script only goes to the log.
			CreateDb(dbInst, connData, pretend);

			CollectTplusSchema();
			
			CreateDb(dbInst, connData, pretend);
		}

		public void CreateDropSysDb(InstanceData dbInst, ConnectionStringData connData)
		{
			CreateDropSysDb(dbInst, connData, false);
		}

		/// <summary>
		/// Creates the CATALOG_NAME_SYS catalog containing the User table. It redirects the
		/// caller's ConnectionStringData to that catalog, changing the object the caller keeps. On
		/// MSDE the database parameter is set. On Access the Data Source file is replaced by a
		/// sibling with the same extension, e.g. C:\data\main.mdb becomes C:\data\db_tplus_sys.mdb.
		/// </summary>
		public void CreateDropSysDb(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			CollectSysGlobalSchema();

			if(IsMsSql(dbInst))
			{
				// The parameter must already exist, or the indexer's null result makes .Value
				// throw. In CreateDb this value only names the logged comment line.
				connData.Parameters["database"].Value = CATALOG_NAME_SYS;
			}
			else if(IsMsAccess(dbInst)) //wenn MSAccess dann
			{
				string	mdbDirName = connData.Parameters["Data Source"].Value;
				string	fileName	= Path.GetFileNameWithoutExtension(mdbDirName);
				string	ext			= Path.GetExtension(mdbDirName);
				// Keeps the directory and extension of the original file and replaces only the
				// file name. BuildConnectionString in CreateDb then opens the new file.
				connData.Parameters["Data Source"].Value	= Path.Combine(Path.GetDirectoryName(mdbDirName), CATALOG_NAME_SYS + ext);
				CreateDbInstance(dbInst, connData);
			}
			CreateDb(dbInst, connData, pretend);
		}

		/// <summary>
		/// Current schema document as XML text, for code in the same assembly to inspect or save.
		/// </summary>
		internal	string		XMLDDL
		{
			get {return _xddl.InnerXml;}
		}

		/// <summary>
		/// Upgrades only when the model is found inconsistent. Getting the DataStoreService
		/// instance serves purely as the check, and a NonCoherentModelException supplies the types
		/// to upgrade and the types to add. Both lists are collected into one fresh document, and
		/// UpgradeDb runs with the caller's pretend flag. If no exception occurs, nothing is
		/// generated; other exceptions propagate.
		/// </summary>
		public void CreateUpgradeTplusDb(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			try
			{
				DataStoreService dss = DataStoreService.GetInstance();
			}
			catch(DradeVik.Tplus.Exceptions.NonCoherentModelException ncmex)
			{
				_xddl = DDLMLDocumentBuilder.InitDatabase(CATALOG_NAME);
				ResetSchema();
				// The first CollectSchema keeps _xddl, so the second call appends the added types
				// to the same document rather than replacing the upgraded ones.
				CollectSchema(ncmex.TypesToUpgrade);
				CollectSchema(ncmex.TypesToAdd);
				UpgradeDb(dbInst, connData, pretend);
			}
		}
		
		public void CreateUpgradeOrgDb(InstanceData dbInst, ConnectionStringData connData)
		{
		}

		/// <summary>
		/// Reads the tables of an OLE DB source back into a schema document and publishes it as XML
		/// through AppendToScriptSchema; no database is changed. Table names of type TABLE are
		/// collected and sorted so that Array.BinarySearch can filter the column rowset to them.
		/// The document's schema name is taken from the last table row read, or is empty when there
		/// are no tables.
		/// </summary>
		public void SchowSchema(ConnectionStringData connData)
		{
			string	connstr = BuildConnectionString(connData);
			OleDbConnection	oleDBConn = new OleDbConnection(connstr);

			oleDBConn.Open();
			try
			{
				string		tableSchema = "";
				// Restriction order follows the OLE DB Tables rowset: catalog, schema, table name,
				// table type. Only the type is fixed, to "TABLE", so views and system tables are
				// left out.
				object[]			restrictions = new object[]{null, null, null, "TABLE"};
				DataTable	tbl_schema = oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, restrictions);
				string[]	tableNames = new string[tbl_schema.Rows.Count];
				int			i = 0;
				foreach(DataRow row in tbl_schema.Rows)
				{
					tableNames[i++] = row["TABLE_NAME"].ToString();
					tableSchema  = row["TABLE_SCHEMA"].ToString();
				}
				// Sorting is required because BinarySearch below assumes an ordered array; an
				// unsorted array could miss present tables.
				Array.Sort(tableNames);

				XmlDocument	xddl = DDLMLDocumentBuilder.InitDatabase(tableSchema);

				XmlElement table = xddl.CreateElement("table");
				string	tableName = String.Empty;
				restrictions = new object[]{};
				DataTable	tbl_columns = oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, restrictions);
				// Columns are grouped into table elements by watching for a change of TABLE_NAME,
				// so the rows of one table must arrive consecutively. A table whose rows were
				// split would get a second element. Each column's OLE DB DATA_TYPE is mapped to a
				// CLR type through TypeConverter.SysTypeOf.
				foreach(DataRow row in tbl_columns.Rows)
				{
					if(Array.BinarySearch(tableNames, row["TABLE_NAME"]) >= 0)
					{
						if(!tableName.Equals(row["TABLE_NAME"]))
						{
							table = DDLMLDocumentBuilder.AppendTable(xddl.DocumentElement, row["TABLE_NAME"].ToString(), row["TABLE_SCHEMA"].ToString());
							xddl.DocumentElement.AppendChild(table);
							tableName = row["TABLE_NAME"].ToString();
						}
						table.AppendChild(DDLMLDocumentBuilder.AppendColumn(table, row["COLUMN_NAME"].ToString(), "", TypeConverter.SysTypeOf((OleDbType)row["DATA_TYPE"])));
					}
				}

				DataTable	foreignkeys = oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Foreign_Keys, restrictions);
				restrictions = new object[]{null, null, null, null, null, null, null};
				DataTable	codeColName = oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Constraint_Column_Usage, restrictions);

				restrictions = new object[]{};
					DataTable	primaryKeys = oleDBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Key_Column_Usage, restrictions);
				// The whole document, not SQL, becomes the logged text, so observers receive XML
				// here and _sddl holds it after any earlier pieces.
				AppendToScriptSchema(xddl.InnerXml);
			}
			finally
			{
				// The connection is closed even if a schema query or the XML building throws.
				oleDBConn.Close();
			}
		}

		/// <summary>
		/// Shortcut for a real run of the overload below.
		/// </summary>
		public void UpgradeDb(InstanceData dbInst, ConnectionStringData connData)
		{
			UpgradeDb(dbInst, connData, false);
		}

		/// <summary>
		/// Turns _xddl into an upgrade script with the engine's XSL stylesheet and logs it; with
		/// pretend set it stops there. Otherwise the script is split into statements as in the
		/// Access create path, and for MSDE and Oracle each statement is run in turn. A failing
		/// statement only writes its message to standard error and the loop continues, so the
		/// statements already applied stay applied.
		/// </summary>
		public void UpgradeDb(InstanceData dbInst, ConnectionStringData connData, bool pretend)
		{
			XPathDocument	xd = new XPathDocument(new StringReader(_xddl.OuterXml));
			StringWriter	sw = new StringWriter();
			XmlReader		xr;
			XslTransform	xt = new XslTransform();
			string			upgradeDbScript = null;

			// The engine is checked before transforming, so an unsupported name throws before
			// anything is logged.
			if(IsMsSql(dbInst))
				xr	= new XmlTextReader(new StringReader(ConstXsl.UPGRADE_MSSQL));
			else if(IsOracle(dbInst))
				xr	= new XmlTextReader(new StringReader(ConstXsl.UPGRADE_ORACLE));
			else if(IsMsAccess(dbInst))
				xr	= new XmlTextReader(new StringReader(ConstXsl.UPGRADE_MSACCESS));
			else
				throw new UnsupportedDBMS(dbInst.DatabaseTypeName);

			xt.Load(xr);
			xt.Transform(xd, null, sw, null);

			upgradeDbScript = sw.GetStringBuilder().ToString();
			// Logged before the pretend check, so a dry run produces exactly the text a real run
			// would execute.
			AppendToScriptSchema(upgradeDbScript);
			sw.Close();

			if(pretend)
				return;

			string			connstr			= BuildConnectionString(connData);
			// CRLFs are removed and the text is split at every semicolon. Empty pieces, such as
			// the one after a final semicolon, are skipped in the loop.
			upgradeDbScript					= upgradeDbScript.Trim().Replace("\r\n", "");
			string[]		cmds			= upgradeDbScript.Split(";".ToCharArray());

			if(IsMsSql(dbInst) || IsOracle(dbInst))
			{
				Database			db;
				// The database comes from configuration under dbInst.Name. The connection string
				// built above is not used on this path.
				db =  _dbFactory.CreateDatabase(dbInst.Name);

				IDbTransaction		transact = null;
				
				try
				{
					DBCommandWrapper	dbCmd;
				
					foreach (string cmd in cmds)
					{						
						if(cmd.Length > 0)
						{
							dbCmd =  db.GetSqlStringCommandWrapper(cmd);
							// Each statement's error is caught and reported to standard error, so
							// one failing statement does not stop later ones. Only errors outside
							// these calls, such as creating the command wrapper, reach the outer
							// handler and are rethrown.
							try
							{
								if(transact != null)
									db.ExecuteNonQuery(dbCmd, transact);
								else
									db.ExecuteNonQuery(dbCmd);

								int tmp = dbCmd.RowsAffected;
							}
							catch(Exception e1)
							{
								Console.Error.Write(e1.Message);
							}
						}
					}
					if(transact != null && transact.Connection != null)
						transact.Commit();
				}
				catch (Exception e)
				{
					if(transact != null && transact.Connection != null)
						transact.Rollback();
					throw e;
				}
			}
		}

		private int ExecuteNonQuery(string sql)
		{

			int i = 0;
			return i;
		}
	}
}
