using System;
using System.Xml;
using DradeVik.Configuration;

namespace DradeVik.Tplus {
  /// <summary>
  /// Settings knows information about client using a settings.xml file
  /// \CONF\settings.xml
  /// </summary>
  public class Settings
  {
    /// <summary>
    /// Cached client info, to remove the need to consult the file each time this
    /// class is queried for it.
    /// </summary>
    private static ClientInfo _client = null;

    /// <summary>
    /// XML DOM object representing the loaded settings as an XML document.
    /// </summary>
    private static XmlDocument _settingsXml;

    /// <summary>
    /// Flag to determine whether the needs should reload itself before returning the queries section.
    /// </summary>
    private static bool NeedsReload = false;

    /// <summary>
    /// This should be used when needing to get/set independet parameters. To get a child parameter
    /// the xpath expression is appended with the key rute, e.g.Settings/Parameter/Key
    /// </summary>
    private static string _xpathExpKey = "/config";

    /// <summary>
    /// Ensures that any object can NOT access it's properties before they have been initialized.
    /// </summary>
    private static void CheckNeedsInit()
    {
      // Every accessor calls this first. SetXmlSource must be called before any other member is
      // used.
      if(_settingsXml == null)
        throw new Exception("Not initialized");
    }

    /// <summary>
    /// Builds a quoted XPath literal for the given value.
    /// </summary>
    /// <param name="value">Value to quote</param>
    /// <returns>XPath literal expression</returns>
    private static string XPathLiteral(string value)
    {
      // XPath 1.0 has no escape character. A value containing only one kind of quote is wrapped in
      // the other kind.
      if (value == null) return "''";
      if (value.IndexOf('\'') < 0) return "'" + value + "'";
      if (value.IndexOf('"') < 0) return "\"" + value + "\"";
      // A value containing both kinds is split at each single quote: a'b"c becomes
      // concat('a',"'",'b"c').
      return "concat('" + value.Replace("'", "',\"'\",'") + "')";
    }

    /// <summary>
    /// This method is called when the xml document is changed.
    /// </summary>
    /// <param name="src">Source</param>
    /// <param name="args">Modification args</param>
    private static void OnXmlChanged(object src, XmlNodeChangedEventArgs args)
    {
    }

    /// <summary>
    /// Returns a copy of the settings XML document to prevent conflicts with
    /// the internal one.
    /// </summary>
    /// <returns>Copied instance</returns>
    public static XmlDocument GetXmlSource()
    {
      CheckNeedsInit();
      XmlDocument copy=new XmlDocument();
      // Makes a deep copy by serialising and reparsing, so edits to the result do not touch the
      // live settings.
      copy.LoadXml(_settingsXml.InnerXml);
      return copy; 
    }
    
    /// <summary>
    /// When other modules edit the parameters xml document it is necessary to let
    /// this static Settings class know it, in order to update itself.
    /// </summary>
    public static void SetXmlSource(XmlDocument xmlDoc)
    {
      // Keeps the caller's document itself, not a copy. The caller's later edits show up here, and
      // the caller must not pass null.
      _settingsXml=xmlDoc;     
      _settingsXml.NodeChanged += new XmlNodeChangedEventHandler(OnXmlChanged);
    }

    /// <summary>
    /// Update element value only if exists
    /// </summary>
    /// <param name="elemId">The element to search</param>
    /// <param name="elemVal">The value if found</param>
    public static void ReplaceParam(string elemId, string elemVal)
    {
      CheckNeedsInit();
      // "//" finds an item with this id at any depth, and the first match in document order wins.
      XmlElement item= 
        (XmlElement)_settingsXml.SelectSingleNode("//item[@id="+XPathLiteral(elemId)+"]");
      if (item!=null)
      {
        item.InnerText=elemVal;
      }
    }

    /// <summary>
    /// Update and create the element if isn't exists
    /// </summary>
    /// <param name="elemId">The element to search</param>
    /// <param name="elemVal">The value to set</param>
    public static void SetParam(string elemId, string elemVal)
    {
      CheckNeedsInit();
      XmlElement item= 
        (XmlElement)_settingsXml.SelectSingleNode("//item[@id="+XPathLiteral(elemId)+"]");
      if (item!=null)
      {
        item.InnerText=elemVal;
      }
      else
      {
        // Create it if it does not exists
        XmlElement node=_settingsXml.CreateElement("item");
        XmlAttribute attr=_settingsXml.CreateAttribute("id");
        attr.Value=elemId;
        node.Attributes.Append(attr);
        node.InnerText=elemVal;
        // New items go directly under the root element, whichever depth existing items are at.
        _settingsXml.DocumentElement.AppendChild(node);
      }
    }

    /// <summary>
    /// Returns the string value of the parameter identified by id
    /// </summary>
    /// <param name="elemId">The parameter id</param>
    /// <param name="defaultVal">The default value if error</param>
    /// <returns>Value needed</returns>
    public static string GetParam(string elemId, string defaultVal)
    {
      CheckNeedsInit();
      XmlElement item=(XmlElement)_settingsXml.SelectSingleNode("//item[@id="+XPathLiteral(elemId)+"]");
      // An empty value counts as missing and returns the default. The typed overloads parse empty
      // text instead and fall back only through the catch.
      if (item==null || item.InnerText=="") return defaultVal;
			return item.InnerText.ToString();
    }

    /// <summary>
    /// Returns the bool value of the parameter identified by id
    /// </summary>
    /// <param name="elemId">The parameter id</param>
    /// <param name="defaultVal">The default value</param>
    /// <returns>The value o default if invalid</returns>
    public static bool GetParam(string elemId, bool defaultVal)
    {
      CheckNeedsInit();
      XmlElement item=(XmlElement)_settingsXml.SelectSingleNode("//item[@id="+XPathLiteral(elemId)+"]");
      if (item==null) return defaultVal;
      try
      {    
        // bool.Parse accepts only "true"/"false", in any case and with surrounding spaces.
        return bool.Parse(item.InnerText);
      }
      catch
      {
        return defaultVal;
      }
    }

    /// <summary>
    /// Returns the double value of the parameter identified by id
    /// </summary>
    /// <param name="elemId">The parameter id</param>
    /// <param name="defaultVal">The default value</param>
    /// <returns>The value o default if invalid</returns>
    public static double GetParam(string elemId, double defaultVal)
    {
      CheckNeedsInit();
      XmlElement item=(XmlElement)_settingsXml.SelectSingleNode("//item[@id="+XPathLiteral(elemId)+"]");
      if (item==null) return defaultVal;
      try
      {        
        // Parses with the current culture, so a decimal separator that works on one machine may
        // fail on another and return the default.
        return double.Parse(item.InnerText);
      }
      catch
      {
        return defaultVal;
      }
    }

    /// <summary>
    /// Get the integer parameter value based in its id
    /// </summary>
    /// <param name="elemId">The parameter id</param>
    /// <param name="defaultVal">The default value</param>
    /// <returns>The value o default if invalid</returns>
    public static int GetParam(string elemId, int defaultVal)
    {
      CheckNeedsInit();
      XmlElement item=(XmlElement)_settingsXml.SelectSingleNode("//item[@id="+XPathLiteral(elemId)+"]");
      if (item==null) return defaultVal;
      try
      {        
        return int.Parse(item.InnerText);
      }
      catch
      {
        return defaultVal;
      }
    }

    /// <summary>
    /// Adds a new section node to the settings xml document. If successful it returns the new
    /// section XML node.
    /// </summary>
    /// <param name="sectionName">Name of the new section element</param>
    /// <returns>The new section node</returns>
    public static XmlNode AddSection(string sectionName) {
      CheckNeedsInit();
      // sectionName must be a valid XML name or CreateNode throws.
      XmlNode section = _settingsXml.CreateNode(System.Xml.XmlNodeType.Element, sectionName, "");
      _settingsXml.DocumentElement.AppendChild(section);
      return section;
    }

    public static bool AddParam(string section, string paramName, object itemVal) {
      CheckNeedsInit();
      return true;
    }

    /// <summary>
    /// Returns the current settings' client info object.
    /// </summary>
    /// <returns>The client info object</returns>
    public static ClientInfo GetClientInfo()
    {
      CheckNeedsInit();

      // NeedsReload is never set to true here, so client info is parsed once and then cached.
      if (_client == null || NeedsReload)
        ParseClientInfo();

      return _client;
    }


    /// <summary>
    /// Placeholder for parsing the client info section of the settings file.
    /// </summary>
    private static void ParseClientInfo()
    {
    }

    /// <summary>
    /// Placeholder for parsing the support center settings.
    /// </summary>
    private static void ParseSupportCenter()
    {
    }

    /// <summary>
    /// Placeholder for parsing the error report settings.
    /// </summary>
    private static void ParseErrorReportSettings()
    {
    }
  }
}
