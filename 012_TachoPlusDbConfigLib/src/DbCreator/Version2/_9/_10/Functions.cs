/*
 * Holds the T-SQL that creates this version's CLR-bound type and SQL functions, and runs it
 * against a connection. GetSqlScripts splices the given assembly name into the CLR bindings and
 * returns the scripts as one array in a fixed order. The connection overload runs all of them. The
 * command overload drops one named function and then re-runs only the scripts that mention that
 * name in brackets. Each script checks the catalog first, so running the full set against a
 * database that already holds an object leaves that object unchanged.
 */
using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    /// <summary>
    /// f_sortable_version left-pads each dot-separated part to six digits so that versions sort
    /// correctly as text. For example, '1.2.10' becomes '000001.000002.000010' and so sorts after
    /// '000001.000002.000009'. f_suppl_minutes trims the text and turns commas into dots. A number
    /// before a space counts days, the part after a colon counts minutes, and the rest counts
    /// hours. So '1 02:30' gives 1440 + 30 + 120 = 1590, and '2,5' gives 150. A leading minus makes
    /// each positive part subtract, so '-1 02:30' gives -1590.
    /// </summary>
    internal static class Functions
    {
		/// <summary>
		/// Each script tests sys.objects, or sys.assembly_types for the type, before creating
		/// anything. CREATE FUNCTION runs through sp_executesql because it must start its own batch
		/// and cannot sit inside IF, which is why quotes inside that text are doubled.
		/// u_eventsubtype and f_speed_decode bind to classes in the assembly named by assemblyName,
		/// so that assembly must already be registered. f_date moves a datetime to the start of its
		/// day. f_topdate moves it to 23:59:59.997 by adding 86399997 ms, the last value datetime
		/// can hold that day. Both replace null with a fixed fallback date.
		/// </summary>
		private static string[] GetSqlScripts(string assemblyName)
		{
			// f_speed_distribution and f_speed_distribution_summary split the comma-separated
			// driver ids into distinct bigints, so '5,7,5' gives 5 and 7. They then copy, per
			// driver, the seconds per speed from loaded periods whose from and to dates match
			// exactly. Both report total seconds, seconds strictly above each of the three limits,
			// and peak speed, all 0 for a driver with no rows. The distribution function also
			// unions one row per driver and speed above limit one up to limit three, with zeroed s
			// columns. It adds one speed-0 row per driver that pivots seconds per speed into s000
			// to s120; speeds above 120 get no s column.
			return new[]
				   {
					   @"
            IF NOT EXISTS (SELECT * FROM sys.assembly_types at INNER JOIN sys.schemas ss on at.schema_id = ss.schema_id WHERE at.name = N'u_eventsubtype')
                CREATE TYPE [u_eventsubtype]
                EXTERNAL NAME [" + assemblyName + @"].[DradeVik.Tplus.Server.SqlEventSubType]
        ",
					   @"
            -- ToDo remove dbo schema 
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[f_date]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            BEGIN
            execute dbo.sp_executesql @statement = N'
	            CREATE FUNCTION [dbo].[f_date](@value datetime) RETURNS datetime
                with encryption
	            AS
	            BEGIN
		            declare @dt datetime;
		            set @dt = coalesce(@value,''18000101'');
		            return dateadd(ms, -datepart(hh,@dt)*3600000 -datepart(mi,@dt)*60000 -datepart(s,@dt)*1000 -datepart(ms,@dt),@dt)
	            END
                ' 
            END

        ",
					   @"
            -- ToDo remove dbo schema 
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[f_sortable_version]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            BEGIN
            execute dbo.sp_executesql @statement = N'
	            CREATE FUNCTION [dbo].[f_sortable_version](@value varchar(25)) RETURNS varchar(45)
	            with encryption
                AS
	            BEGIN
		            declare @pos0 int;
		            declare @pos1 int;
		            declare @ret varchar(45);
					
		            set @ret = '''';
		            set @pos0 = 1;
		            set @pos1 = charindex(''.'', @value,@pos0);
		            while(@pos1 > 0)
		            begin
			            if(@pos1 < (@pos0 + 6)) set @ret = @ret + replicate(''0'',@pos0 + 6 - @pos1);
			            set @ret = @ret + substring(@value,@pos0,@pos1-@pos0 + 1);
			            set @pos0 = @pos1 + 1;
			            set @pos1 = charindex(''.'', @value,@pos0);
		            end;
		            set @pos1 = len(@value)+1;
		            if(@pos1 < (@pos0 + 6)) set @ret = @ret + replicate(''0'',@pos0 + 6 - @pos1);
		            set @ret = @ret + substring(@value,@pos0,@pos1-@pos0 + 1);

		            RETURN @ret
	            END
                ' 
            END

        ",
					   @"
            -- ToDo remove dbo schema 
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[f_speed_decode]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            BEGIN
            execute dbo.sp_executesql @statement = N'CREATE FUNCTION [dbo].[f_speed_decode](@input [nvarchar](max))
            RETURNS [varbinary](max) WITH EXECUTE AS CALLER
            EXTERNAL NAME [" + assemblyName + @"].[DradeVik.Tplus.Server.StoredProcedures].[DecodeSpeedEvent]' 
            END

        ",
					   @"
            -- ToDo remove dbo schema 
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[f_suppl_minutes]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            BEGIN
            execute dbo.sp_executesql @statement = N'
	            CREATE FUNCTION [dbo].[f_suppl_minutes](@value varchar(30)) RETURNS int
                with encryption
	            AS
	            BEGIN
		            declare @negate int;
		            declare @stmp varchar(30);
		            declare @vtmp real;
		            declare @pos int;
		            declare @minutes int;
		            set @negate = 0;
		            set @minutes = 0;

		            set @value = RTRIM(LTRIM(@value));
		            set @value = REPLACE(@value,'','',''.'');

		            set @pos = charindex(''-'',@value);
		            if (@pos = 1) -- negatve value 
			            set @negate = 1;
					 
		            set @pos = charindex('' '',@value);
		            if (@pos > 0) -- days in the form dd
		            begin
			            set @stmp = substring(@value,1,@pos-1);
			            set @value =  substring(@value,@pos+1,30);
			            if(isnumeric(@stmp) = 1)
			            begin
				            set @vtmp =  cast(@stmp as real);
				            if (@negate > 0 and @vtmp > 0)
					            set @minutes = @minutes - @vtmp * 1440;
				            else
					            set @minutes = @minutes + @vtmp * 1440;
			            end
		            end

		            set @pos = charindex('':'',@value);
		            if (@pos > 0) -- day in the fom hh:mm
		            begin
			            set @stmp =  substring(@value,@pos+1,30);
			            set @value = substring(@value,1,@pos-1);
			            if(isnumeric(@stmp) = 1)
			            begin
				            set @vtmp =  cast(@stmp as real);
				            if (@negate > 0 and @vtmp > 0)
					            set @minutes = @minutes - @vtmp;
				            else
					            set @minutes = @minutes + @vtmp;
			            end
		            end
					 
		            if(isnumeric(@value) = 1)
		            begin
			            set @vtmp =  cast(@value as real);
			            if (@negate > 0 and @vtmp > 0)
				            set @minutes = @minutes - @vtmp * 60;
			            else
				            set @minutes = @minutes + @vtmp * 60;
		            end
		            RETURN @minutes
	            END
                ' 
            END

        ",
					   @"
            -- ToDo remove dbo schema 
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[f_topdate]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            BEGIN
            execute dbo.sp_executesql @statement = N'
	            CREATE FUNCTION [dbo].[f_topdate](@value datetime) RETURNS datetime
                with encryption
	            AS
	            BEGIN
		            declare @dt datetime;
		            set @dt = coalesce(@value,''22000101'');
		            return dateadd(ms,86399997 -datepart(hh,@dt)*3600000 -datepart(mi,@dt)*60000 -datepart(s,@dt)*1000 -datepart(ms,@dt),@dt)
	            END
                ' 
            END

        ",
					   @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[f_speed_distribution]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            BEGIN
            execute dbo.sp_executesql @statement = N'
            CREATE FUNCTION [f_speed_distribution]
            (
	            @driver_filter varchar(max),
	            @from_date datetime,
	            @to_date datetime,
	            @above_limit1 tinyint,
	            @above_limit2 tinyint,
	            @above_limit3 tinyint
            )
            returns @speed_frequencies table
            (
	            actuator bigint,
	            speed tinyint,
	            duration bigint,
	            total bigint,
	            above1 bigint,
	            above2 bigint,
	            above3 bigint,
                peak tinyint,
	            s000 bigint, s001 bigint, s002 bigint, s003 bigint, s004 bigint, s005 bigint, s006 bigint, s007 bigint, s008 bigint, s009 bigint, 
	            s010 bigint, s011 bigint, s012 bigint, s013 bigint, s014 bigint, s015 bigint, s016 bigint, s017 bigint, s018 bigint, s019 bigint, 
	            s020 bigint, s021 bigint, s022 bigint, s023 bigint, s024 bigint, s025 bigint, s026 bigint, s027 bigint, s028 bigint, s029 bigint, 
	            s030 bigint, s031 bigint, s032 bigint, s033 bigint, s034 bigint, s035 bigint, s036 bigint, s037 bigint, s038 bigint, s039 bigint, 
	            s040 bigint, s041 bigint, s042 bigint, s043 bigint, s044 bigint, s045 bigint, s046 bigint, s047 bigint, s048 bigint, s049 bigint, 
	            s050 bigint, s051 bigint, s052 bigint, s053 bigint, s054 bigint, s055 bigint, s056 bigint, s057 bigint, s058 bigint, s059 bigint, 
	            s060 bigint, s061 bigint, s062 bigint, s063 bigint, s064 bigint, s065 bigint, s066 bigint, s067 bigint, s068 bigint, s069 bigint, 
	            s070 bigint, s071 bigint, s072 bigint, s073 bigint, s074 bigint, s075 bigint, s076 bigint, s077 bigint, s078 bigint, s079 bigint, 
	            s080 bigint, s081 bigint, s082 bigint, s083 bigint, s084 bigint, s085 bigint, s086 bigint, s087 bigint, s088 bigint, s089 bigint, 
	            s090 bigint, s091 bigint, s092 bigint, s093 bigint, s094 bigint, s095 bigint, s096 bigint, s097 bigint, s098 bigint, s099 bigint, 
	            s100 bigint, s101 bigint, s102 bigint, s103 bigint, s104 bigint, s105 bigint, s106 bigint, s107 bigint, s108 bigint, s109 bigint, 
	            s110 bigint, s111 bigint, s112 bigint, s113 bigint, s114 bigint, s115 bigint, s116 bigint, s117 bigint, s118 bigint, s119 bigint, 
	            s120 bigint
            )
            with encryption
            as
            begin

            --workaround, sql2005 does not support table variables
            declare @driver_list_all table (actuator bigint)
            declare @i int, @nexti int
            set @i = 0;
            set @nexti = charindex('','',@driver_filter,@i+1)
            while(@nexti > 0)
            begin
	            insert into @driver_list_all (actuator) values ( cast(substring(@driver_filter, @i+1, @nexti-@i-1) as bigint))
	            set @i = @nexti;
	            set @nexti = charindex('','',@driver_filter,@i+1)
            end
            insert into @driver_list_all (actuator) values ( cast(substring(@driver_filter, @i+1, 20) as bigint))
            --select * from  @driver_list_all
            declare @driver_list table (actuator bigint)
            insert into @driver_list (actuator) select distinct actuator from @driver_list_all
            --select * from  @driver_list

            --intermediate prefiltered speed table
            declare @speeds table (
            actuator bigint not null,
            speed tinyint not null, 
            seconds int not null,
            primary key (actuator,speed))

            insert into @speeds (actuator,speed,seconds)
	            select d.actuator,s.speed,s.seconds from @driver_list d 
		            inner join t_driver_speeds_loaded sl on sl.actuator = d.actuator
		            inner join t_driver_speeds s on s.id = sl.id
		            where sl.from_date = @from_date and sl.to_date = @to_date

            declare @speed_summaries table
            (
	            actuator bigint,
	            total bigint,
	            above1 bigint,
	            above2 bigint,
	            above3 bigint,
	            peak tinyint
            )
            insert into @speed_summaries
            select actuator,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.actuator = p.actuator),0) as total,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.speed > @above_limit1 and u1.actuator = p.actuator),0) as above1,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.speed > @above_limit2 and u1.actuator = p.actuator),0) as above2,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.speed > @above_limit3 and u1.actuator = p.actuator),0) as above3,
	            coalesce((select max(u1.speed) from @speeds u1 where u1.actuator = p.actuator),0) as peak
            from @driver_list p

            insert into @speed_frequencies
            select p.actuator, p.speed, sum(cast(p.seconds as bigint)) as duration,
	            sp.total, sp.above1, sp.above2, sp.above3, sp.peak,
	            0 as s000,0 as s001,0 as s002,0 as s003,0 as s004,0 as s005,0 as s006,0 as s007,0 as s008,0 as s009,
                0 as s010,0 as s011,0 as s012,0 as s013,0 as s014,0 as s015,0 as s016,0 as s017,0 as s018,0 as s019,
	            0 as s020,0 as s021,0 as s022,0 as s023,0 as s024,0 as s025,0 as s026,0 as s027,0 as s028,0 as s029,
                0 as s030,0 as s031,0 as s032,0 as s033,0 as s034,0 as s035,0 as s036,0 as s037,0 as s038,0 as s039,
	            0 as s040,0 as s041,0 as s042,0 as s043,0 as s044,0 as s045,0 as s046,0 as s047,0 as s048,0 as s049,
                0 as s050,0 as s051,0 as s052,0 as s053,0 as s054,0 as s055,0 as s056,0 as s057,0 as s058,0 as s059,
	            0 as s060,0 as s061,0 as s062,0 as s063,0 as s064,0 as s065,0 as s066,0 as s067,0 as s068,0 as s069,
                0 as s070,0 as s071,0 as s072,0 as s073,0 as s074,0 as s075,0 as s076,0 as s077,0 as s078,0 as s079,
	            0 as s080,0 as s081,0 as s082,0 as s083,0 as s084,0 as s085,0 as s086,0 as s087,0 as s088,0 as s089,
                0 as s090,0 as s091,0 as s092,0 as s093,0 as s094,0 as s095,0 as s096,0 as s097,0 as s098,0 as s099,

	            0 as s100,0 as s101,0 as s102,0 as s103,0 as s104,0 as s105,0 as s106,0 as s107,0 as s108,0 as s109,
                0 as s110,0 as s111,0 as s112,0 as s113,0 as s114,0 as s115,0 as s116,0 as s117,0 as s118,0 as s119,
	            0 as s120
            from @speeds p inner join @speed_summaries sp on sp.actuator = p.actuator
            where p.speed > @above_limit1 and p.speed <= @above_limit3
            group by p.actuator,p.speed,sp.total, sp.above1, sp.above2, sp.above3, sp.peak
            union
            -- pivot, one count column for each speed value (0-255)
            -- + user configurable above speed counter values
            --insert into @speed_frequencies -- same order!
            select pvt.actuator,0 as speed,0 as duration,
	            sp.total, sp.above1, sp.above2, sp.above3, sp.peak,
	            [000] as s000,[001] as s001,[002] as s002,[003] as s003,[004] as s004,[005] as s005,[006] as s006,[007] as s007,[008] as s008,[009] as s009,
                [010] as s010,[011] as s011,[012] as s012,[013] as s013,[014] as s014,[015] as s015,[016] as s016,[017] as s017,[018] as s018,[019] as s019,
	            [020] as s020,[021] as s021,[022] as s022,[023] as s023,[024] as s024,[025] as s025,[026] as s026,[027] as s027,[028] as s028,[029] as s029,
                [030] as s030,[031] as s031,[032] as s032,[033] as s033,[034] as s034,[035] as s035,[036] as s036,[037] as s037,[038] as s038,[039] as s039,
	            [040] as s040,[041] as s041,[042] as s042,[043] as s043,[044] as s044,[045] as s045,[046] as s046,[047] as s047,[048] as s048,[049] as s049,
                [050] as s050,[051] as s051,[052] as s052,[053] as s053,[054] as s054,[055] as s055,[056] as s056,[057] as s057,[058] as s058,[059] as s059,
	            [060] as s060,[061] as s061,[062] as s062,[063] as s063,[064] as s064,[065] as s065,[066] as s066,[067] as s067,[068] as s068,[069] as s069,
                [070] as s070,[071] as s071,[072] as s072,[073] as s073,[074] as s074,[075] as s075,[076] as s076,[077] as s077,[078] as s078,[079] as s079,
	            [080] as s080,[081] as s081,[082] as s082,[083] as s083,[084] as s084,[085] as s085,[086] as s086,[087] as s087,[088] as s088,[089] as s089,
                [090] as s090,[091] as s091,[092] as s092,[093] as s093,[094] as s094,[095] as s095,[096] as s096,[097] as s097,[098] as s098,[099] as s099,

	            [100] as s100,[101] as s101,[102] as s102,[103] as s103,[104] as s104,[105] as s105,[106] as s106,[107] as s107,[108] as s108,[109] as s109,
                [110] as s110,[111] as s111,[112] as s112,[113] as s113,[114] as s114,[115] as s115,[116] as s116,[117] as s117,[118] as s118,[119] as s119,
	            [120] as s120
            from (
	            select actuator, speed, cast(seconds as bigint) as duration from @speeds
            ) as p
            pivot (sum(duration) for speed in (
	            [000],[001],[002],[003],[004],[005],[006],[007],[008],[009],
                [010],[011],[012],[013],[014],[015],[016],[017],[018],[019],
	            [020],[021],[022],[023],[024],[025],[026],[027],[028],[029],
                [030],[031],[032],[033],[034],[035],[036],[037],[038],[039],
	            [040],[041],[042],[043],[044],[045],[046],[047],[048],[049],
                [050],[051],[052],[053],[054],[055],[056],[057],[058],[059],
	            [060],[061],[062],[063],[064],[065],[066],[067],[068],[069],
                [070],[071],[072],[073],[074],[075],[076],[077],[078],[079],
	            [080],[081],[082],[083],[084],[085],[086],[087],[088],[089],
                [090],[091],[092],[093],[094],[095],[096],[097],[098],[099],

	            [100],[101],[102],[103],[104],[105],[106],[107],[108],[109],
                [110],[111],[112],[113],[114],[115],[116],[117],[118],[119],
	            [120]
	            )
            ) as pvt inner join @speed_summaries sp on sp.actuator = pvt.actuator
            return
            end
            ' 
            END

        ",
					   @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[f_speed_distribution_summary]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
            BEGIN
            execute dbo.sp_executesql @statement = N'
            CREATE FUNCTION [f_speed_distribution_summary]
            (
	            @driver_filter varchar(max),
	            @from_date datetime,
	            @to_date datetime,
	            @above_limit1 tinyint,
	            @above_limit2 tinyint,
	            @above_limit3 tinyint
            )
            returns @speed_frequencies table
            --declare @speed_frequencies table
            (
	            actuator bigint,
	            total bigint,
	            above1 bigint,
	            above2 bigint,
	            above3 bigint,
	            peak tinyint
            )
            with encryption
            as
            begin

            --workaround, sql2005 does not support table variables
            declare @driver_list_all table (actuator bigint)
            declare @i int, @nexti int
            set @i = 0;
            set @nexti = charindex('','',@driver_filter,@i+1)
            while(@nexti > 0)
            begin
	            insert into @driver_list_all (actuator) values ( cast(substring(@driver_filter, @i+1, @nexti-@i-1) as bigint))
	            set @i = @nexti;
	            set @nexti = charindex('','',@driver_filter,@i+1)
            end
            insert into @driver_list_all (actuator) values ( cast(substring(@driver_filter, @i+1, 20) as bigint))
            --select * from  @driver_list_all
            declare @driver_list table (actuator bigint)
            insert into @driver_list (actuator) select distinct actuator from @driver_list_all
            --select * from  @driver_list

            --intermediate prefiltered speed table
            declare @speeds table (
            actuator bigint not null,
            speed tinyint not null, 
            seconds int not null,
            primary key (actuator,speed))

            insert into @speeds (actuator,speed,seconds)
	            select d.actuator,s.speed,s.seconds from @driver_list d 
		            inner join t_driver_speeds_loaded sl on sl.actuator = d.actuator
		            inner join t_driver_speeds s on s.id = sl.id
		            where sl.from_date = @from_date and sl.to_date = @to_date

            -- summaries + user configurable above speed counter values
            insert into @speed_frequencies -- same order!
            select p.actuator,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.actuator = p.actuator),0) as total,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.speed > @above_limit1 and u1.actuator = p.actuator),0) as above1,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.speed > @above_limit2 and u1.actuator = p.actuator),0) as above2,
	            coalesce((select sum(cast(seconds as bigint)) from @speeds u1 where u1.speed > @above_limit3 and u1.actuator = p.actuator),0) as above3,
	            coalesce((select max(u1.speed) from @speeds u1 where u1.actuator = p.actuator),0) as peak
            from @driver_list as p --group by p.actuator
            --select * from @speed_frequencies
            return
            end
            ' 
            END
        "
				   };
		}

        /// <summary>
        /// Runs the scripts in array order on one command. The first script that fails throws, and
        /// the scripts after it are not run, while the objects already created stay in place.
        /// </summary>
        /// <summary>
        /// Drops the one function name and creates it from its script (the scripts that name it in
        /// brackets), as the upgrader re-creates each function after its steps.
        /// </summary>
        internal static void Create(SqlCommand sqlCommand, string name, string assemblyName)
        {
            // Drops the function first so that its script's IF NOT EXISTS guard passes and the
            // function is rebuilt from the current text. Without the drop, the existing definition
            // would be kept. The command's connection must already be open, and this method does
            // not dispose the command.
            sqlCommand.CommandText = "IF OBJECT_ID(N'[" + name + "]') IS NOT NULL DROP FUNCTION [" + name + "]";
            sqlCommand.ExecuteNonQuery();
            // The array is rebuilt with the given assembly name on each call, so a CLR-bound
            // function is re-created against that assembly.
            foreach (string sqlScript in GetSqlScripts(assemblyName))
            {
                // The match includes both brackets. So f_speed_distribution selects only its own
                // script and not the one for f_speed_distribution_summary, whose bracketed name
                // differs. A name that no script contains is dropped and not re-created.
                if (sqlScript.Contains("[" + name + "]"))
                {
                    sqlCommand.CommandText = sqlScript;
                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Called with the assembly name chosen for the server, after that assembly has been
        /// loaded. Objects that already exist are skipped by each script's own guard, so this
        /// overload never replaces a definition.
        /// </summary>
        internal static void Create(SqlConnection sqlConnection, string assemblyName)
		{
			// One command is reused for every script and is disposed at the end, including when a
			// script throws.
			using (SqlCommand sqlCommand = sqlConnection.CreateCommand())
			{
				foreach (string sqlScript in GetSqlScripts(assemblyName))
				{
					// Each array element is sent as one batch with no GO separators. That is why
					// the CREATE statements inside the guards go through sp_executesql.
					sqlCommand.CommandText = sqlScript;
					sqlCommand.ExecuteNonQuery();
				}
			}
		}
    }
}
