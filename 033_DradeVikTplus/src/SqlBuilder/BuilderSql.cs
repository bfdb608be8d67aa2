/*
 * Builds T-SQL command text for a per-user tree of groups, drivers, vehicles, cards and units, for
 * job results, uploaded-file and reference lists, an active-driver count, user group assignments
 * and driver details. No method runs a query. Each one returns a new string, and the caller must
 * supply every @parameter named in that text. GetGroupTreeView, GetReferenceList and
 * getDriverDetailsList also build part of the text from their arguments, either as extra WHERE
 * fragments or as IN lists. The class keeps no state, so the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DradeVik.Tplus.SqlBuilder
{
    /// <summary>
    /// Stateless holder of SQL builders. No member reads or writes shared fields.
    /// </summary>
    internal static class BuilderSql
    {
        internal static string GetGroupTreeView(bool showInactive, bool showWithoutData)
		{
            // Drivers and vehicles are first staged in #resultD and #resultV. Card rows
            // (#resultDC) and unit rows (#resultVU) are then built by joining those staging
            // tables, so each card or unit takes its parent's string id as pid; those staging
            // steps must stay in this order. Driver cards whose identification starts with DUMM,
            // TIME or CTIC are skipped. Card and unit icons become DK or VK when the
            // identification starts with TACHO. A driver or vehicle name whose text starts with '?
            // ' gets type DN or VN. An end date after year 2100 is left out of the name.
            string ret = @"
-- id - string id, because companyCard id is string and for tree we need to use unique id e.g. GG#1 for group with id 1, DD#1 for driver with id 1
--    - GG# group, GD#, GV#, GC# artificial group for drivers, vehicles, companyCards, DD# driver, DL# driverLinked, VV vehicle, VL vehicleLinked, CC companyCard, DC driverCard, VT vehicleTacho
-- rid - real bigint Id
-- pid - parent id
-- rpid - real parent id for remapping - we group drivers and vehicles in artificial groups
-- type - for driver and vehicle empty, 'new', 'linked'
-- icon - used as type and to calculate web icon. Shortcutted to reduce transfer.

CREATE TABLE #result (
	[id] nvarchar(30),
	[rid] bigint,
	[pid] nvarchar(30),
	[rpid] nvarchar(30),
	[name] nvarchar(500),
	[type] nvarchar(6),
	[icon] nvarchar(32),
	[is_activ] bit,
	[hasChild] bit,
	[hasData] bit,
	[outOfLic] bit,
	[dataLic] bit,
	[dCount] int,
	[vCount] int,
	[cCount] int,
	[parentlist] varchar(500),
	[fullpath] varchar(500)
)

SELECT * INTO #resultD FROM #result
SELECT * INTO #resultV FROM #result
SELECT * INTO #resultDC FROM #result
SELECT * INTO #resultVU FROM #result

-- Driver nodes to #resultD
INSERT INTO #resultD ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		 CASE WHEN d.[link_access] = 0 THEN 'DL#' ELSE 'DD#' END + CAST(d.[ix_driver] as nvarchar)
		,d.[ix_driver]
		,'GD#' + CAST(d.[ix_group] as nvarchar)
		,'GG#' + CAST(d.[ix_group] as nvarchar)
		,LTRIM(RTRIM(ISNULL(d.[surname],'') + ' ' + ISNULL(d.[fname],'')))
			+ CASE WHEN ISNULL(d.[id_personal],'') = '' THEN '' ELSE ' ['+ d.[id_personal] +']' END
			+ CASE WHEN d.[date_end] > '21000101' THEN '' ELSE ' - ' + FORMAT(d.[date_end], 'd', @dateFormatCulture) END
			--+ CASE WHEN (SELECT ISNULL(SUM([refcount]), 0) FROM [t_actuators_ids] with (nolock) WHERE [actuator] = d.[ix_driver]) > 0 THEN '' ELSE ' ***' END
		,CASE WHEN d.[link_access] = 0 THEN 'DL' ELSE CASE WHEN CHARINDEX('? ', ISNULL(d.[surname],'')) = 1 THEN 'DN' ELSE '' END END
		,'DD'
		,d.[is_activ]
		,0
		,CAST(COALESCE((SELECT ISNULL(SUM([refcount]), 0) FROM [t_actuators_ids] with (nolock) WHERE [actuator] = d.[ix_driver]), 0) AS BIT) AS [hasData]
		,CASE WHEN d.[is_activ] = 0 THEN 0 ELSE CAST(ISNULL(dle.actuator, 0) AS BIT) END AS [outOfLic]
        ,CAST(ISNULL(dle.actuator, 0) AS BIT) AS [dataLic]
		,0
		,0
		,0
		,d.[parentlist]
		,d.[fullpath]
	FROM
		[v_drivers_tree] as d with (nolock)
		LEFT JOIN (
			SELECT 
				a.[actuator]
			FROM
				[t_actuators_ids] AS a
				INNER JOIN [t_references] AS r 
					ON a.[ix_identification] = r.[source_id]
			WHERE 
				ISNULL(a.lastCollectionDateTime, '19900101') >= '19900101'
				AND r.[collection_dtime] > @lastEventFromDriverCard
			GROUP BY
				a.[actuator]
			HAVING
				SUM(a.[refcount]) > 0 
		) AS dle
			ON d.[ix_driver] = dle.[actuator]
	WHERE
		d.[ix_user] = @userId" + (!showInactive ? " AND d.[is_activ] = 1" : "") + (!showWithoutData ? " AND (SELECT ISNULL(SUM([refcount]), 0) FROM [t_actuators_ids] with (nolock) WHERE [actuator] = d.[ix_driver]) > 0" : "") + @"
CREATE NONCLUSTERED INDEX resultD_rid ON #resultD([rid]);

-- Vehicle nodes to #resultV
INSERT INTO #resultV ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		CASE WHEN v.[link_access] = 0 THEN 'VL#' ELSE 'VV#' END + CAST(v.[ix_vehicle] as nvarchar)
		,v.[ix_vehicle]
		,'GV#' + CAST(v.[ix_group] as nvarchar)
		,'GG#' + CAST(v.[ix_group] as nvarchar)
		,ISNULL(v.[label],'')
			+ CASE WHEN ISNULL(v.[id_fleetnr],'') = '' THEN '' ELSE ' ['+ v.[id_fleetnr] +']' END
			+ CASE WHEN v.[date_end] > '21000101' THEN '' ELSE ' - ' + FORMAT(v.[date_end], 'd', @dateFormatCulture) END
			--+ CASE WHEN (SELECT ISNULL(SUM([hasref]), 0) FROM [t_evntsources_ids] with (nolock) WHERE [eventsource] = v.[ix_vehicle]) > 0 THEN '' ELSE ' ***' END
		,CASE WHEN v.[link_access] = 0 THEN 'VL' ELSE CASE WHEN CHARINDEX('? ', ISNULL(v.[label], '')) = 1 THEN 'VN' ELSE '' END END
		,'VV'
		,v.[is_activ]
		,0
		,CAST(COALESCE((SELECT ISNULL(SUM([hasref]), 0) FROM [t_evntsources_ids] with (nolock) WHERE [eventsource] = v.[ix_vehicle]), 0) AS BIT) AS [hasData]
		,0
		,0
		,0
		,0
		,0
		,v.[parentlist]
		,v.[fullpath]
	FROM
		[v_vehicles_tree] as v with (nolock)
	WHERE
		v.[ix_user] = @userId" + (!showInactive ? " AND v.[is_activ] = 1" : "") + (!showWithoutData ? " AND (SELECT ISNULL(SUM([hasref]), 0) FROM [t_evntsources_ids] with (nolock) WHERE [eventsource] = v.[ix_vehicle]) > 0" : "") + @"
CREATE NONCLUSTERED INDEX resultV_rid ON #resultV([rid]);

IF @onlyGroup = 0 AND @forReport = 0 AND @forExport = 0
BEGIN
-- DriverCard nodes to #resultDC
INSERT INTO #resultDC ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		'DC#' + CAST(ai.[id] as nvarchar)
		,ai.[id]
		,r.[id]
		,r.[id]
		,ISNULL(ai.[id_name],'')
			-- valid date range
			+ CASE WHEN ai.[validfrom] < '20000101' 
			THEN ''
			ELSE
				' (' 
				+ FORMAT(ai.[validfrom], 'd', @dateFormatCulture)
				+ ' - '
				+ CASE WHEN ai.[validuntil] > '22000101' THEN '' ELSE FORMAT(ai.[validuntil], 'd', @dateFormatCulture) END
				+ ')'
			END
			-- card number in new line
			+ '<br>[' + ai.[ix_identification] + ']'
		,''
		,CASE WHEN ai.[ix_identification] LIKE 'TACHO%' THEN 'DK' ELSE 'DC' END
		,1
		,0
		,1
		,0
		,0
		,0
		,0
		,0
		,''
		,''
	FROM
		#resultD as r
		INNER JOIN [t_actuators_ids] as ai with (nolock) on r.[rid] = ai.[actuator]
    WHERE
        substring(ai.[ix_identification], 1, 4) NOT IN ('DUMM', 'TIME', 'CTIC')

-- VehicleUnit nodes to #resultVU
INSERT INTO #resultVU ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		'VT#' + CAST(ei.[id] as nvarchar)
		,ei.[id]
		,r.[id]
		,r.[id]
		,ei.[ix_identification]
		,''
		,CASE WHEN ei.[ix_identification] LIKE 'TACHO%' THEN 'VK' ELSE 'VT' END
		,1
		,0
		,1
		,0
		,0
		,0
		,0
		,0
		,''
		,''
	FROM
		#resultV as r
		INNER JOIN [t_evntsources_ids] as ei with (nolock) on r.[rid] = ei.[eventsource]
END	

-- Group nodes
INSERT INTO #result([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		'GG#' + CAST(g.[ix_group] as nvarchar)
		,g.[ix_group]
		,CASE WHEN g.[ix_group] = 0 THEN null ELSE 'GG#' + CAST(g.[parent] as nvarchar) END
		,CASE WHEN g.[ix_group] = 0 THEN null ELSE 'GG#' + CAST(g.[parent] as nvarchar) END
		,g.[name]
		,''
		,'GG'
		,1
		,0
		,1
		,1
		,0
		,0
		,0
		,0
		,g.[parentlist]
		,g.[fullpath]
	FROM 
		[v_groups_tree] as g with (nolock)
	WHERE
		g.[ix_user] = 0

UPDATE #result
SET [outOfLic] = 0
WHERE EXISTS (
	SELECT 1
	FROM 
		[v_groups_tree] as g with (nolock)
	WHERE
		g.[ix_user] = @userId and g.ix_group = #result.rid
)

-- GroupDrivers artificial nodes
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		'GD#' + CAST(g.[ix_group] as nvarchar)
		,g.[ix_group]
		,'GG#' + CAST(g.[ix_group] as nvarchar)
		,'GG#' + CAST(g.[ix_group] as nvarchar)
		,@driverStr
		,''
		,'GD'
		,1
		,0
		,1
		,0
		,0
		,0
		,0
		,0
		,g.[parentlist]
		,g.[fullpath]
	FROM 
		[v_groups_tree] as g with (nolock)
	WHERE
		g.[ix_user] = @userId

-- Driver nodes to #result
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	          SELECT [id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath] FROM #resultD

-- GroupVehicles artificial nodes
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		'GV#' + CAST(g.[ix_group] as nvarchar)
		,g.[ix_group]
		,'GG#' + CAST(g.[ix_group] as nvarchar)
		,'GG#' + CAST(g.[ix_group] as nvarchar)
		,@vehicleStr
		,''
		,'GV'
		,1
		,0
		,1
		,0
		,0
		,0
		,0
		,0
		,g.[parentlist]
		,g.[fullpath]
	FROM 
		[v_groups_tree] as g with (nolock)
	WHERE
		g.[ix_user] = @userId

-- Vehicle nodes to #result
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	          SELECT [id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath] FROM #resultV

IF @onlyGroup = 0 AND @forReport = 0 AND @forExport = 0
BEGIN
-- DriverCard nodes to #result
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	          SELECT [id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath] FROM #resultDC

-- VehicleUnit nodes to #result
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	          SELECT [id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath] FROM #resultVU
END

IF @onlyGroup = 0 AND @forReport = 0
BEGIN
-- GroupCompanyCards artificial nodes
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		'GC#' + CAST(g.[ix_group] as nvarchar)
		,g.[ix_group]
		,'GG#' + CAST(g.[ix_group] as nvarchar)
		,'GG#' + CAST(g.[ix_group] as nvarchar)
		,@companyStr
		,''
		,'GC'
		,1
		,0
		,1
		,0
		,0
		,0
		,0
		,0
		,g.[parentlist]
		,g.[fullpath]
	FROM 
		[v_groups_tree] as g with (nolock)
	WHERE
		g.[ix_user] = @userId

-- CompanyCard nodes
INSERT INTO #result ([id],[rid],[pid],[rpid],[name],[type],[icon],[is_activ],[hasChild],[hasData],[outOfLic],[dataLic],[dCount],[vCount],[cCount],[parentlist],[fullpath])
	SELECT DISTINCT
		'CC#'+ LTRIM(RTRIM(ISNULL(cc.[ix_identification],'')))
		,-1
		,'GC#' + CAST(cc.[groupid] as nvarchar)
		,'GG#' + CAST(cc.[groupid] as nvarchar)
		,cc.label
		,''
		,'CC'
		,cc.[is_activ]
		,0
		,1
		,0
		,0
		,0
		,0
		,0
		,cc.[parentlist]
		,cc.[fullpath]
	FROM
		[v_company_cards_tree] as cc with (nolock)
	WHERE
		cc.[ix_user] = @userId " + (!showInactive ? " AND cc.[is_activ] = 1" : "") + @" AND @onlyGroup = 0 AND @forReport = 0
END

CREATE NONCLUSTERED INDEX result_icon ON #result([icon]);

-- calculate drivers, vehicles count for group to put counts into group name
UPDATE pV
SET
	 pV.[dCount] = (SELECT ISNULL(COUNT(DISTINCT r.[rid]), 0) FROM #result as r WHERE r.[icon]='DD' AND r.[parentlist] LIKE pV.[parentlist] + '%')
	,pV.[vCount] = (SELECT ISNULL(COUNT(DISTINCT r.[rid]), 0) FROM #result as r WHERE r.[icon]='VV' AND r.[parentlist] LIKE pV.[parentlist] + '%')
	,pV.[cCount] = (SELECT ISNULL(COUNT(DISTINCT r.[rid]), 0) FROM #result as r WHERE r.[icon]='CC' AND r.[parentlist] LIKE pV.[parentlist] + '%')
FROM #result as pV
WHERE pV.[icon] = 'GG'

UPDATE pV
SET 
	pV.[name] = pV.[name] + ' (' + CAST(pV.[dCount] as nvarchar) + ',' + CAST(pV.[vCount] as nvarchar) + ')'
FROM #result as pV
WHERE pV.[icon] = 'GG'

UPDATE pV
SET 
	pV.[name] = pV.[name] + ' (' + CAST((SELECT ISNULL(COUNT(dc.[icon]), 0) FROM #result as dc WHERE dc.[icon]='DD' AND dc.[pid] = pV.[id]) as nvarchar) + ',0)'
FROM #result as pV
WHERE pV.[icon] = 'GD'

UPDATE pV
SET 
	pV.[name] = pV.[name] + ' (0,' + CAST((SELECT ISNULL(COUNT(dc.[icon]), 0) FROM #result as dc WHERE dc.[icon]='VV' AND dc.[pid] = pV.[id]) as nvarchar) + ')'
FROM #result as pV
WHERE pV.[icon] = 'GV'

IF @onlyGroup = 0
BEGIN
	-- calculate real hasChild - has children or group has drivers, vehicles, companyCards
	UPDATE pV SET pV.[hasChild] = 1
	FROM #result as pV
	WHERE EXISTS (SELECT 1 FROM #result as chV WHERE chV.[pid] = pV.[id])
	-- remove empty artificial nodes - drivers, vehicles, company cards
	DELETE FROM #result
	WHERE [icon] IN ('GD', 'GV', 'GC') AND [hasChild] = 0
	-- calculate real hasChild - has children or group has drivers, vehicles, companyCards
	UPDATE pV SET pV.[hasChild] = 0
	FROM #result as pV
	WHERE NOT EXISTS (SELECT 1 FROM #result as chV WHERE chV.[pid] = pV.[id])
END
ELSE
BEGIN
	DELETE FROM #result
	WHERE [icon] <> 'GG'
	-- calculate real hasChild - has children group
	UPDATE pV SET pV.[hasChild] = 1
	FROM #result as pV
	WHERE pV.[icon] = 'GG' AND EXISTS (SELECT 1 FROM #result as chV WHERE chV.[pid] = pV.[id] AND chV.[icon] = 'GG' )
END

-- update drivers which are ou of web license
UPDATE dOutLic
SET dOutLic.[outOfLic] = 0
FROM
(
    SELECT TOP(@numberOfDrivers) * FROM #result
	WHERE [icon]='DD' AND [outOfLic] = 1
    ORDER BY [rid] ASC
) dOutLic


DELETE FROM #result
where 
	icon = 'GG'
	AND NOT (outOfLic = 0 OR (outOfLic = 1 and hasChild = 1)) 

UPDATE #result
SET pid = 'GG#0'
WHERE 
	icon = 'GG'
    AND pid in (
	SELECT id 
	FROM #result
	WHERE id <> 'GG#0' and outOfLic = 1
)

DELETE FROM #result
WHERE
	icon = 'GG'
    AND id <> 'GG#0' and outOfLic = 1


-- final select	
SELECT
	[id]
	,[pid]
	,[name] + CASE WHEN [hasData] = 1 THEN '' ELSE ' ***'END AS [name]
	,CASE WHEN [type] = '' THEN [icon] ELSE [type] END + CAST([is_activ] as CHAR(1)) as [icon]
	,[hasChild]
	,[outOfLic]
	,[dataLic]
	,[parentlist]
	,[fullpath]
FROM #result
ORDER BY [parentlist]";

            // Before the final select, the lowest @numberOfDrivers DD rows by rid that have
            // outOfLic = 1 get it reset to 0. Invisible groups with no children are deleted.
            // Children of other invisible groups are re-parented to GG#0, and those groups are
            // deleted. The output name gets " ***" when hasData is 0. The output icon is type, or
            // icon when type is empty, plus the is_activ digit: an active linked driver gives DL1,
            // an inactive plain vehicle gives VV0.
            return ret;
        }

        public static string GetJobResults()
		{
            // result_object is replaced by NULL or a small binary marker, so the list never
            // carries the stored result. Callers can only tell whether one exists, and must use
            // GetJobResult to read it.
            var result = @"
SELECT
    [Id],[creation_date],[comment],[reportid],[adhocjob_object],[ix_user],[CustomerDatabaseId],[OriginSource],[OutputType],[RecipientList],[SummaryInfo],[SummaryRead],[ExportDate],[GroupId],
    CASE WHEN [result_object] IS NULL THEN NULL ELSE cast(1 as varbinary) END as [result_object]
FROM [t_job_results] as tjr
WHERE
    (
    @originSource = 1 AND [ix_user] = @ix_user
    OR
    @originSource = 2
    OR
    @originSource = 3
        AND
            EXISTS
            (
                SELECT 1 
                FROM v_groups_tree as vgt
                WHERE vgt.ix_user = @ix_user AND (vgt.[ix_group] = tjr.GroupId OR vgt.[ix_group] = ISNULL(tjr.GroupId, vgt.[ix_group]) AND tjr.creation_date < '20240510')
            )
    )
    AND [OriginSource] = @originSource
    AND [CustomerDatabaseId] = @CustomerDatabaseId
    AND (@showAllFiles = 1 OR [creation_date] BETWEEN @startDate AND @endDate)";

            return result;

        }

        public static string GetJobResult()
		{
            return @"
SELECT [Id],[creation_date],[comment],[result_object],[reportid],[adhocjob_object],[ix_user],[CustomerDatabaseId],[OriginSource],[OutputType],[RecipientList],[SummaryInfo],[SummaryRead],[ExportDate], [GroupId]
FROM [t_job_results]
WHERE [Id] = @id;";
        }

        public static string DeleteJobResult()
		{
            return @"
DELETE FROM [t_job_results]
WHERE [Id] = @id;";
        }

        public static string UpdateJobResultRecipientList()
		{
            return @"
UPDATE [t_job_results]
SET [RecipientList] = @recipientList
WHERE [Id] = @id;";
        }

        public static string GetFileUploadData()
        {
            // Reference type 1 is joined through actuator identifications to drivers, 6 through
            // event-source identifications to vehicles, and 4 to company cards; those three
            // branches need parse_state = 2. Types 2, 3, 5, 7 and 9 use source_id as name and have
            // no parse_state filter. The outer a.id IS NOT NULL drops driver and vehicle rows
            // whose LEFT JOIN found no driver or vehicle, while the other branches set id to 0 and
            // pass. UNION also removes duplicate rows.
            return @"SELECT a.* FROM (
    SELECT
        RTRIM(LTRIM(RTRIM(LTRIM(ISNULL(d.surname, ''))) + ' ' + RTRIM(LTRIM(ISNULL(d.fname, ''))))) as displayName, d.ix_driver as id, a.ix_identification,
        d.fname, d.surname, a.id_name as name_card,
        NULL registrationNumber, NULL identificationNumber, NULL labeling,
        r.ix_reference, r.reftype, r.firstdtime, r.lastdtime, r.collection_dtime, r.validation_dtime,
		r.parse_state, r.validation_state, r.generation
    FROM [t_references] r LEFT JOIN [t_actuators_ids] a ON a.ix_identification = r.source_id LEFT JOIN [t_drivers] d ON d.ix_driver = a.actuator
    WHERE r.parse_state = 2 AND r.reftype = 1 AND (@showAllUsers = 1 OR ix_user = @userId) AND r.validation_dtime BETWEEN @startDate AND @endDate 
    UNION
    SELECT
        v.label as displayName, v.ix_vehicle as id, e.ix_identification,
        NULL fname, NULL surname, NULL name_card,
        e.ix_identification as registrationNumber, v.id_chassi as identificationNumber, v.label as labeling,
        r.ix_reference, r.reftype, r.firstdtime, r.lastdtime, r.collection_dtime, r.validation_dtime,
		r.parse_state, r.validation_state, r.generation
    FROM [t_references] r LEFT JOIN [t_evntsources_ids] e ON e.ix_identification = r.source_id LEFT JOIN [t_vehicles] v ON v.ix_vehicle = e.eventsource
    WHERE r.parse_state = 2 AND r.reftype = 6 AND (@showAllUsers = 1 OR ix_user = @userId) AND r.validation_dtime BETWEEN @startDate AND @endDate
    UNION
    SELECT
        c.label  as displayName, 0 as id, c.ix_identification,
        NULL fname, NULL surname, NULL name_card,
        NULL registrationNumber, NULL identificationNumber, NULL labeling,
        r.ix_reference, r.reftype, r.firstdtime, r.lastdtime, r.collection_dtime, r.validation_dtime,
		r.parse_state, r.validation_state, r.generation
    FROM [t_references] r LEFT JOIN [t_company_cards] c ON r.source_id = c.ix_identification
    WHERE r.parse_state = 2 AND r.reftype = 4 AND (@showAllUsers = 1 OR ix_user = @userId) AND r.validation_dtime BETWEEN @startDate AND @endDate
    UNION
    SELECT
        r.source_id as displayName, 0 as id, r.source_id as ix_identification,
        NULL fname, NULL surname, NULL name_card,
        NULL registrationNumber, NULL identificationNumber, NULL labeling,
        r.ix_reference, r.reftype, r.firstdtime, r.lastdtime, r.collection_dtime, r.validation_dtime,
		r.parse_state, r.validation_state, r.generation
    FROM [t_references] r
    WHERE r.reftype in (2, 3, 5, 7, 9) AND (@showAllUsers = 1 OR ix_user = @userId) AND r.validation_dtime BETWEEN @startDate AND @endDate 
) a
WHERE a.id is not null
ORDER BY a.validation_dtime";
        }

        public static string GetReferenceList(List<long> driverIds, List<long> vehicleIds, List<string> companyCardIds, bool sFile)
        {
            // Empty lists get a placeholder so every IN list has at least one value, since an
            // empty IN () is a syntax error. The placeholder is added to the caller's own list, so
            // the caller sees it afterwards.
            if (driverIds.Count == 0)
            {
                driverIds.Add(0);
            }
            if (vehicleIds.Count == 0)
            {
                vehicleIds.Add(0);
            }
            if (companyCardIds.Count == 0)
            {
                companyCardIds.Add(0.ToString());
            }

            // Numeric ids are formatted straight into the text. Card ids are wrapped in quotes
            // with embedded apostrophes doubled, and a null card id becomes ''. The vehicle branch
            // falls back to source_id for its name and identification when no vehicle or
            // event-source row joins.
            return @"SELECT a.* FROM (
    SELECT
        RTRIM(LTRIM(RTRIM(LTRIM(ISNULL(d.surname, ''))) + ' ' + RTRIM(LTRIM(ISNULL(d.fname, ''))))) as displayName, d.ix_driver as id, a.ix_identification,
        d.fname, d.surname, a.id_name as name_card,
        NULL registrationNumber, NULL identificationNumber, NULL labeling,
        r.source_id, r.ix_reference, r.reftype, r.firstdtime, r.lastdtime, r.collection_dtime, r.validation_dtime,
		r.parse_state, r.validation_state, r.generation
    FROM t_references r LEFT JOIN t_actuators_ids a ON a.ix_identification = r.source_id LEFT JOIN t_drivers d ON d.ix_driver = a.actuator
    WHERE
        r.data IS NOT NULL AND datalength(r.data) > 0 AND r.reftype = 1 AND ((r.lastdtime >= @startDate AND r.firstdtime < @endDate) OR (r.collection_dtime >= @startDate AND r.collection_dtime < @endDate)) AND d.ix_driver IN (" + string.Join(", ", driverIds.Select(d => string.Format("{0}", d))) + @")
    UNION
    SELECT
        COALESCE(v.label, r.source_id) as displayName, v.ix_vehicle as id, COALESCE(e.ix_identification, r.source_id),
        NULL fname, NULL surname, NULL name_card,
        e.ix_identification as registrationNumber, v.id_chassi as identificationNumber, v.label as labeling,
        r.source_id, r.ix_reference, r.reftype, r.firstdtime, r.lastdtime, r.collection_dtime, r.validation_dtime,
		r.parse_state, r.validation_state, r.generation
    FROM t_references r LEFT JOIN t_evntsources_ids e ON e.ix_identification = r.source_id LEFT JOIN t_vehicles v ON v.ix_vehicle = e.eventsource
    WHERE 
        r.data IS NOT NULL AND datalength(r.data) > 0 AND r.reftype IN (" + (sFile ? "6,9" : "6") + ") AND ((r.lastdtime >= @startDate AND r.firstdtime < @endDate) OR (r.collection_dtime >= @startDate AND r.collection_dtime < @endDate)) AND v.ix_vehicle IN (" + string.Join(", ", vehicleIds.Select(v => string.Format("{0}", v))) + @")
    UNION
    SELECT
        c.label  as displayName, 0 as id, c.ix_identification,
        NULL fname, NULL surname, NULL name_card,
        NULL registrationNumber, NULL identificationNumber, NULL labeling,
        r.source_id, r.ix_reference, r.reftype, r.firstdtime, r.lastdtime, r.collection_dtime, r.validation_dtime,
		r.parse_state, r.validation_state, r.generation
    FROM t_references r LEFT JOIN t_company_cards c ON r.source_id = c.ix_identification
    WHERE 
        r.data IS NOT NULL AND datalength(r.data) > 0 AND r.reftype = 4 AND c.ix_identification IN (" + string.Join(", ", companyCardIds.Select(c => "'" + (c ?? "").Replace("'", "''") + "'")) + @")
) a 
ORDER BY a.source_id, a.lastdtime desc";
        }

        public static string GetGetCountOfActiveDriversForWebSubscription()
		{
            return @"
SELECT
	COUNT(*)
FROM 
	[t_drivers] AS d
WHERE
	d.[is_activ] = 1
	AND
	EXISTS (
		SELECT 
			1 
		FROM
			[t_actuators_ids] AS a
			INNER JOIN [t_references] AS r 
				ON a.[ix_identification] = r.[source_id]
		WHERE 
			d.[ix_driver] = a.[actuator]
			AND ISNULL(a.lastCollectionDateTime, '19900101') >= '19900101'
			AND (r.[collection_dtime] > @lastEventFromDriverCard OR @doNotCheckTimeRange = 1)
		GROUP BY
			a.[ix_identification], r.[source_id]
		HAVING
			SUM(a.[refcount]) > 0 
	)";
        }


        /// <summary>
        /// Lists each user with ix_user above 1, with login, a comma-joined list of assigned group
        /// names and the name of new_group. A user with no t_user_group row, or a row with null
        /// groupid, is shown with group 0. Users whose new_group has no group row are dropped by
        /// the inner join. STRING_AGG sets no name order here.
        /// </summary>
        public static string GetUserAssignedGroupSql()
		{
            return @"
select
	u.ix_user, u.ulogin, STRING_AGG(g.name, ', ')  as gname, ng.name
from
	t_users as u
	LEFT join t_user_group as ug
		on u.ix_user = ug.userid
	LEFT join t_groups as g
		on ug.groupid = g.ix_group or ug.groupid is null and g.ix_group = 0
	INNER JOIN t_groups as ng
		on u.new_group = ng.ix_group
WHERE
	u.ix_user > 1
group by
	u.ulogin, u.ix_user, ng.name
order by
	u.ix_user";
        }

        /// <summary>
        /// When condition is null, it is built from ids. An empty list gives "where 1 = 0", which
        /// stays valid SQL and returns no rows. A non-null condition is used as given and ids are
        /// ignored, so it must bring its own WHERE keyword and leading space.
        /// </summary>
        internal static string getDriverDetailsList(List<long> ids, string condition = null)
        {

            if (condition == null)
                condition = ids.Count == 0 ? " where 1 = 0 " : " where ix_driver in (" + string.Join(",", ids) + ") ";


            // Each fragment starts and ends with spaces, so the appended pieces never run tokens
            // together.
            StringBuilder sql = new StringBuilder();
            sql.Append(" select ix_driver,is_activ, id_card, id_personal, tariffmodel,law,lang, name_card, locality, date_b, surname, fname, address1, countrycode, drvlicnr,drvlicissuer,drvlicexpiry,     ");
            sql.Append(" postalcode, mobile, phone, email, saldo_intern, saldo_vacation, comment, groupid,target_time,  date_start, date_end ,start_calculation, selfDriver                                            ");
            
            
            sql.Append(" from  t_drivers  ");
            // The condition goes last so that it directly follows the FROM clause.
            sql.Append(condition);
            return sql.ToString();
        }

    }
}
