/*
 * Calls a licensing SOAP service with two operations, Register and ValidateLicense, which send the
 * same fourteen request values. Each can run blocking, through Invoke, unpacking the returned
 * object array into a return value and out parameters, or through InvokeAsync, whose callback
 * raises a completed event with an arguments object that rethrows any error when a result is read.
 * The service address comes from Settings.Default. The constructor, the Url setter and the
 * UseDefaultCredentials setter share one flag that decides whether default credentials turned on
 * for a local-host address get turned off when the address changes.
 */
namespace DradeVik.Tplus.supreg {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="registrationSoap", Namespace="https://licensing.example/Licensing")]
    public class registration : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Created on the first asynchronous Register call and reused after, so each call posts
        /// completion to the same OnRegisterOperationCompleted.
        /// </summary>
        private System.Threading.SendOrPostCallback RegisterOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateLicenseOperationCompleted;
        
        /// <summary>
        /// False only while default credentials were switched on by the constructor for a
        /// local-host address and no caller has set them; only then may the Url setter switch them
        /// off again.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public registration() {
            // The address comes from application settings; a caller may change it later through
            // Url.
            this.Url = global::DradeVik.Tplus.Properties.Settings.Default.Tplus_Common_supreg_registration;
            // A local-host address on port 1024 or above gets default credentials without the
            // caller asking, marked as not explicit.
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // Marking other addresses as explicit keeps the Url setter from ever touching the
                // credentials.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // Default credentials go off only when moving from a local-host address to a
                // non-local one and nobody set them. Example: constructed with localhost on port
                // 8080, then Url set to a remote host, UseDefaultCredentials becomes false; had
                // the caller assigned UseDefaultCredentials first, it stays as set.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // The base property is used so the flag stays false; the overriding setter
                    // would mark it explicit.
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                // Any assignment, even of the current value, counts as explicit, so later Url
                // changes keep this choice.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event RegisterCompletedEventHandler RegisterCompleted;
        
        /// <remarks/>
        public event ValidateLicenseCompletedEventHandler ValidateLicenseCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing.example/Licensing/Register", RequestNamespace="https://licensing.example/Licensing", ResponseNamespace="https://licensing.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Register(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out string releaseNumber, out int errorcode) {
            // The array order must match the service's request parameters. The response array
            // holds the return value at index 0, then releaseNumber and errorcode.
            object[] results = this.Invoke("Register", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email});
            releaseNumber = ((string)(results[1]));
            // errorcode is unboxed directly, so a null there throws rather than giving 0.
            errorcode = ((int)(results[2]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void RegisterAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.RegisterAsync(registrationQryStr, licenseNumber, licenseType, softwareVersion, osVersion, osVersionString, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        /// <remarks/>
        public void RegisterAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
            // The callback is built lazily once and shared by every later asynchronous Register
            // call.
            if ((this.RegisterOperationCompleted == null)) {
                this.RegisterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterOperationCompleted);
            }
            // Returns at once; the result arrives later through OnRegisterOperationCompleted, with
            // userState handed back so the caller can tell calls apart.
            this.InvokeAsync("Register", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email}, this.RegisterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the base class's InvokeCompletedEventArgs; with no subscriber to
        /// RegisterCompleted the results are dropped.
        /// </summary>
        private void OnRegisterOperationCompleted(object arg) {
            if ((this.RegisterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error and cancellation pass into the event arguments, so reading a result of a
                // failed or cancelled call throws there.
                this.RegisterCompleted(this, new RegisterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing.example/Licensing/ValidateLicense", RequestNamespace="https://licensing.example/Licensing", ResponseNamespace="https://licensing.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ValidateLicense(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out int errorcode) {
            // Same request values as Register; this response holds the return value at index 0 and
            // errorcode at index 1, with no release number.
            object[] results = this.Invoke("ValidateLicense", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email});
            errorcode = ((int)(results[1]));
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void ValidateLicenseAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.ValidateLicenseAsync(registrationQryStr, licenseNumber, licenseType, softwareVersion, osVersion, osVersionString, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        /// <remarks/>
        public void ValidateLicenseAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
            // Built once, like the Register callback, then reused.
            if ((this.ValidateLicenseOperationCompleted == null)) {
                this.ValidateLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateLicenseOperationCompleted);
            }
            this.InvokeAsync("ValidateLicense", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email}, this.ValidateLicenseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same as OnRegisterOperationCompleted, for ValidateLicenseCompleted; unsubscribed results
        /// are dropped.
        /// </summary>
        private void OnValidateLicenseOperationCompleted(object arg) {
            if ((this.ValidateLicenseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ValidateLicenseCompleted(this, new ValidateLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            // Forwards to the base class, which cancels the pending call started with the same
            // userState.
            base.CancelAsync(userState);
        }
        
        /// <summary>
        /// True only when the host is localhost, in any letter case, and the port is 1024 or more.
        /// Example: localhost on port 8080 gives true; on port 80, or another host on 8080, gives
        /// false. Null or empty gives false.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // An address that is not an absolute URI makes this constructor throw
            // UriFormatException, so the check fails with an exception rather than returning
            // false.
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void RegisterCompletedEventHandler(object sender, RegisterCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RegisterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the response values in the order the service returns them: return value,
        /// releaseNumber, errorcode.
        /// </summary>
        private object[] results;
        
        internal RegisterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                // Throws if the call failed or was cancelled, wrapping the error in
                // TargetInvocationException or giving InvalidOperationException, before the array
                // is touched.
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string releaseNumber {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        /// <remarks/>
        public int errorcode {
            get {
                this.RaiseExceptionIfNecessary();
                // Index 2, unboxed to int, so the array must hold errorcode there.
                return ((int)(this.results[2]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    public delegate void ValidateLicenseCompletedEventHandler(object sender, ValidateLicenseCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ValidateLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the return value at index 0 and errorcode at index 1.
        /// </summary>
        private object[] results;
        
        internal ValidateLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Reading either property first rethrows any failure or cancellation of the call.
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public int errorcode {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxed from index 1; a null there throws.
                return ((int)(this.results[1]));
            }
        }
    }
}
