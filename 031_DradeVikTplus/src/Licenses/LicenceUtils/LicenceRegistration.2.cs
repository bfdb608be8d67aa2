using System.Net;
using DradeVik.Tplus.supreg;
   
namespace DradeVik.Tplus.Licenses.LicenceUtils
{
  /// <summary>
  /// Registers and validates licences through the registration web service.
  /// </summary>
  public class LicenceRegistration
  {
    /// <summary>
    /// Creates a new registration instance with possible proxy
    /// settings. The proxy is used only when a proxy url is given
    /// </summary>
    /// <param name="proxyUrl">Proxy host url</param>
    /// <param name="port">Proxy port</param>
    /// <param name="userName">Proxy user name</param>
    /// <param name="password">Proxy password</param>
    /// <param name="domain">Proxy domain</param>
    /// <returns>Returns a registration object</returns>
    /// <remarks>If the user does not specify the port then the method will consider
    /// that the URL is included a port</remarks>
    private registration getRegistration(string proxyUrl, string port, string userName, string password, string domain)
    {
      // Builds the SOAP client used by both calls below.
      registration transactor=new registration();
      // The port is added before the empty check, so a port given without a URL produces a proxy
      // address of just ":port".
      if (!string.IsNullOrEmpty(port))
        proxyUrl += ":"+port;
      if (!string.IsNullOrEmpty(proxyUrl))
      {
        // Create the proxy
        WebProxy myProxy=new WebProxy(proxyUrl, true);
        // Credentials are set only when a user name is given; password and domain alone are
        // ignored.
        if (!string.IsNullOrEmpty(userName))
          myProxy.Credentials=new NetworkCredential(userName,password, domain);
        transactor.Proxy=myProxy;
      }
      else
      {
        // With no proxy URL the system default proxy is used, not a direct connection.
        transactor.Proxy=WebRequest.DefaultWebProxy;
      }
      return transactor;
    }

    /// <summary>
    /// Registrate SOAP method with all the valid parameters
    /// </summary>
    /// <param name="RequestNum">Should contain the request identification number.</param>
    /// <param name="LicenceNum">Should contain the license number.</param>
    /// <param name="LicenceType">Should contain the license type (C, D, E or T).</param>
    /// <param name="VersionNum">Should contain the product version number.</param>
    /// <param name="OSVersion">Should contain the machine OS version.</param>
    /// <param name="OSVersionString">Should contain the machine OS version string.</param>
    /// <param name="Company">Should contain the company name of the purchaser dealer.</param>
    /// <param name="FirstName">Should contain the contact person's first name of the purchaser dealer.</param>
    /// <param name="Lastname">Should contain the contact person's last name of the purchaser dealer.</param>
    /// <param name="ZIPCode">Should contain the address ZIP code of the purchaser dealer.</param>
    /// <param name="CountryCode">Should contain the address country code of the purchaser dealer. Use two uppercase
    /// letters, such as HU,UK,US, etc.</param>
    /// <param name="MobileNum">Should contain the contact person's mobile phone number.</param>
    /// <param name="FixTelNum">Should contain the contact person's fixed telephone number.</param>
    /// <param name="Email">Should contain the contact person's e-mail address on which the license letter
    /// can be delivered.</param>
    /// <param name="releaseNum">Variable to recieve the release number from the remote server.</param>
    /// <param name="ErrorCode">Output parameter. Will hold information about the success or failure
    /// of the registration</param>
    public void registrateSOAP(string RequestNum, string LicenceNum, string LicenceType, string VersionNum, 
      string OSVersion, string OSVersionString, string Company, string FirstName, string Lastname, 
      string ZIPCode, string CountryCode, string MobileNum, string FixTelNum, string Email, string Port,
      string User, string Password, string Domain, string ProxyUrl, out string releaseNum, out int ErrorCode)
    {
      //Initialize the return parameters
      releaseNum="";
      // Starts with -1 and an empty releaseNum. These stay unchanged only if the call fails before
      // the service sets its out values.
      ErrorCode=-1;
      // Create the registration
      registration transactor=getRegistration(ProxyUrl, Port, User, Password, Domain);
      // Any failure is swallowed, including an int.Parse error on LicenceNum and network or SOAP
      // errors. Callers have to read ErrorCode to tell success from failure.
      try
      {
        transactor.Register(RequestNum, int.Parse(LicenceNum), LicenceType, VersionNum, 
          OSVersion, OSVersionString, Company, FirstName, Lastname, ZIPCode, CountryCode, MobileNum, FixTelNum,
          Email, out releaseNum, out ErrorCode);
      }
      catch{}
    }

    /// <summary>
    /// Validation SOAP method using all the valid parameters
    /// </summary>
    /// <param name="RequestNum">Should contain the request identification number.</param>
    /// <param name="LicenceNum">Should contain the license number.</param>
    /// <param name="LicenceType">Should contain the license type (C, D, E or T).</param>
    /// <param name="VersionNum">Should contain the product version number.</param>
    /// <param name="OSVersion">Should contain the machine OS version.</param>
    /// <param name="OSVersionString">Should contain the machine OS version string.</param>
    /// <param name="Company">Should contain the company name of the purchaser dealer.</param>
    /// <param name="FirstName">Should contain the contact person's first name of the purchaser dealer.</param>
    /// <param name="Lastname">Should contain the contact person's last name of the purchaser dealer.</param>
    /// <param name="ZIPCode">Should contain the address ZIP code of the purchaser dealer.</param>
    /// <param name="CountryCode">Should contain the address country code of the purchaser dealer. Use two uppercase
    /// letters, such as HU,UK,US, etc.</param>
    /// <param name="MobileNum">Should contain the contact person's mobile phone number.</param>
    /// <param name="FixTelNum">Should contain the contact person's fixed telephone number.</param>
    /// <param name="Email">Should contain the contact person's e-mail address on which the license letter
    /// can be delivered.</param>
    /// <param name="ErrorCode">Output parameter. Will hold information about the success or failure
    /// of the registration</param>
    /// <remarks>Return boolean</remarks>
    public bool validateSOAP(string RequestNum, string LicenceNum, string LicenceType, 
      string VersionNum, string OSVersion, string OSVersionString, string Company, string FirstName, 
      string Lastname, string ZIPCode, string CountryCode, string MobileNum, string FixTelNum, 
      string Email, string Port, string User, string Password, string Domain, string ProxyUrl, out int ErrorCode)
    {
      // The method returns false with ErrorCode -1 when the call throws, including on a
      // non-numeric LicenceNum.
      ErrorCode = -1;
      bool retValue = false;

      // Create the registration object
      registration transactor = getRegistration(ProxyUrl, Port, User, Password, Domain);

      try
      {
        retValue = transactor.ValidateLicense(RequestNum, int.Parse(LicenceNum), LicenceType, VersionNum, OSVersion, OSVersionString,
          Company, FirstName, Lastname, ZIPCode, CountryCode, MobileNum, FixTelNum, Email, out ErrorCode);
      }
      catch{
        ErrorCode=-1;
      }
      return retValue; 
    }

  }
}
