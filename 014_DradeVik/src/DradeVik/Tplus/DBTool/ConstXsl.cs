/*
 * Holds XSLT 1.0 stylesheets as strings that turn an XML schema description into SQL DDL text for
 * SQL Server, Oracle and Access, with one create and one upgrade variant for each. Every
 * stylesheet reads table elements whose column children carry name, type and optional default or
 * autoinc attributes, plus uniqueKey and foreignKey elements whose ref has the form table#column.
 * Each root template emits all tables first, then all unique keys, then all foreign keys. That
 * order means every referenced table's CREATE or ADD comes before any constraint that points at
 * it. Each stylesheet has its own db_type template, which maps a .NET type name to a column type.
 * Its xsl:choose has no otherwise branch, so a type that is not listed produces an empty type
 * after the column name.
 */
using System;

namespace DradeVik.Tplus.DBTool
{
    /// <summary>
    /// Carries the stylesheets only as public static string fields; nothing here runs a transform,
    /// so a caller loads one of these strings as XSLT and applies it to the schema XML. In the SQL
    /// Server and Access foreign-key templates, dup counts earlier foreignKey siblings in the same
    /// table whose ref names the same target table. For example, a table Trip with refs Driver#id
    /// and then Driver#code gives fk_Driver_Trip, then dup 1 and fk_Driver_Trip_2. Because
    /// preceding-sibling is used, keys in other tables never add to the count. In every create
    /// script, columns are joined by a comma only while position() is below the column count. The
    /// primary constraint brings its own leading comma. An autoinc column also produces a separate
    /// tablename_count table holding one wide integer column with the same name.
    /// </summary>
    public class ConstXsl
    {
        /// <summary>
        /// Has an empty body and the class has no instance state, so every stylesheet is read
        /// straight from the type, for example ConstXsl.CREATE_ORACLE, without creating an object.
        /// </summary>
        public ConstXsl()
        {
        }

        //***********************************
        //创建数据库
        //***********************************
        public static string CREATE_MSSQL = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>
<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
  <xsl:output omit-xml-declaration=""yes""/>
  <!-- helpers template -->
<xsl:template name=""db_type"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
<xsl:param name=""sys_type"" />
<xsl:choose>
<xsl:when test=""$sys_type = 'System.Object'"">IMAGE</xsl:when>
<xsl:when test=""$sys_type = 'System.String'"">NTEXT</xsl:when>
<xsl:when test=""$sys_type = 'System.Boolean'"">BIT</xsl:when>
<!--<xsl:when test=""$sys_type = 'System.Int8'"">TINYINT</xsl:when>-->
<xsl:when test=""$sys_type = 'System.Int16'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int32'"">INTEGER</xsl:when>
<xsl:when test=""$sys_type = 'System.Int64'"">BIGINT</xsl:when>
<xsl:when test=""$sys_type = 'System.Single'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.Double'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.DateTime'"">DATETIME</xsl:when>
<xsl:when test=""$sys_type = 'System.Char[]'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'System.Byte[]'"">VARCHAR(30)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar3'"">VARCHAR(3)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar20'"">VARCHAR(20)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar50'"">VARCHAR(50)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar80'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar100'"">VARCHAR(100)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ReferenceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ActuatorTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.OrgTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ValidationStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.DBParsedStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.PrivilegeTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.TachographTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.DriverExtTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.SupplementModes'"">SMALLINT</xsl:when>
</xsl:choose>
</xsl:template>
  
  <xsl:template match=""/"">
    <xsl:apply-templates select=""//table""/>
    <xsl:apply-templates select=""//uniqueKey""/>
    <xsl:apply-templates select=""//foreignKey""/>
  </xsl:template>

  <xsl:template match=""table"">
    <xsl:variable name=""colsCount"" select=""count(column)""/>
    <xsl:variable name=""autoinc"" select=""count(column)""/>
CREATE TABLE <xsl:value-of select=""@name""/>
(
  <xsl:for-each select=""column"">
<xsl:value-of select=""@name""/>
<xsl:text> </xsl:text>
          <xsl:call-template name=""db_type"">
            <xsl:with-param name=""sys_type"">
              <xsl:value-of select=""@type""/>
            </xsl:with-param>
          </xsl:call-template>
          <xsl:if test=""@default""> DEFAULT <xsl:value-of select=""@default""/>
</xsl:if>
	<xsl:if test=""position() &lt; $colsCount"">,
</xsl:if>
    </xsl:for-each>
    <xsl:if test=""@primary"">,
      CONSTRAINT pk_<xsl:value-of select=""@name""/> PRIMARY KEY  (<xsl:value-of select=""@primary""/>)</xsl:if>
);
    <xsl:apply-templates select=""./column[@autoinc]""/>
    <!--<xsl:apply-templates select=""./column[@default]""/>-->
  </xsl:template>

  <!-- counters -->
  <xsl:template match=""//column[@autoinc]"">
CREATE TABLE <xsl:value-of select=""../@name""/>_count (<xsl:value-of select=""@name""/> BIGINT );
  </xsl:template>

  <!-- uniqueKey-->
  <xsl:template match=""uniqueKey"">
ALTER TABLE <xsl:value-of select=""../@name""/> ADD CONSTRAINT uk_<xsl:value-of select=""../@name""/>_<xsl:value-of select=""@column""/> UNIQUE (<xsl:value-of select=""@column""/>) ;
  </xsl:template>
  
  <!--foreignKeys -->
  <xsl:template match=""foreignKey"">
    <xsl:variable name=""dup"" select=""count(preceding-sibling::foreignKey[substring-before(@ref, '#') = substring-before(current()/@ref, '#')])""/>
ALTER TABLE <xsl:value-of select=""../@name""/> ADD CONSTRAINT fk_<xsl:value-of select=""substring-before(@ref, '#')""/>_<xsl:value-of select=""../@name""/><xsl:if test=""$dup &gt; 0"">_<xsl:value-of select=""$dup + 1""/></xsl:if>
   FOREIGN KEY (<xsl:value-of select=""@src""/>) REFERENCES <xsl:value-of select=""substring-before(@ref, '#')""/>(<xsl:value-of select=""substring-after(@ref, '#')""/>);
  </xsl:template>
  <!-- default values -->
  <xsl:template match=""//column[@default]"" priority=""0"">
 		ALTER TABLE <xsl:value-of select=""../@name""/>
 		 ALTER COLUMN <xsl:value-of select=""@name""/> DEFAULT <xsl:value-of select=""@default""/>;
 		
  </xsl:template>
</xsl:stylesheet>
";

        /// <summary>
        /// The Oracle create script differs from the SQL Server one in its type map and in how it
        /// names constraints. String maps to VARCHAR(180), Int64 and the counter column map to
        /// NUMBER(38), and DateTime maps to DATE. Any Default attribute on a column is not copied
        /// into the script. Varchar3 and Varchar100 map to VARCHAR(3) and VARCHAR(100). Unique and
        /// foreign keys are numbered by position() within the list of all keys of that kind in the
        /// document, not by column name. A uk_ or fk_ name therefore changes whenever a key is
        /// added or removed anywhere earlier in the document. Because fk_ names are built from the
        /// referenced table, never the source table, the position suffix is the only thing keeping
        /// two of them apart.
        /// </summary>
        public static string CREATE_ORACLE = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>
<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
  <xsl:output omit-xml-declaration=""yes""/>
  <!-- helpers template -->
<xsl:template name=""db_type"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
<xsl:param name=""sys_type"" />
<xsl:choose>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar3'"">VARCHAR(3)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar100'"">VARCHAR(100)</xsl:when>
<xsl:when test=""$sys_type = 'System.Object'"">BLOB</xsl:when>
<xsl:when test=""$sys_type = 'System.String'"">VARCHAR(180)</xsl:when>
<xsl:when test=""$sys_type = 'System.Boolean'"">NUMBER(1)</xsl:when>
<!--<xsl:when test=""$sys_type = 'System.Int8'"">TINYINT</xsl:when>-->
<xsl:when test=""$sys_type = 'System.Int16'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int32'"">INTEGER</xsl:when>
<xsl:when test=""$sys_type = 'System.Int64'"">NUMBER(38)</xsl:when>
<xsl:when test=""$sys_type = 'System.Single'"">BINARY_FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.Double'"">BINARY_DOUBLE</xsl:when>
<xsl:when test=""$sys_type = 'System.DateTime'"">DATE</xsl:when>
<xsl:when test=""$sys_type = 'System.Char[]'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'System.Byte[]'"">VARCHAR(30)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar20'"">VARCHAR(20)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar50'"">VARCHAR(50)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar80'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ReferenceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ActuatorTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.OrgTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ValidationStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.DBParsedStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.PrivilegeTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.TachographTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.DriverExtTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.SupplementModes'"">SMALLINT</xsl:when>
</xsl:choose>
</xsl:template>
   
  <xsl:template match=""/"">
    <xsl:apply-templates select=""//table""/>
    <xsl:apply-templates select=""//uniqueKey""/>
    <xsl:apply-templates select=""//foreignKey""/>
  </xsl:template>
  <xsl:template match=""table"">
    <xsl:variable name=""colsCount"" select=""count(column)""/>
    <xsl:variable name=""autoinc"" select=""count(column)""/>
CREATE TABLE <xsl:value-of select=""@name""/>
(
  <xsl:for-each select=""column"">
<xsl:value-of select=""@name""/>
<xsl:text> </xsl:text>
          <xsl:call-template name=""db_type"">
            <xsl:with-param name=""sys_type"">
              <xsl:value-of select=""@type""/>
            </xsl:with-param>
          </xsl:call-template>
<xsl:if test=""position() &lt; $colsCount"">,
  </xsl:if>
    </xsl:for-each>
    <xsl:if test=""@primary"">,
      CONSTRAINT pk_<xsl:value-of select=""@name""/> PRIMARY KEY  (<xsl:value-of select=""@primary""/>)</xsl:if>
);
    <xsl:apply-templates select=""./column[@autoinc]""/>
  </xsl:template>

  <!-- counters -->
  <xsl:template match=""//column[@autoinc]"">
CREATE TABLE <xsl:value-of select=""../@name""/>_count (<xsl:value-of select=""@name""/> NUMBER(38) );
  </xsl:template>

  <!-- uniqueKey-->
  <xsl:template match=""uniqueKey"">
ALTER TABLE <xsl:value-of select=""../@name""/> ADD CONSTRAINT
    uk_<xsl:value-of select=""../@name""/>_<xsl:value-of select=""position()""/>
    UNIQUE (<xsl:value-of select=""@column""/>) ;
  </xsl:template>
  
  <!--foreignKeys -->
  <xsl:template match=""foreignKey"">
ALTER TABLE <xsl:value-of select=""../@name""/> ADD CONSTRAINT
   fk_<xsl:value-of select=""substring-before(@ref, '#')""/>_<xsl:value-of select=""position()""/>
   FOREIGN KEY (<xsl:value-of select=""@src""/>) REFERENCES <xsl:value-of select=""substring-before(@ref, '#')""/>(<xsl:value-of select=""substring-after(@ref, '#')""/>);
  </xsl:template>
</xsl:stylesheet>";

        /// <summary>
        /// In the Access create script, Int32 maps to INTEGER4, Int64 and the counter column map to
        /// LONG, and both String and Byte[] map to TEXT. The last three enum types are written as
        /// SMALLINT, while the others are written as SHORT. Varchar3 and Varchar100 map to
        /// VARCHAR(3) and VARCHAR(100), and default values are not written.
        /// Unique keys are named uk_ followed by the column name only, without the table name. Two
        /// tables that both put a unique key on a column with the same name will therefore generate
        /// the same constraint name. Unlike the other stylesheets, output uses indent="yes". The
        /// closing vim comment sits after the root element; as a comment it is still well-formed
        /// XML and produces no output.
        /// </summary>
        public static string CREATE_MSACCESS = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>
<xsl:stylesheet version=""1.0"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
  <xsl:output omit-xml-declaration=""yes"" indent=""yes""/>
  <!-- helpers template -->
<xsl:template name=""db_type"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
<xsl:param name=""sys_type"" />
<xsl:choose>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar3'"">VARCHAR(3)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar100'"">VARCHAR(100)</xsl:when>
<xsl:when test=""$sys_type = 'System.Object'"">IMAGE</xsl:when>
<xsl:when test=""$sys_type = 'System.String'"">TEXT</xsl:when>
<xsl:when test=""$sys_type = 'System.Boolean'"">BIT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int16'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int32'"">INTEGER4</xsl:when>
<xsl:when test=""$sys_type = 'System.Int64'"">LONG</xsl:when>
<xsl:when test=""$sys_type = 'System.Single'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.Double'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.DateTime'"">DATETIME</xsl:when>
<xsl:when test=""$sys_type = 'System.Char[]'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'System.Byte[]'"">TEXT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar20'"">VARCHAR(20)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar50'"">VARCHAR(50)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar80'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ReferenceTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceSubtypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ActuatorTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.OrgTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSubtypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ValidationStates'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.DBParsedStates'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.PrivilegeTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.TachographTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.DriverExtTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.SupplementModes'"">SMALLINT</xsl:when>
</xsl:choose>
</xsl:template>

  <xsl:template match=""/"">
    <xsl:apply-templates select=""//table""/>
    <xsl:apply-templates select=""//uniqueKey""/>
    <xsl:apply-templates select=""//foreignKey""/>
  </xsl:template>
  
  <xsl:template match=""table"">
    <xsl:variable name=""colsCount"" select=""count(column)""/>
CREATE TABLE <xsl:value-of select=""@name""/> (
    <xsl:for-each select=""column"">
      <xsl:value-of select=""@name""/>
<xsl:text> </xsl:text>
      <xsl:call-template name=""db_type"">
        <xsl:with-param name=""sys_type"">
          <xsl:value-of select=""@type""/>
        </xsl:with-param>
      </xsl:call-template>
      <xsl:if test=""position() &lt; $colsCount"">,
      </xsl:if>
    </xsl:for-each>
    <xsl:if test=""@primary"">,
      CONSTRAINT pk_<xsl:value-of select=""@name""/> PRIMARY KEY(<xsl:value-of select=""@primary""/>)</xsl:if>
);<xsl:apply-templates select=""./column[@autoinc]""/>
  </xsl:template>
  
  <!-- counters -->
  <xsl:template match=""//column[@autoinc]"">
CREATE TABLE <xsl:value-of select=""../@name""/>_count (<xsl:value-of select=""@name""/> LONG );
  </xsl:template>
  
  <!-- uniqueKey-->
  <xsl:template match=""uniqueKey"">
ALTER TABLE <xsl:value-of select=""../@name""/> ADD CONSTRAINT uk_<xsl:value-of select=""@column""/> UNIQUE (<xsl:value-of select=""@column""/>) ;
  </xsl:template>
  
  <!--foreignKeys -->
  <xsl:template match=""foreignKey"">
    <xsl:variable name=""dup"" select=""count(preceding-sibling::foreignKey[substring-before(@ref, '#') = substring-before(current()/@ref, '#')])""/>
ALTER TABLE <xsl:value-of select=""../@name""/> ADD CONSTRAINT fk_<xsl:value-of select=""substring-before(@ref, '#')""/>_<xsl:value-of select=""../@name""/><xsl:if test=""$dup &gt; 0"">_<xsl:value-of select=""$dup + 1""/></xsl:if>
    FOREIGN KEY (<xsl:value-of select=""@src""/>) REFERENCES <xsl:value-of select=""substring-before(@ref, '#')""/>(<xsl:value-of select=""substring-after(@ref, '#')""/>);
  </xsl:template>
  
</xsl:stylesheet>
<!-- vim:syntax=xsl
$Id$-->
";

        //***********************************
        //修改数据库
        //***********************************
        public static string UPGRADE_MSSQL = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>
<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" version=""1.0"">
	<xsl:output omit-xml-declaration='yes' />
<!-- helpers template -->
<xsl:template name=""db_type"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
<xsl:param name=""sys_type"" />
<xsl:choose>
<xsl:when test=""$sys_type = 'System.Object'"">IMAGE</xsl:when>
<xsl:when test=""$sys_type = 'System.String'"">NTEXT</xsl:when>
<xsl:when test=""$sys_type = 'System.Boolean'"">BIT</xsl:when>
<!--<xsl:when test=""$sys_type = 'System.Int8'"">TINYINT</xsl:when>-->
<xsl:when test=""$sys_type = 'System.Int16'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int32'"">INTEGER</xsl:when>
<xsl:when test=""$sys_type = 'System.Int64'"">BIGINT</xsl:when>
<xsl:when test=""$sys_type = 'System.Single'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.Double'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.DateTime'"">DATETIME</xsl:when>
<xsl:when test=""$sys_type = 'System.Char[]'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'System.Byte[]'"">VARCHAR(30)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar3'"">VARCHAR(3)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar20'"">VARCHAR(20)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar50'"">VARCHAR(50)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar80'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar100'"">VARCHAR(100)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ReferenceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ActuatorTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.OrgTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ValidationStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.DBParsedStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.PrivilegeTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.TachographTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.DriverExtTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.SupplementModes'"">SMALLINT</xsl:when>
</xsl:choose>
</xsl:template>
	
	<xsl:template match='/'>
		<xsl:apply-templates select='//table' />
		<xsl:apply-templates select='//uniqueKey' />
		<xsl:apply-templates select='//foreignKey' />
	</xsl:template>
	
	<xsl:template match='table'>
		<xsl:variable name='colsCount' select='count(column)' />
		<xsl:variable name='cols' />
		<xsl:variable name='table_name' select='@name' />
			<xsl:for-each select='column'>
ALTER TABLE <xsl:value-of select=""$table_name""/> ADD <xsl:value-of select='@name' />
			<xsl:text> </xsl:text>
			<xsl:call-template name='db_type'>
				<xsl:with-param name='sys_type'>
					<xsl:value-of select='@type' />
				</xsl:with-param>
			</xsl:call-template>;
		</xsl:for-each>    
	</xsl:template>
	
	<!-- uniqueKey-->
	<xsl:template match='uniqueKey'>
ALTER TABLE <xsl:value-of select='../@name' /> ADD CONSTRAINT uk_<xsl:value-of select='../@name' />_<xsl:value-of select='@column' /> UNIQUE (<xsl:value-of select='@column' />) ;
	</xsl:template>
	<!--foreignKeys -->
	<xsl:template match='foreignKey'>
		<xsl:variable name=""dup"" select=""count(preceding-sibling::foreignKey[substring-before(@ref, '#') = substring-before(current()/@ref, '#')])"" />
ALTER TABLE <xsl:value-of select='../@name' />
<xsl:text> </xsl:text>ADD CONSTRAINT fk_<xsl:value-of select=""substring-before(@ref, '#')"" />_<xsl:value-of select='../@name' /><xsl:if test='$dup &gt; 0'>_<xsl:value-of select='$dup + 1' /></xsl:if>
<xsl:text>  </xsl:text>FOREIGN KEY (<xsl:value-of select='@src' />) REFERENCES <xsl:value-of select=""substring-before(@ref, '#')"" />(<xsl:value-of select=""substring-after(@ref, '#')"" />);
	</xsl:template>
</xsl:stylesheet>
";

        /// <summary>
        /// The Oracle upgrade script writes one ALTER TABLE ... ADD statement for each column
        /// listed, and then re-adds every key in the document. It does not check what already
        /// exists, so the input should list only the new columns and the new keys. Otherwise each
        /// statement fails on an object that is already there. It uses the same type map as the
        /// Oracle create script, which covers Varchar3 and Varchar100 as well. Constraint names
        /// are built by position() in the same way as the create script, so they line up with the
        /// create script's names only when the key lists match. Counter tables, primary keys and
        /// default values are never emitted here.
        /// </summary>
        public static string UPGRADE_ORACLE = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>
<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" version=""1.0"">
	<xsl:output omit-xml-declaration='yes' />
<!-- helpers template -->
<xsl:template name=""db_type"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
<xsl:param name=""sys_type"" />
<xsl:choose>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar3'"">VARCHAR(3)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar100'"">VARCHAR(100)</xsl:when>
<xsl:when test=""$sys_type = 'System.Object'"">BLOB</xsl:when>
<xsl:when test=""$sys_type = 'System.String'"">VARCHAR(180)</xsl:when>
<xsl:when test=""$sys_type = 'System.Boolean'"">NUMBER(1)</xsl:when>
<!--<xsl:when test=""$sys_type = 'System.Int8'"">TINYINT</xsl:when>-->
<xsl:when test=""$sys_type = 'System.Int16'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int32'"">INTEGER</xsl:when>
<xsl:when test=""$sys_type = 'System.Int64'"">NUMBER(38)</xsl:when>
<xsl:when test=""$sys_type = 'System.Single'"">BINARY_FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.Double'"">BINARY_DOUBLE</xsl:when>
<xsl:when test=""$sys_type = 'System.DateTime'"">DATE</xsl:when>
<xsl:when test=""$sys_type = 'System.Char[]'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'System.Byte[]'"">VARCHAR(30)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar20'"">VARCHAR(20)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar50'"">VARCHAR(50)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar80'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ReferenceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ActuatorTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.OrgTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSubtypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ValidationStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.DBParsedStates'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.PrivilegeTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.TachographTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.DriverExtTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.SupplementModes'"">SMALLINT</xsl:when>
</xsl:choose>
</xsl:template>
	
	<xsl:template match='/'>
		<xsl:apply-templates select='//table' />
		<xsl:apply-templates select='//uniqueKey' />
		<xsl:apply-templates select='//foreignKey' />
	</xsl:template>
	
	<xsl:template match='table'>
		<xsl:variable name='colsCount' select='count(column)' />
		<xsl:variable name='cols' />
		<xsl:variable name='table_name' select='@name' />
			<xsl:for-each select='column'>
ALTER TABLE <xsl:value-of select=""$table_name""/> ADD <xsl:value-of select='@name' />
			<xsl:text> </xsl:text>
			<xsl:call-template name='db_type'>
				<xsl:with-param name='sys_type'>
					<xsl:value-of select='@type' />
				</xsl:with-param>
			</xsl:call-template>;
		</xsl:for-each>    
	</xsl:template>
	
	<!-- uniqueKey-->
	<xsl:template match='uniqueKey'>
ALTER TABLE <xsl:value-of select='../@name' /> ADD CONSTRAINT
<xsl:text>  </xsl:text>uk_<xsl:value-of select='../@name' />_<xsl:value-of select=""position()""/>
<xsl:text>  </xsl:text>UNIQUE (<xsl:value-of select='@column' />) ;
	</xsl:template>
	<!--foreignKeys -->
	<xsl:template match='foreignKey'>
ALTER TABLE <xsl:value-of select='../@name' /> ADD CONSTRAINT
<xsl:text>  </xsl:text>fk_<xsl:value-of select=""substring-before(@ref, '#')"" />_<xsl:value-of select=""position()""/>
<xsl:text>  </xsl:text>FOREIGN KEY (<xsl:value-of select='@src' />) REFERENCES <xsl:value-of select=""substring-before(@ref, '#')"" />(<xsl:value-of select=""substring-after(@ref, '#')"" />);
	</xsl:template>
</xsl:stylesheet>
";

        /// <summary>
        /// The Access upgrade script writes one ALTER TABLE ... ADD statement per column, followed
        /// by every unique key and foreign key. It does not check what is already in the database,
        /// so the input should describe only the additions. The type map is the same as the Access
        /// create script, including its entries for Varchar3 and Varchar100. Unique keys here are named
        /// uk_ followed by the table and then the column. That differs from the Access create
        /// script, which uses uk_ followed by the column only, so a key written by one script
        /// cannot be found by the name the other would give it. Counter tables, primary keys and
        /// default values are not produced.
        /// </summary>
        public static string UPGRADE_MSACCESS = @"<?xml version=""1.0"" encoding=""UTF-8"" ?>
<xsl:stylesheet xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"" version=""1.0"">
	<xsl:output omit-xml-declaration='yes' />
	<!-- helpers template -->
<xsl:template name=""db_type"" xmlns:xsl=""http://www.w3.org/1999/XSL/Transform"">
<xsl:param name=""sys_type"" />
<xsl:choose>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar3'"">VARCHAR(3)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar100'"">VARCHAR(100)</xsl:when>
<xsl:when test=""$sys_type = 'System.Object'"">IMAGE</xsl:when>
<xsl:when test=""$sys_type = 'System.String'"">TEXT</xsl:when>
<xsl:when test=""$sys_type = 'System.Boolean'"">BIT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int16'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'System.Int32'"">INTEGER4</xsl:when>
<xsl:when test=""$sys_type = 'System.Int64'"">LONG</xsl:when>
<xsl:when test=""$sys_type = 'System.Single'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.Double'"">FLOAT</xsl:when>
<xsl:when test=""$sys_type = 'System.DateTime'"">DATETIME</xsl:when>
<xsl:when test=""$sys_type = 'System.Char[]'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'System.Byte[]'"">TEXT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar20'"">VARCHAR(20)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar50'"">VARCHAR(50)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Varchar80'"">VARCHAR(80)</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ReferenceTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSourceSubtypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ActuatorTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.OrgTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.EventSubtypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.ValidationStates'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.DBParsedStates'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.PrivilegeTypes'"">SHORT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.TachographTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.DriverExtTypes'"">SMALLINT</xsl:when>
<xsl:when test=""$sys_type = 'DradeVik.Tplus.Entities.Org.Extensions.SupplementModes'"">SMALLINT</xsl:when>
</xsl:choose>
</xsl:template>
	
	<xsl:template match='/'>
		<xsl:apply-templates select='//table' />
		<xsl:apply-templates select='//uniqueKey' />
		<xsl:apply-templates select='//foreignKey' />
	</xsl:template>

	<!-- table -->
	<xsl:template match='table'>
		<xsl:variable name='colsCount' select='count(column)' />
		<xsl:variable name='cols' />
		<xsl:variable name='table_name' select='@name' />
			<xsl:for-each select='column'>
ALTER TABLE <xsl:value-of select=""$table_name""/> ADD <xsl:value-of select='@name' />
			<xsl:text> </xsl:text>
			<xsl:call-template name='db_type'>
				<xsl:with-param name='sys_type'>
					<xsl:value-of select='@type' />
				</xsl:with-param>
			</xsl:call-template>;
		</xsl:for-each>    
	</xsl:template>

	<!-- uniqueKey-->
	<xsl:template match='uniqueKey'>
ALTER TABLE <xsl:value-of select='../@name' /> ADD CONSTRAINT uk_<xsl:value-of select='../@name' />_<xsl:value-of select='@column' /> UNIQUE (<xsl:value-of select='@column' />);
	</xsl:template>
	<!--foreignKeys -->
	<xsl:template match='foreignKey'>
		<xsl:variable name=""dup"" select=""count(preceding-sibling::foreignKey[substring-before(@ref, '#') = substring-before(current()/@ref, '#')])"" />
ALTER TABLE <xsl:value-of select='../@name' />
<xsl:text> </xsl:text>ADD CONSTRAINT fk_<xsl:value-of select=""substring-before(@ref, '#')"" />_<xsl:value-of select='../@name' /><xsl:if test='$dup &gt; 0'>_<xsl:value-of select='$dup + 1' /></xsl:if>
<xsl:text> </xsl:text>FOREIGN KEY (<xsl:value-of select='@src' />) REFERENCES <xsl:value-of select=""substring-before(@ref, '#')"" />(<xsl:value-of select=""substring-after(@ref, '#')"" />);
	</xsl:template>
</xsl:stylesheet>
";
    }
}
