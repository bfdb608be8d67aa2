using System;
using System.Xml;
using System.Data;
using Tplus.Entities;
using System.Text.RegularExpressions;
using DradeVik.Utility;
using DradeVik.Data;

namespace DradeVik.Tplus.DBTool
{
	/// <summary>
	/// Helper on DDLML platform
	/// </summary>
	internal class DDLMLDocumentBuilder
	{
		/// <summary>
		/// Constraint patterns are matched independently, so one constraint string can yield
		/// several of foreign key, unique, primary, auto-increment and default at once. Matching
		/// ignores case.
		/// </summary>
		static Regex refReg    = new Regex(@"\s*(REFERENCES)\s+(\S+)", RegexOptions.IgnoreCase);
		static Regex primReg   = new Regex(@"\s*(PRIMARY)",	RegexOptions.IgnoreCase);
		static Regex uniqueReg = new Regex(@"\s*(UNIQUE)", RegexOptions.IgnoreCase);
		/// <summary>
		/// Expects the form "AUTOINCREMENT_seed_step", for example "AUTOINCREMENT_1_1", and is
		/// written out as "1,1".
		/// </summary>
		static Regex autIncReg = new Regex(@"\s*(AUTOINCREMENT)_(\d+)_(\d+)", RegexOptions.IgnoreCase);
		/// <summary>
		/// The value is the first run of non-space characters after DEFAULT, so "DEFAULT 0" gives
		/// "0" and a default containing spaces is cut at the first space.
		/// </summary>
		static Regex defaultReg= new Regex(@"\W*(DEFAULT\s+)(\S+)\W*", RegexOptions.IgnoreCase);
	
		private const string NODE_DATABASE = "database";
		private const string NODE_TABLE = "table"; // with attributes name="{tableName}"
		private const string NODE_COLUMN = "column"; // with attributes name="{columnName}"
		private const string NODE_DESC   = "desc";
		private const string NODE_FK     = "foreignKey";	//with attributes ref="{tableReferenceName}", src="{columnName}"
		private const string NODE_UK     = "uniqueKey";	//with attributes column="{columnName}"
	
		private const string ATTRIB_CATALOG= "catalog";
		private const string ATTRIB_SCHEMA = "schema";
		private const string ATTRIB_NAME = "name"; 
		private const string ATTRIB_TYPE = "type";
		private const string ATTRIB_REFSRC = "src";
		private const string ATTRIB_REFDEST= "ref";
		private const string ATTRIB_COLUMN = "column";
		private const string ATTRIB_PK = "primary";
		private const string ATTRIB_AUTOINC = "autoinc";
		private const string ATTRIB_DEFAULTVAL = "default";

		internal static XmlDocument InitDatabase(string catalogName)
		{
			XmlDocument doc = new XmlDocument();
			doc.PrependChild(doc.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
			// The root element is in the namespace, but tables and columns are created without
			// one, so the child XPath lookups below find them by plain name.
			doc.AppendChild(doc.CreateElement(NODE_DATABASE, @"http://ddlml.example/2005/03/ddlml"));
			XmlAttribute attCat = (XmlAttribute)doc.DocumentElement.Attributes.GetNamedItem(ATTRIB_CATALOG);
			if(attCat == null)
				attCat = doc.CreateAttribute(ATTRIB_CATALOG);
			attCat.Value = catalogName;
			// Prepend keeps catalog as the first attribute of the root element.
			doc.DocumentElement.Attributes.Prepend(attCat);
			return doc;
		}

		/// <summary>
		/// Append a table element in to Xml dom doc. if table exists, return it.
		/// </summary>
		/// <param name="rootElem"></param>
		/// <param name="tableName"></param>
		/// <param name="tableSchema"></param>
		/// <returns></returns>
		internal static XmlElement AppendTable(XmlElement rootElem, string tableName, string tableSchema)
		{
			//if exists return it.
			XmlElement tableElem = (XmlElement)rootElem.SelectSingleNode("child::table[attribute::name = '" + tableName + "']");
			// A repeated call with the same table name reuses the element, so one table element
			// exists per name.
			if(tableElem == null)
			{
				tableElem = rootElem.OwnerDocument.CreateElement(NODE_TABLE);
				rootElem.AppendChild(tableElem); // append table element to root node
			}

			// table name attribute
			XmlAttribute att = (XmlAttribute)tableElem.Attributes.GetNamedItem(ATTRIB_NAME);
			if(att == null)
				att = rootElem.OwnerDocument.CreateAttribute(ATTRIB_NAME);
			att.Value = tableName;
			// Prepending an attribute that is already present moves it, so name stays first and
			// its value is overwritten rather than duplicated.
			tableElem.Attributes.Prepend(att);

			// table schema 
			att = (XmlAttribute)tableElem.Attributes.GetNamedItem(ATTRIB_SCHEMA);
			if(att == null)
				att = rootElem.OwnerDocument.CreateAttribute(ATTRIB_SCHEMA);
			att.Value = tableSchema;
			tableElem.Attributes.Append(att);

			return tableElem;
		}

		/// <summary>
		/// Append a table in the xml dom. set table name and schema name 
		/// in its attributes
		/// </summary>
		/// <param name="rootElem">the element to append to</param>
		/// <param name="tablMap"></param>
		/// <returns></returns>
		internal static XmlElement AppendTable(XmlElement rootElem, DBMap tablMap)
		{
			// Only the table and schema from the map are used.
			return AppendTable(rootElem, tablMap.Table, tablMap.Schema);
		}

		internal static XmlElement AppendDescription(XmlElement element, string descTxt)
		{
			XmlElement descElem = element.OwnerDocument.CreateElement(NODE_DESC);
			descElem.InnerText = descTxt;
			element.AppendChild(descElem);
			// Returns the element passed in, not the new desc element, so calls can be chained on
			// the table or column.
			return element;
		}

		/// <summary>
		/// Append a column to specified "table table" element
		/// </summary>
		/// <param name="table"></param>
		/// <param name="colName"></param>
		/// <param name="colConstraint"></param>
		/// <param name="systemType"></param>
		/// <returns></returns>
		internal static XmlElement AppendColumn(XmlElement table, string colName, string colConstraint, Type systemType)
		{
			// A wrong element name also raises ArgumentNullException, not only a null table.
			if(table == null || table.Name != NODE_TABLE)
				throw new ArgumentNullException("table elment cannot be null");
			// chk if exists and return this column
			XmlElement columnTag = (XmlElement)table.SelectSingleNode("child::column[attribute::name = '" + colName + "']");
			XmlElement childNode;
			XmlAttribute att;
			Match mat;
			
			// An existing column element is updated in place and keeps its earlier attributes.
			if(columnTag == null) //chk is exist;
			{
				columnTag = table.OwnerDocument.CreateElement("column");
				att = table.OwnerDocument.CreateAttribute(ATTRIB_NAME);
				att.Value = colName;
				columnTag.Attributes.Prepend(att);
			}
			else
			{
				att = (XmlAttribute)columnTag.Attributes.GetNamedItem(ATTRIB_NAME);
				if(att == null)
					att = table.OwnerDocument.CreateAttribute(ATTRIB_NAME);
				att.Value = colName;
				columnTag.Attributes.Prepend(att);
			}
		
			// attribute ! type column definition
			att = (XmlAttribute)columnTag.Attributes.GetNamedItem(ATTRIB_TYPE);
			if(att == null)
				att = table.OwnerDocument.CreateAttribute(ATTRIB_TYPE);
			// The CLR full type name, for example "System.Int32", is stored, not a database type.
			att.Value = systemType.FullName;
			columnTag.Attributes.Append(att);
		
			// analyze definition
			if(colConstraint != null)
			{
				//reference constraint
				mat = refReg.Match(colConstraint);
				// Each call adds a new foreignKey or uniqueKey element, so calling twice for one
				// column repeats them.
				if(mat.Success)
				{
					// foreign key element
					childNode = table.OwnerDocument.CreateElement(NODE_FK);
					// add attribute
					att = table.OwnerDocument.CreateAttribute(ATTRIB_REFDEST);
					// Group 2 is the token after REFERENCES, for example "Driver" from "REFERENCES
					// Driver".
					att.Value = mat.Groups[2].Value;
					childNode.Attributes.Append(att);
					// set src column
					att = table.OwnerDocument.CreateAttribute(ATTRIB_REFSRC);
					att.Value = colName;
					childNode.Attributes.Append(att);
					// append child node to table
					table.AppendChild(childNode);
				}

				mat = uniqueReg.Match(colConstraint);
				if(mat.Success)
				{
					// unique key element
					childNode = table.OwnerDocument.CreateElement(NODE_UK);
					// attribute column name
					att = table.OwnerDocument.CreateAttribute("column");
					att.Value = colName;
					childNode.Attributes.Append(att);

					// append child node to table
					table.AppendChild(childNode);
				}

				mat = primReg.Match(colConstraint);
				if(mat.Success)
				{
					// primary key attribute
					att = table.OwnerDocument.CreateAttribute(ATTRIB_PK);
					// Primary is set on the table, not the column; a later primary column replaces
					// the value, so only one column name is kept.
					att.Value = colName;
					// append attribute to table
					table.Attributes.Append(att);
				}

				mat = autIncReg.Match(colConstraint);
				if(mat.Success)
				{
					// auto increment attribute
					att = table.OwnerDocument.CreateAttribute(ATTRIB_AUTOINC);
					att.Value = mat.Groups[2].Value + "," + mat.Groups[3].Value;
					// append attribute to column
					columnTag.Attributes.Append(att);
				}

				mat = defaultReg.Match(colConstraint);
				if(mat.Success)
				{
					// default value attribute
					att = table.OwnerDocument.CreateAttribute(ATTRIB_DEFAULTVAL);
					att.Value = mat.Groups[2].Value;
					// append attribute to column
					columnTag.Attributes.Append(att);
				}
			}

			// Appending a node that already sits in the table moves it to the end, after any key
			// elements added above.
			table.AppendChild(columnTag);
			return columnTag;
		}

		internal static XmlElement AppendColumn(XmlElement table, DBMap dbmap, Type propType)
		{
			string colAtt = dbmap.Column;
			return AppendColumn(table, colAtt, dbmap.Constraint, propType);
		}
	}
}
