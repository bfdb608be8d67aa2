/*
 * Client wrappers around the generated registration web service object, for licence registration,
 * validation, version keys, support lookups, notifications and version checks. Most calls have an
 * overload without an IWebProxy that forwards null. The full overload builds the service object
 * through getRegistration, either from the given proxy or from a proxy address, port and
 * credentials. Before each remote call BypassCertificateError adds a certificate callback, and the
 * call runs inside try, where failures become preset outputs or error codes, except the
 * notification call, which rethrows. Licence numbers arrive as strings and are converted to int
 * inside the try, so a bad number is handled like a service failure.
 */
using System;
using System.Net;
using DradeVik.Tplus.supreg;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace DradeVik.Tplus.Licenses.LicenceUtils
{
  public class LicenceRegistration
  {
    #region privateMethods

    /// <summary>
    /// The caller's proxy is used unchanged; credentials are attached to the service object itself,
    /// not to the proxy, and only when a user name is given.
    /// </summary>
    registration getRegistration(IWebProxy proxy, string userName, string password, string domain)
    {
      registration oReg = new registration();
      oReg.Proxy = proxy;
      if (!String.IsNullOrEmpty(userName))
      {
          oReg.Credentials = new System.Net.NetworkCredential(userName, password, domain);
      }
      return oReg;
    }

    /// <summary>
    /// Port is joined to the address with a colon, so "proxy.local" and "8080" give
    /// "proxy.local:8080". Credentials here are placed on the proxy rather than the service object.
    /// With both address and port empty, the system default proxy is used.
    /// </summary>
    registration getRegistration(string proxyUrl, string port, string userName, string password, string domain)
    {
      registration oReg = new registration();
      
      if(!String.IsNullOrEmpty(port))
        proxyUrl = proxyUrl+":"+port;

      if (!String.IsNullOrEmpty(proxyUrl))
      {
        WebProxy oPOoxy = new WebProxy(proxyUrl, true); //this sets bypassonlocal to true;
        if (!String.IsNullOrEmpty(userName))
        {
          oPOoxy.Credentials = new System.Net.NetworkCredential(userName, password, domain);
        }
          oReg.Proxy = oPOoxy;
      }
      else
      {
          oReg.Proxy = WebRequest.DefaultWebProxy;// on demand or on renewal-proxies you must create a new object, otherwise old proxy settings are cached.
      }
      return oReg;
    }

    #endregion
    #region publicMethods
    /// <summary>
    /// Forwards to the full overload with a null proxy, so ProxyUrl and Port decide the route.
    /// </summary>
    public void registrateSOAP(string RequestNum, string LicenceNum, string LicenceType, string VersionNum,
      string OSVersion, string OSVersionString, string sqlVersionInfo,
      string Company, string FirstName, string Lastname, string ZIPCode, string CountryCode, string MobileNum, string FixTelNum, string Email,
      string Port, string User, string Password, string Domain, string ProxyUrl,
       // OUTPUT
      out string releaseNum, out int ErrorCode
      )
    {
      registrateSOAP(RequestNum, LicenceNum, LicenceType, VersionNum, OSVersion, OSVersionString, sqlVersionInfo,
      Company, FirstName, Lastname, ZIPCode, CountryCode, MobileNum, FixTelNum, Email,
      Port, User, Password, Domain, ProxyUrl, null,
       // OUTPUT
      out releaseNum, out ErrorCode);
    }

    public void registrateSOAP(string RequestNum, string LicenceNum, string LicenceType, string VersionNum,
      string OSVersion, string OSVersionString, string sqlVersionInfo,
      string Company, string FirstName, string Lastname, string ZIPCode, string CountryCode, string MobileNum, string FixTelNum, string Email,
      string Port, string User, string Password, string Domain, string ProxyURL, IWebProxy Proxy,
       // OUTPUT
      out string releaseNum, out int ErrorCode
      )
    {
      // Outputs are preset because the catch below swallows every exception without touching them;
      // an unparsable LicenceNum, which fails before Register2 is reached, leaves "" and -1.
      releaseNum = "";
      ErrorCode = -1;
      registration oReg;
      if (Proxy != null)
      {
          oReg = getRegistration(Proxy, User, Password, Domain);
      }
      else{
          oReg = getRegistration(ProxyURL, Port, User, Password, Domain);
      }

    try{
        BypassCertificateError();
        oReg.Register2(RequestNum, Int32.Parse(LicenceNum), LicenceType,
        VersionNum, OSVersion, OSVersionString, sqlVersionInfo, Company, FirstName, Lastname, ZIPCode, CountryCode, MobileNum, FixTelNum, Email, out releaseNum, out ErrorCode);
    }
        catch { }
    }

    /// <summary>
    /// Forwards with a null proxy, so ProxyUrl and Port decide the route.
    /// </summary>
    public bool validateSOAP(string RequestNum, string LicenceNum, string LicenceType, string VersionNum,
      string OSVersion, string OSVersionString, string sqlVersionInfo,
      string Company, string FirstName, string Lastname, string ZIPCode, string CountryCode, string MobileNum, string FixTelNum, string Email,
      string Port, string User, string Password, string Domain, string ProxyUrl,
      // OUTPUT
      out int ErrorCode, out bool DeleteLicenceOnValidation)
  {
      return validateSOAP(RequestNum, LicenceNum, LicenceType, VersionNum,OSVersion, OSVersionString, sqlVersionInfo,
      Company, FirstName, Lastname, ZIPCode, CountryCode, MobileNum, FixTelNum, Email,
      Port, User, Password, Domain, ProxyUrl, null,
      // OUTPUT
      out ErrorCode, out DeleteLicenceOnValidation);
  }

    public bool validateSOAP(string RequestNum, string LicenceNum, string LicenceType, string VersionNum,
      string OSVersion, string OSVersionString, string sqlVersionInfo,
      string Company, string FirstName, string Lastname, string ZIPCode, string CountryCode, string MobileNum, string FixTelNum, string Email,
      string Port, string User, string Password, string Domain, string ProxyUrl, IWebProxy Proxy,
      // OUTPUT
      out int ErrorCode, out bool DeleteLicenceOnValidation)
    {
      // ErrorCode -1 and a false result are what the caller sees unless the service answers.
      ErrorCode = -1;
      bool ret = false;
      registration oReg;
      if (Proxy != null)
      {
          oReg = getRegistration(Proxy, User, Password, Domain);
      }
      else
      {
          oReg = getRegistration(ProxyUrl, Port, User, Password, Domain);
      }

      try
      {
          BypassCertificateError();
          ret = oReg.ValidateLicense2(RequestNum, Int32.Parse(LicenceNum), LicenceType, VersionNum, OSVersion, OSVersionString, sqlVersionInfo,
          Company, FirstName, Lastname, ZIPCode, CountryCode, MobileNum, FixTelNum, Email,
          out DeleteLicenceOnValidation, out ErrorCode);
      }
      catch (Exception ex) {
          // On any exception, including an unparsable LicenceNum, the catch must assign
          // DeleteLicenceOnValidation itself because nothing before the try does; the method then
          // returns false with ErrorCode -1.
          ErrorCode = -1;
          DeleteLicenceOnValidation = false;
      }

      return ret;
    }

    /// <summary>
    /// There is no overload without a proxy here; pass null as Proxy to route through ProxyUrl and
    /// Port instead.
    /// </summary>
    public bool GetVersionAuthorizationKeySOAP(string RequestNum, string validationStr,
    string LicenceNum, string LicenceType, string softwareversion, bool isFromSwitzerland,
    string OSVersion, string OSVersionString, string sqlServerVersion,
      string Company, string FirstName, string Lastname, string ZIPCode, string CountryCode, string MobileNum, string FixTelNum, string Email,
      string Port, string User, string Password, string Domain, string ProxyUrl, IWebProxy Proxy,
      // OUTPUT
      out int ErrorCode, out string VersionKey, out bool DeleteLicenceOnAuthorization)
    {
      ErrorCode = -1;
      bool ret = false;
      VersionKey = "";
      registration oReg;
      if (Proxy != null)
      {
          oReg = getRegistration(Proxy, User, Password, Domain);
      }
      else
      {
          oReg = getRegistration(ProxyUrl, Port, User, Password, Domain);
      }

      try
      {
          BypassCertificateError();
          ret = oReg.GetVersionAuthorizationKey2(RequestNum, validationStr,
          Int32.Parse(LicenceNum), LicenceType,
          softwareversion, isFromSwitzerland, OSVersion, OSVersionString, sqlServerVersion,
          Company, FirstName, Lastname, ZIPCode, CountryCode, MobileNum, FixTelNum, Email, out VersionKey, out DeleteLicenceOnAuthorization, out ErrorCode);
      }
      catch (Exception ex)
      {
          // Any failure, including a bad LicenceNum, returns false with ErrorCode -1, an empty
          // VersionKey and no licence deletion.
          ErrorCode = -1;
          DeleteLicenceOnAuthorization = false;
      }

      return ret;
    }

    /// <summary>
    /// Unlike the other methods, the outputs come between the licence inputs and the proxy
    /// settings; this overload forwards a null proxy.
    /// </summary>
    public bool GetSupportUntilSOAP(string validationStr, string LicenceNumber,
     // OUTPUT
    out string supportUntilDateStr, out int numOfSupportContracts, out bool hideInformation,
      string Port, string User, string Password, string Domain, string ProxyUrl)
  {
      return GetSupportUntilSOAP(validationStr, LicenceNumber,
      // OUTPUT
     out supportUntilDateStr, out numOfSupportContracts, out hideInformation,
       Port, User, Password, Domain, ProxyUrl, null);
  }

    public bool GetSupportUntilSOAP(string validationStr, string LicenceNumber,
      // OUTPUT
     out string supportUntilDateStr, out int numOfSupportContracts, out bool hideInformation,
      string Port, string User, string Password, string Domain, string ProxyUrl, IWebProxy Proxy)
    {
      // Defaults are an empty date string, zero contracts and information not hidden; the empty
      // catch returns them with false. Convert.ToInt32 turns a null LicenceNumber into 0 instead
      // of throwing.
      bool ret = false;
      supportUntilDateStr = "";
      numOfSupportContracts = 0;
      hideInformation = false;
      registration oReg;
      if (Proxy != null)
      {
          oReg = getRegistration(Proxy, User, Password, Domain);
      }
      else
      {
          oReg = getRegistration(ProxyUrl, Port, User, Password, Domain);
      }

      try
      {
          BypassCertificateError();
          ret = oReg.GetSupportUntilDate(validationStr, Convert.ToInt32(LicenceNumber), out supportUntilDateStr,
          out  numOfSupportContracts, out hideInformation);
      }
      catch (Exception ex)
      {
      }
      return ret;
    }


    /// <summary>
    /// Forwards with a null proxy, so ProxyUrl and Port decide the route.
    /// </summary>
    public bool GetSupportOrganizationSOAP(string LicenceNumber,
             // OUTPUT
    out string organizationName, out string supportTelephone,
    out string telFixnet, out string supportEmail, out string organizationUrl, out string zip, out string place,
    string Port, string User, string Password, string Domain, string ProxyUrl)
  {

      return GetSupportOrganizationSOAP(LicenceNumber, // OUTPUT
    out organizationName, out supportTelephone,
    out telFixnet, out supportEmail, out organizationUrl, out zip, out place,
    Port, User, Password, Domain, ProxyUrl, null);
  }

    public bool GetSupportOrganizationSOAP(string LicenceNumber,
      // OUTPUT
    out string organizationName, out string supportTelephone,
    out string telFixnet, out string supportEmail, out string organizationUrl, out string zip, out string place,
    string Port, string User, string Password, string Domain, string ProxyUrl, IWebProxy Proxy)
    {
      // All seven outputs start as empty strings and the result as false, and the empty catch
      // returns exactly these on any failure.
      bool ret = false;
      organizationName = "";
      supportTelephone = "";
      telFixnet = "";
      supportEmail = "";
      organizationUrl = "";
      zip = "";
      place = "";
      registration oReg;
      if (Proxy != null)
      {
          oReg = getRegistration(Proxy, User, Password, Domain);
      }
      else{
          oReg = getRegistration(ProxyUrl, Port, User, Password, Domain);
      }

      try
      {
          BypassCertificateError();
        ret = oReg.GetSupportOrganization(Convert.ToInt32(LicenceNumber), out organizationName, out supportTelephone, out telFixnet, out supportEmail, out organizationUrl, out zip, out place);
      }
      catch (Exception ex)
      {
      }
      return ret;
    }

    /// <summary>
    /// Forwards with a null proxy, so ProxyUrl and Port decide the route.
    /// </summary>
    public bool GetSoftwareNotificationSOAP(string LicenceNumber, string langCode, int versionMajor, int versionMinor, int versionBuild, int versionRevision,
      out string title, out string url, out DateTime start, out DateTime end, out int showTyp,
      string Port, string User, string Password, string Domain, string ProxyUrl)
  {
      return GetSoftwareNotificationSOAP(LicenceNumber, langCode, versionMajor, versionMinor, versionBuild, versionRevision,
      out  title, out  url, out  start, out  end, out  showTyp,
      Port, User, Password, Domain, ProxyUrl, null);
  }

    public bool GetSoftwareNotificationSOAP(string LicenceNumber, string langCode, int versionMajor, int versionMinor, int versionBuild, int versionRevision,
      out string title, out string url, out DateTime start, out DateTime end, out int showTyp,
      string Port, string User, string Password, string Domain, string ProxyUrl, IWebProxy Proxy)
    {
      bool ret = false;
      title = "";
      url = "";
      // Start and end default to DateTime.MaxValue rather than a real date, so a caller can tell
      // they were never filled by the service.
      start = DateTime.MaxValue;
      end = DateTime.MaxValue;
      showTyp = 0;
      registration oReg;
      if (Proxy != null)
      {
          oReg = getRegistration(Proxy, User, Password, Domain);
      }
      else
      {
          oReg = getRegistration(ProxyUrl, Port, User, Password, Domain);
      }

      try
      {
          BypassCertificateError();
          ret = oReg.GetSoftwareNotification(Convert.ToInt32(LicenceNumber),
          langCode, versionMajor, versionMinor, versionBuild, versionRevision,
          out title, out url, out start, out end, out showTyp);
      }
      catch (Exception ex)
      {
          // Unlike the other calls, exceptions propagate unchanged here, so callers must handle
          // service and conversion failures themselves.
          throw;
      }
      return ret;
    }

  /// <summary>
  /// Forwards with a null proxy; the version outputs and ErrorCode keep the same order as the full
  /// overload.
  /// </summary>
  public bool CheckVersionSOAP(string Name, int major, int minor, int revision, int build, bool isFromSwitzerland, 
    out int currentmajor, out int currentminor, out int currentrevision, out int currentbuild, 
    out string currentVersionName, out string currentVersionDescription, out bool existsNewer,
    string Port, string User, string Password, string Domain, string ProxyUrl, out int ErrorCode,string LangCode, 
    out string downloadUrl)
  {
      return CheckVersionSOAP(Name, major, minor, revision, build, isFromSwitzerland, out currentmajor, out currentminor, out currentrevision, out currentbuild, 
      out currentVersionName, out currentVersionDescription, out existsNewer, Port, User, Password, Domain, ProxyUrl, null, out ErrorCode, LangCode, out downloadUrl);
  }

    public bool CheckVersionSOAP(string Name, int major, int minor, int revision, int build, bool isFromSwitzerland,
      out int currentmajor, out int currentminor, out int currentrevision, out int currentbuild,
      out string currentVersionName, out string currentVersionDescription, out bool existsNewer,
      string Port, string User, string Password, string Domain, string ProxyUrl, IWebProxy Proxy, out int ErrorCode, string LangCode,
      out string downloadUrl)
    {
      bool ret = false;

      registration oReg;
      if (Proxy != null)
      {
          oReg = getRegistration(Proxy, User, Password, Domain);
      }
      else
      {
          oReg = getRegistration(ProxyUrl, Port, User, Password, Domain);
      }

      try
      {
          BypassCertificateError();
          // LangCode is passed before the out parameters here, although the wrapper takes it near
          // the end of its list.
          ret = oReg.CheckVersion2(Name, major, minor, revision, build, isFromSwitzerland, LangCode,
          out  currentmajor, out  currentminor, out  currentrevision, out  currentbuild,
          out currentVersionName, out currentVersionDescription, out existsNewer, out downloadUrl);
      }
      catch
      {
          // Every output is reset before returning false because the out values are not assigned
          // anywhere else on the exception path.
          ErrorCode = -1;
          currentmajor = 0;
          currentminor = 0;
          currentrevision = 0;
          currentVersionDescription = "";
          currentVersionName = "";
          currentbuild = 0;
          existsNewer = false;
          downloadUrl = "";
          return false;
      }

      // ErrorCode becomes 0 whenever the call returns normally, even when the service reports
      // false; -1 marks only an exception.
      ErrorCode = 0;
      return ret;
    }

    #endregion
    #region private members
    /// <summary>
    /// Adds a handler to the process-wide ServicePointManager callback that reports a server
    /// certificate as valid only when SslPolicyErrors is None. Each call adds one more handler, and
    /// the callback applies to all HTTPS requests in the process.
    /// </summary>
    public static void BypassCertificateError()
    {
        ServicePointManager.ServerCertificateValidationCallback += (sender1, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
    }
    #endregion
  }
}
