/*
 * Keeps a local copy of three tables (tariffs, tariff models, and the match rows that assign a
 * tariff to a model from a validity date) in one shared DataSet and writes local edits back. Each
 * nested table builds its own data adapter from the database schema and fills itself inside its
 * constructor, so building a TariffSet already reads all three tables. The match table links
 * itself to the other two through DataRelations, so parent tables must exist before it is built,
 * and Save and Reload keep a parent/child order. Static members look up the tariff a driver uses
 * at a given time and run schema upgrade scripts on a command the caller supplies.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Resources;
using TachoPlus.Parser;

namespace DradeVik.Tplus.Sets
{
	/// <summary>
	/// .NET DataSet for Tariffs .
	/// </summary>
	public class TariffSet
	{
		/// <summary>
		/// Shared by all nested tables: each one adds its own DataTable here through FillSchema,
		/// and the relations between them are registered on it.
		/// </summary>
		protected DataSet _ds;
		/// <summary>
		/// Kept so every load, update and query can open its own short-lived connection instead of
		/// holding one open.
		/// </summary>
		protected string _connectionString;
		private TariffmodelsTable Tableariffmodels;
		private TariffmodelTariffsTable TableariffmodelTariffs;
		
		public DataSet DataSet { get { return _ds; } }
		
		/// <summary>
		/// Each table constructor queries the database, so a reachable database is needed here.
		/// </summary>
		public TariffSet(string connectionString)
		{
			// Set Connection String
			_connectionString = connectionString;
			// Create an empty DataSet
			_ds = new DataSet();
			// Create the tables if needed
			Tariffs = new TariffsTable(this);
			this.Tableariffmodels = new TariffmodelsTable(this);
			// Must come after the two lines above, because its constructor reads parent.Tariffs.Id
			// and parent.Tariffmodels.Id to build relations; either one still null would throw.
			this.TableariffmodelTariffs = new TariffmodelTariffsTable(this);
		}		

		/// <summary>
		/// Returns the total number of rows the adapters report as written.
		/// </summary>
		public virtual int Save() {
			// Tariffs and models are written before the match rows, so newly inserted parents get
			// their ids before the match rows that point to them are sent. Deleted match rows go
			// first, so their tariffs and models can be deleted.
			int ret = TableariffmodelTariffs.UpdateDeleted();
			// Rows already sent by UpdateDeleted are accepted by the adapter and leave the table,
			// so the later full Update on the match table does not send them again.
			ret += Tariffs.Update();
			// C# evaluates the left operand first, so models are written before the match rows. A
			// new model gets its database id back through SCOPE_IDENTITY, and the relation's
			// update rule, left at its cascading default, copies that id into its match rows
			// before they are sent.
			ret += Tableariffmodels.Update() +
				TableariffmodelTariffs.Update();
			return ret;
		}
		/// <summary>
		/// Discards every local change and returns the total number of rows read.
		/// </summary>
		public virtual int Reload() {
			// Child table is cleared first: clearing a parent table that still has related child
			// rows is refused while constraints are enforced.
			TableariffmodelTariffs.Table.Clear();
			Tableariffmodels.Table.Clear();
			Tariffs.Table.Clear();
			int ret = 0;
			// Parents are filled before the match table so each match row finds its tariff and
			// model already present.
			ret += Tariffs.Load() +
				Tableariffmodels.Load() +
			TableariffmodelTariffs.Load();
			return ret;
		}


		///<summary> Determine the tariff used at a given position by a driver </summary>
		static public int DriverTariff(string connectionString, long ix_driver, DateTime t, long userId) {
		// Takes the newest match row with validfrom strictly before t for the driver's inherited
		// model. With rows valid from A and B, where A < B < t, it returns B's tariff; a row whose
		// validfrom equals t is not used. If no row matches, ExecuteScalar returns null and the
		// method returns -1.
		string query =
			@"
				select top 1 coalesce(tt.tariffid, -1) from v_drivers_tree d
				inner join t_tariffmodel_tariffs tt on d.inh_tariffmodel = tt.tariffmodelid
				where tt.validfrom < @t and ix_user = @userId and ix_driver = @ix_driver " + 
			"order by tt.validfrom desc";

			var conn = new SqlConnectionWrapper(connectionString);
			using (conn)
			{
				SqlCommand cmd = new SqlCommand(query, conn.Connection);
				// CommandTimeout is in seconds.
				cmd.CommandTimeout = 300; // al024
				cmd.Parameters.Add("@t", SqlDbType.DateTime).Value = t;
				cmd.Parameters.Add("@userId", SqlDbType.BigInt).Value = userId;
				cmd.Parameters.Add("@ix_driver", SqlDbType.BigInt).Value = ix_driver;
				// The result is unboxed straight to int, which works because tariffid is an int
				// column and the fallback -1 is an int.
				return (int) (cmd.ExecuteScalar() ?? -1);
			}		
		}

		public TariffsTable Tariffs { get; protected set; }
		public TariffmodelsTable Tariffmodels { get { return Tableariffmodels; } }
		public TariffmodelTariffsTable TariffmodelTariffs { get { return TableariffmodelTariffs; } }


		///<summary> Alter DB on Tariffs involved in al010 (1)</summary>
		static public void DBUpdate_24_0(SqlCommand sqlCmd)
		{
			// The first batch creates the history table, drops the three triggers so the CREATE
			// TRIGGER batches below also succeed on a rerun, and creates the model, tariff, report
			// column and match tables with their fixed rows. The fixed rows are written with
			// IDENTITY_INSERT so they get ids 0 and 1. Each step is guarded by an existence check,
			// so running it twice adds nothing.
			string cmd = 
@"
-- al010 tariff history
-- use select min(affectedfrom) from t_tariff_history where tariffmodelid = mmm and stamp > sss
-- to get the tariff dependent data reload start date
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_tariff_history') AND type in (N'U'))
CREATE TABLE t_tariff_history(
	tariffmodelid int NOT NULL default -1,
	tariffid int NOT NULL default -1,
	tariffperiodid int NOT NULL DEFAULT (-1),
	affectedfrom datetime NOT NULL DEFAULT ('19700101'),
	updated datetime NOT NULL DEFAULT (getdate()),
	stamp timestamp NOT NULL
);

-- al012 sql2000 fix, remove existings triggers 
if Exists(select name from sysobjects where type='tr' and name='r_tariff_changed') 
	drop trigger r_tariff_changed;
if Exists(select name from sysobjects where type='tr' and name='r_tariff_tariffperiod_changed') 
	drop trigger r_tariff_tariffperiod_changed;
if Exists(select name from sysobjects where type='tr' and name='r_tariffperiod_changed') 
	drop trigger r_tariffperiod_changed;
-- ===================================
-- al012 sql2000 fix, time independent base tariffs (referenced in Groups/Drivers)
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_tariffmodels]') AND type in (N'U'))
CREATE TABLE t_tariffmodels(
	id int NOT NULL PRIMARY KEY identity(1,1), -- 0, default
	label varchar(20) NOT NULL DEFAULT('-')
);
-- al001 add default and inherit tariffmodel
SET IDENTITY_INSERT t_tariffmodels on;
	if not exists (select * FROM t_tariffmodels where id = 0)
		insert into t_tariffmodels (id, label) values (0, 'Internal');
	if not exists (select * FROM t_tariffmodels where id = 1)
		insert into t_tariffmodels (id, label) values (1, 'Standard');
SET IDENTITY_INSERT t_tariffmodels off;

-- remame existing old test tariffmodel 0
if exists (select * FROM t_tariffmodels where id = 0)
	update t_tariffmodels set label = 'Internal' where id = 0;

-- Add tariffmodels to Source Tables:
if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
		WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_groups' AND C.Name = 'tariffmodel')	
	ALTER TABLE t_groups ADD tariffmodel int NOT NULL REFERENCES t_tariffmodels (id) default (0)
;
-- al010 add timestamp
if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
		WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_groups' AND C.Name = 'stamp')	
	ALTER TABLE t_groups ADD stamp timestamp
;
if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
		WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_drivers' AND C.Name = 'tariffmodel')	
	ALTER TABLE t_drivers ADD tariffmodel int NOT NULL REFERENCES t_tariffmodels (id) default (0)
;
if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
		WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_vehicles' AND C.Name = 'tariffmodel')	
	ALTER TABLE t_vehicles ADD tariffmodel int NOT NULL REFERENCES t_tariffmodels (id) default (0)
;
-- ===================================
-- al012 sql2000 fix, tariffs valid at a given time (referenced in periods and supplements) 
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_tariffs') AND type in (N'U'))
CREATE TABLE t_tariffs(
	id int NOT NULL PRIMARY KEY identity(1,1), -- 0, default
	label varchar(20) NOT NULL DEFAULT('-')
);
-- add a default tariff
if not exists (select * FROM t_tariffs where id = 0)
begin
	SET IDENTITY_INSERT t_tariffs on;
		insert into t_tariffs (id, label) values (0, 'Standard')
	SET IDENTITY_INSERT t_tariffs off;
end;
-- ===================================
-- al012 sql2000 fix, row to report values al006 new row addition_balance, al008  
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_reportcolumns]') AND type in (N'U'))
CREATE TABLE t_reportcolumns(
	id int NOT NULL PRIMARY KEY, -- removed identity
	label varchar(20) NOT NULL DEFAULT('-'),
    addition_balance bit not NULL default(0)
);

-- al010 add 5 fix report rows
if not exists (select * FROM t_reportcolumns where id = 0)
		insert into t_reportcolumns (id, label) values (0, 'Report0')
;
if not exists (select * FROM t_reportcolumns where id = 1)
		insert into t_reportcolumns (id, label) values (1, 'Report1')
;
if not exists (select * FROM t_reportcolumns where id = 2)
		insert into t_reportcolumns (id, label) values (2, 'Report2')
;
if not exists (select * FROM t_reportcolumns where id = 3)
		insert into t_reportcolumns (id, label) values (3, 'Report3')
;
if not exists (select * FROM t_reportcolumns where id = 4)
		insert into t_reportcolumns (id, label) values (4, 'Report4')
;
-- al012 sql2000 fix, match table with validity ranges
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_tariffmodel_tariffs') AND type in (N'U'))
CREATE TABLE t_tariffmodel_tariffs(
	tariffmodelid int NOT NULL DEFAULT (0) REFERENCES t_tariffmodels(id),
	tariffid int NOT NULL DEFAULT (0) REFERENCES t_tariffs(id),
	validfrom datetime NOT NULL DEFAULT ('19700101'),
	CONSTRAINT pk_t_tariffmodel_tariffs PRIMARY KEY (tariffmodelid, validfrom)
);
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();

			// CREATE TRIGGER must be the first statement of its batch, so it gets its own command
			// text. On every insert, update or delete of a match row, the trigger writes the old
			// and new model, tariff and validfrom into t_tariff_history.
			cmd = 
@"
-- add tariff triggers
-- t_tariff, t_tariffmodel, t_reportcolumns changes have no side effects
CREATE TRIGGER r_tariff_changed
ON t_tariffmodel_tariffs
AFTER INSERT, UPDATE, DELETE 
AS
   insert into t_tariff_history (tariffmodelid, tariffid, affectedfrom)
	select tariffmodelid, tariffid, validfrom from deleted 
	 union select tariffmodelid, tariffid, validfrom from inserted
;
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();		

			// Drops match rows for model 0, then links model 1 to tariff 0 with the column default
			// validfrom. Periods store minutes since midnight: from_minute is 0–1440, to_minute is
			// below 2880 and above from_minute. So from 1320 to 1800 runs from 22:00 to 06:00 the
			// next day.
			cmd = 
@"
-- remove test mode reference to internal tariffmodelid = 0 
delete from t_tariffmodel_tariffs where tariffmodelid = 0;
-- match tariff to model for default validity (forever)
if not exists (select * FROM t_tariffmodel_tariffs where tariffmodelid = 1 and tariffid = 0)
	insert into t_tariffmodel_tariffs (tariffmodelid, tariffid) values (1, 0)
;

---------------------------------------------
-- al012 sql2000 fix, weekly special rates (night drive,...)
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_tariffperiods') AND type in (N'U'))
CREATE TABLE t_tariffperiods(
	id int NOT NULL PRIMARY KEY identity(1,1), -- 0, default
	reportcolumnid int NOT NULL REFERENCES t_reportcolumns(id),
	label varchar(20) NOT NULL DEFAULT('-'),
	weekdays tinyint NOT NULL CHECK(weekdays >= 0 and weekdays < 128) DEFAULT (62), -- default all weekdays
	activity tinyint NOT NULL DEFAULT (255), -- default any activity
	from_minute smallint NOT NULL CHECK (from_minute >= 0 and from_minute <= 1440) DEFAULT (0),
	to_minute smallint NOT NULL CHECK (to_minute < 2880) DEFAULT (1),
	factor float NOT NULL DEFAULT (1.0),
	CONSTRAINT [ck_timespan_positive] CHECK (to_minute > from_minute)
);

-- al012 sql2000 fix, match tariffperiods to tariffs
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_tariff_tariffperiods') AND type in (N'U'))
CREATE TABLE t_tariff_tariffperiods(
	tariffid [int] NOT NULL DEFAULT (0) REFERENCES [t_tariffs](id),
	tariffperiodid [int] NOT NULL DEFAULT (0) REFERENCES [t_tariffperiods](id),
	CONSTRAINT [pk_t_tariff_tariffperiods] PRIMARY KEY (tariffid, tariffperiodid)
);
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();		

			// A change in which periods belong to a tariff is recorded once for every model and
			// validfrom that uses that tariff, found through the match table.
			cmd = 
@"
CREATE TRIGGER r_tariff_tariffperiod_changed
ON t_tariff_tariffperiods
AFTER INSERT, UPDATE, DELETE 
AS
   insert into t_tariff_history (tariffmodelid, tariffid, tariffperiodid, affectedfrom)
	select b.tariffmodelid, a.tariffid, a.tariffperiodid, b.validfrom from deleted a 
			inner join t_tariffmodel_tariffs b on a.tariffid = b.tariffid 
	 union select b.tariffmodelid, a.tariffid, a.tariffperiodid, b.validfrom from inserted a 
			inner join t_tariffmodel_tariffs b on a.tariffid = b.tariffid
;
			";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();		

			// A change to a period reaches history through two joins: period to tariff, then
			// tariff to each model using it.
			cmd = 
@"
CREATE TRIGGER r_tariffperiod_changed
ON t_tariffperiods
AFTER INSERT, UPDATE, DELETE 
AS
   insert into t_tariff_history (tariffmodelid, tariffid, tariffperiodid, affectedfrom)
    select c.tariffmodelid, b.tariffid, a.id, c.validfrom from deleted a 
	    inner join t_tariff_tariffperiods b on a.id = b.tariffperiodid 
	    inner join t_tariffmodel_tariffs c on b.tariffid = c.tariffid 
    union select c.tariffmodelid, b.tariffid, a.id, c.validfrom from inserted a 
	    inner join t_tariff_tariffperiods b on a.id = b.tariffperiodid 
	    inner join t_tariffmodel_tariffs c on b.tariffid = c.tariffid 
;
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();		

			// New base types get ids from 1000 in steps of 10, leaving ids below 1000 free for
			// migrated rows. The old table is renamed so its name can be reused by the view
			// created below.
			cmd = 
@"
-- al012 sql2000 fix, add index to t_driver_supplement
IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = OBJECT_ID(N't_driver_supplement') AND name = 'id')
ALTER TABLE t_driver_supplement ADD id INT NOT NULL IDENTITY(1,1)

-- al012 sql2000 fix, add fk to t_driver_supplement al003
IF NOT EXISTS (SELECT * FROM syscolumns WHERE id = OBJECT_ID(N't_driver_supplement') AND name = 'basetypeid')
	ALTER TABLE t_driver_supplement ADD basetypeid int not null default -1;

-- al012 sql2000 fix, splitted old t_supplement_types in base_types ..
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_supplement_base_types') AND type in (N'U'))
CREATE TABLE t_supplement_base_types(
	id int NOT NULL PRIMARY KEY identity(1000,10), -- 0-999, legacy reseved
	stpTyp int NOT NULL,
	-- [stpCode]  as id / 10, -- for legacy
	stpPosition int NOT NULL DEFAULT (64000),
	stpColor int NOT NULL DEFAULT (0),
	stpAcountFlag int NOT NULL DEFAULT (1),
	stpLawFlag int NOT NULL DEFAULT (0),
	stpAttest int NOT NULL DEFAULT (0),
	stpValue float NOT NULL DEFAULT ((0.0)),
	-- default texts
	stpShort varchar(3) NOT NULL DEFAULT('-'),
	stpLText varchar(20) NOT NULL DEFAULT('-'),
	stpExplanation varchar(100) NOT NULL DEFAULT('-'),
);

--correct wrong explanation texts
UPDATE t_supplement_base_types SET stpExplanation = 'Spesen:' + stpLText WHERE stpTyp = 3;

-- al012 sql2000 fix, .. and text fields
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_supplement_texts') AND type in (N'U'))
CREATE TABLE t_supplement_texts(
	baseid int NOT NULL REFERENCES t_supplement_base_types(id),
	lang char(3) NOT NULL REFERENCES t_langs (code3) default ('DEU'),
	-- [stpLangCode] as lower(lang), -- legacy
	stpShort varchar(3) NOT NULL DEFAULT('-'),
	stpLText varchar(20) NOT NULL DEFAULT('-'),
	stpExplanation varchar(100) NOT NULL DEFAULT('-'),
	CONSTRAINT pk_t_supplement_text PRIMARY KEY (baseid,lang)
);

-- al012 sql2000 fix, matches supplements to tariffs
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_tariff_supplements') AND type in (N'U'))
CREATE TABLE t_tariff_supplements(
	tariffid int NOT NULL DEFAULT (0) REFERENCES t_tariffs(id),
	supplid int NOT NULL DEFAULT (0) REFERENCES t_supplement_base_types(id),
	CONSTRAINT pk_t_tariff_supplements PRIMARY KEY (tariffid, supplid)
);

---------------------------------------------

-- al012 sql2000 fix, legacy view replaces table t_supplement_types
IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_supplement_types') AND type in (N'U'))
	EXEC sp_rename 't_supplement_types', 't_supplement_types_old';
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();		

			// An existing view is dropped so the CREATE VIEW batch below can run. The root group
			// is switched to model 1 only while it still has the default 0.
			cmd = 
@"
-- add fk to t_driver_supplement al003
if exists (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N't_supplement_types') AND OBJECTPROPERTY(id, N'IsView') = 1)
	drop view t_supplement_types;

-- set defaut Model in Root group (if not changed) moved here to have create above alreay saved
update t_groups set tariffmodel = 1 where tariffmodel = 0 and ix_group = 0; 
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();

			// CREATE VIEW also has to start its own batch. The view pairs every base type with
			// every language and falls back to the base text marked with '::' when no translation
			// exists. stpCode is the integer id / 10, so migrated id 123 (type 3, code 12) gives
			// code 12.
			cmd = 
@"
create view t_supplement_types as
select	a.id, a.stpTyp, a.stpPosition, a.stpColor, a.stpAcountFlag, a.stpLawFlag, a.stpAttest, a.stpValue,
		a.id / 10 as stpCode,
		lower(c.code3) as stpLangCode, c.code3 as lang,
		coalesce(b.stpShort,a.stpShort) as stpShort, 
		coalesce(b.stpLText,'::' + a.stpLText) as stpLText, 
		coalesce(b.stpExplanation,'::' + a.stpExplanation) as stpExplanation
from t_supplement_base_types a inner join t_langs c on 1=1 -- cartesian
	left outer join t_supplement_texts b on a.id = b.baseid and c.code3 = b.lang
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();		

			// Migration runs only when no id below 1000 exists yet. Ids are built as type + code *
			// 10, and texts are copied across. Untranslated texts get the '::' mark; the substring
			// length keeps the marked text within the column width. Finally, every base type is
			// attached to tariff 0.
			cmd =
@"
-- add DEU supplements
if not exists (select * FROM t_supplement_base_types where id < 1000)
begin
	SET IDENTITY_INSERT t_supplement_base_types on;
	insert into t_supplement_base_types
		(	id,						stpTyp,	stpPosition,	stpShort,	stpLText,	stpExplanation,	stpColor,				stpAcountFlag,				stpLawFlag,				stpAttest,				stpValue)
	select	stpTyp + stpCode * 10,	stpTyp,	stpPosition,	stpShort,	stpLText,	stpExplanation,	coalesce(stpColor,0),	coalesce(stpAcountFlag,0),	coalesce(stpLawFlag,0),	coalesce(stpAttest,0),	stpValue
		from t_supplement_types_old	where stpLangCode = 'deu';
	SET IDENTITY_INSERT t_supplement_base_types off;

	-- add translated rows
	insert into t_supplement_texts (
				baseid,	lang,				stpShort,	stpLText,	stpExplanation) 
		select  a.id,	upper(b.stpLangCode),	b.stpShort, b.stpLText, b.stpExplanation
		from t_supplement_base_types a
		inner join t_supplement_types_old b on b.stpTyp = a.stpTyp and b.stpCode = a.id/10
		where b.stpLangCode = 'deu' or a.stpShort != b.stpShort or a.stpLText != b.stpLText or a.stpExplanation != b.stpExplanation;

	-- mark untranslated column values
	update t_supplement_texts set stpLText = '::' + substring(stpLText,0,18)
		where lang != 'DEU' and exists (select * from t_supplement_base_types b where baseid = b.id and t_supplement_texts.stpLText = b.stpLText)
	update t_supplement_texts set stpExplanation = '::' + substring(stpExplanation,0,98)
		where lang != 'DEU' and exists (select * from t_supplement_base_types b where baseid = b.id and t_supplement_texts.stpExplanation = b.stpExplanation)

	-- attach to default tariff
	insert into [t_tariff_supplements] (tariffid,supplid) 
		select 0, id from t_supplement_base_types where not exists (select * from t_tariff_supplements where supplid = id)
end
-- add legacy generic comment to supplements al007 al009 0 instead of 4
if not exists (select * FROM t_supplement_base_types where id = 0)
begin
	SET IDENTITY_INSERT t_supplement_base_types on;
		insert into t_supplement_base_types
				(id,	stpTyp,	stpPosition,	stpShort,	stpLText,	stpExplanation,		stpColor,	stpAcountFlag,	stpLawFlag,	stpAttest, stpValue)
		values	(0,		0,		0,				'lc',		'intern',	'nicht löschen',	0,			0,				0,			0,			0	);
	SET IDENTITY_INSERT t_supplement_base_types off;
end;

-- fix unrelated comment stored as expense with code 0 al007 al009 new id 0 instead of 4
update t_driver_supplement set basetypeid = 0, type = 0 where code = 0;
-- update new base types references al007
update t_driver_supplement set basetypeid = [type] + (code*10) where basetypeid = -1; 
-- al012 sql2000 fix, add fk to t_driver_supplement al004
-- IF NOT EXISTS (SELECT * FROM dbo.sysforeign_keys WHERE id = OBJECT_ID(N'[fk_t_supplement_types_t_driver_supplement]') AND parent_object_id = OBJECT_ID(N'[t_driver_supplement]'))
IF NOT EXISTS (SELECT * FROM dbo.sysobjects   WHERE id = OBJECT_ID(N'[fk_t_supplement_types_t_driver_supplement]') AND type = 'F')
begin
	ALTER TABLE t_driver_supplement ADD CONSTRAINT fk_t_supplement_types_t_driver_supplement 
		FOREIGN KEY (basetypeid) REFERENCES t_supplement_base_types(id);
end
            ";

			// Existing driver supplements are then pointed at the new ids using the same type +
			// code * 10 rule, before the foreign key is added.
			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();
		}

		///<summary> nächste Version... spätere Änderungen kommen nach oben </summary>
		static public void DBUpdate_40_04(SqlCommand sqlCmd)
		{
			// The drop runs as its own batch because the CREATE TRIGGER that follows must start a
			// batch.
			string cmd = 
			@"
                if Exists(select name from sysobjects where type='tr' and name='r_tariffperiod_changed') 
	                drop trigger r_tariffperiod_changed;
			";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();

			cmd = 
			@"
                CREATE TRIGGER r_tariffperiod_changed
                ON t_tariffperiods
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tariff_history (tariffmodelid, tariffid, tariffperiodid, affectedfrom)
                	 select c.tariffmodelid, b.tariffid, a.id, c.validfrom from deleted a 
		                inner join t_tariff_tariffperiods b on a.id = b.tariffperiodid 
		                inner join t_tariffmodel_tariffs c on b.tariffid = c.tariffid 
                	 union select c.tariffmodelid, b.tariffid, a.id, c.validfrom from inserted a 
		                inner join t_tariff_tariffperiods b on a.id = b.tariffperiodid 
		                inner join t_tariffmodel_tariffs c on b.tariffid = c.tariffid 
                ;
            ";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();
		}

		///<summary> Subject (md) may contain more than 20 chars</summary>
		static public void DBUpdate_40_05(SqlCommand sqlCmd)
		{
			// Widens both labels to 30 characters and keeps them NOT NULL; existing values stay
			// unchanged.
			string cmd = 
			@"
                alter table t_tariffperiods alter column label varchar(30) not null
                alter table t_tariffs alter column label varchar(30) not null
			";

			sqlCmd.CommandText = cmd;
			sqlCmd.ExecuteNonQuery();
		}

		#region Embedded Tables
		/// <summary>
		/// Represents the "tariffs" DataTable.
		/// </summary>
		public class TariffsTable: TableBase
		{
			/// <summary>
			/// Columns are looked up by name on each access, from the schema FillSchema read.
			/// </summary>
			public DataColumn Id { get { return Table.Columns["id"]; } }
			public DataColumn Label { get { return Table.Columns["label"]; } }
			/// <summary>
			/// The condition is appended to "select * from t_tariffs", so rows load sorted by
			/// label.
			/// </summary>
			public TariffsTable(TariffSet parent): base(parent,"t_tariffs", "order by label") {}
				
		}
		/// <summary>
		/// Represents the "tariffmodels" DataTable.
		/// </summary>
		public class TariffmodelsTable: TableBase
		{
			public DataColumn Id { get { return Table.Columns["id"]; } }
			public DataColumn Label { get { return Table.Columns["label"]; } }
			/// <summary>
			/// id &gt; 0 keeps model 0 out of the local copy; the upgrade script deletes match rows
			/// for model 0.
			/// </summary>
			public TariffmodelsTable(TariffSet parent): base(parent,"t_tariffmodels", "where id > 0 order by label") { }
				
		}
		/// <summary>
		/// Represents the "tariffmodel_tariffs" DataTable.
		/// </summary>
		public class TariffmodelTariffsTable: TableBase
		{
			public DataColumn TariffId { get { return Table.Columns["tariffid"]; } }
			public DataColumn TariffmodelId { get { return Table.Columns["tariffmodelid"]; } }
			public DataColumn ValidFrom { get { return Table.Columns["validfrom"]; } }
			private DataRelation TableariffRelation;
			private DataRelation TableariffmodelRelation;
			public DataRelation TariffRelation { get { return TableariffRelation; } }
			public DataRelation TariffmodelRelation { get { return TableariffmodelRelation; } }
			
			public TariffmodelTariffsTable(TariffSet parent): base(parent,"t_tariffmodel_tariffs", "order by tariffmodelid, validfrom") 
			{
				// Relations need the parent Id columns, which is why TariffSet builds this table
				// last.
				TableariffRelation = AddRelation(parent, parent.Tariffs.Id, TariffId);
				TableariffmodelRelation = AddRelation(parent, parent.Tariffmodels.Id, TariffmodelId);
				// The default date is taken once, when the table is built, not when a row is
				// added.
				ValidFrom.DefaultValue = DateTime.Now.Date;
				// New match rows point to tariff 0 unless a tariff is set.
				TariffId.DefaultValue = 0;
			}
		}
		#endregion Embedded Tables
		/// <summary>
		/// Base class of most <see cref="TariffSet"/> tables.
		/// </summary>
		public class TableBase
		{
			private SqlDataAdapter _da;
			private TariffSet _parent;

			public DataTable Table { get; protected set; }
			public TariffSet Parent { get { return _parent; } }
			
			protected TableBase(TariffSet parent,string tableName): this(parent,tableName,"") { }
			protected TableBase(TariffSet parent,string tableName, string cond)
			{
				_parent = parent;

				var conn = new SqlConnectionWrapper(parent._connectionString);
				using (conn)
				{
					// Builds the select from the table name plus an optional condition; the same
					// adapter later fills and writes the table.
					_da = new SqlDataAdapter("select * from "+tableName + " " + cond,conn.Connection);
					_da.FillSchema(parent._ds,SchemaType.Source,tableName);
					Table = parent._ds.Tables[tableName];
					SqlCommandBuilder bld = new SqlCommandBuilder(_da);
					// The builder's commands are cloned, so they are separate objects that keep
					// working after the builder is disposed.
					_da.DeleteCommand = bld.GetDeleteCommand().Clone();
					_da.UpdateCommand = bld.GetUpdateCommand().Clone();
					_da.InsertCommand = bld.GetInsertCommand().Clone();
					bld.Dispose();
					// enable getting identity columns after insert
					if (Table.PrimaryKey != null && Table.PrimaryKey.Length == 1 && Table.PrimaryKey[0].AutoIncrement) 
					{
						// Only for a single-column auto-increment key (tariffs and models; the
						// match table has a composite key). The extra select returns the new id,
						// and FirstReturnedRecord writes it into the inserted row.
						_da.InsertCommand.CommandText += "; select SCOPE_IDENTITY() as " + Table.PrimaryKey[0].ColumnName;
						_da.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
					}
				}
				// Fills the table at once, so every table is loaded as soon as it exists.
				Load();
			}
			/// <summary>
			/// The relation name comes from a text resource with both table names filled in.
			/// </summary>
			protected DataRelation AddRelation(TariffSet parent, DataColumn parentcol, DataColumn childcol)
			{
				DataRelation rel = parent._ds.Relations.Add(
					TextResources.GetText(2565,"{0}_wird_in_{1}_verwendet",parentcol.Table.TableName,childcol.Table.TableName),
					parentcol,childcol);
				// With Rule.None, deleting a parent row does not remove its match rows; while
				// constraints are enforced, a parent that still has children cannot be deleted
				// locally.
				rel.ChildKeyConstraint.DeleteRule = Rule.None;
				return rel;
			}
			/// <summary> Write back local changes / modifications and deletions </summary>
			/// <returns></returns>
			public int Update() {
				var conn = new SqlConnectionWrapper(_parent._connectionString);
				using (conn)
				{
					// The commands still hold the connection from the constructor's wrapper, so
					// all three are pointed at the new one.
					_da.UpdateCommand.Connection = conn.Connection;
					_da.InsertCommand.Connection = conn.Connection;
					_da.DeleteCommand.Connection = conn.Connection;
					return _da.Update(Table);
				}
			}
			/// <summary> Write back local deletions only </summary>
			public int UpdateDeleted() {
				var conn = new SqlConnectionWrapper(_parent._connectionString);
				using (conn)
				{
					_da.DeleteCommand.Connection = conn.Connection;
					// Select with DataViewRowState.Deleted picks only deleted rows, so only the
					// delete command needs a connection.
					return _da.Update(Table.Select(null, null, DataViewRowState.Deleted));
				}
			}
			/// <summary> Read Database data into local (cache) DataSet </summary>
			public int Load() {
				// Clearing first makes rows removed from the database disappear locally, instead
				// of Fill merging new rows into old ones.
				Table.Clear();
				var conn = new SqlConnectionWrapper(_parent._connectionString);
				using (conn)
				{
					_da.SelectCommand.Connection = conn.Connection;
					return _da.Fill(Table);
				}
			}
		}
	}
}
