namespace DradeVik.Tplus.supreg {
    using System.Diagnostics;
    using System.Web.Services;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3062.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="registrationSoap", Namespace="https://licensing-service.example/Licensing")]
    public class registration : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CheckVersionOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckVersionLangCodeOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckVersion2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSoftwareNotificationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupportUntilDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupportOrganizationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionAuthorizationKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVersionAuthorizationKey2OperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterOperationCompleted;
        
        private System.Threading.SendOrPostCallback Register2OperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateLicenseOperationCompleted;
        
        private System.Threading.SendOrPostCallback ValidateLicense2OperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public registration() {
            this.Url = global::DradeVik.Tplus.Properties.Settings.Default.Tplus_Common_supreg_registration;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event CheckVersionCompletedEventHandler CheckVersionCompleted;
        
        public event CheckVersionLangCodeCompletedEventHandler CheckVersionLangCodeCompleted;
        
        public event CheckVersion2CompletedEventHandler CheckVersion2Completed;
        
        public event GetSoftwareNotificationCompletedEventHandler GetSoftwareNotificationCompleted;
        
        public event GetSupportUntilDateCompletedEventHandler GetSupportUntilDateCompleted;
        
        public event GetSupportOrganizationCompletedEventHandler GetSupportOrganizationCompleted;
        
        public event GetVersionAuthorizationKeyCompletedEventHandler GetVersionAuthorizationKeyCompleted;
        
        public event GetVersionAuthorizationKey2CompletedEventHandler GetVersionAuthorizationKey2Completed;
        
        public event RegisterCompletedEventHandler RegisterCompleted;
        
        public event Register2CompletedEventHandler Register2Completed;
        
        public event ValidateLicenseCompletedEventHandler ValidateLicenseCompleted;
        
        public event ValidateLicense2CompletedEventHandler ValidateLicense2Completed;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/CheckVersion", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckVersion(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, out int currentMajor, out int currentMinor, out int currentRevision, out int currentBuild, out string currentVersionName, out string currentVersionDescription, out bool existsNewer) {
            object[] results = this.Invoke("CheckVersion", new object[] {
                        name,
                        major,
                        minor,
                        revision,
                        build,
                        isFromSwitzerland});
            currentMajor = ((int)(results[1]));
            currentMinor = ((int)(results[2]));
            currentRevision = ((int)(results[3]));
            currentBuild = ((int)(results[4]));
            currentVersionName = ((string)(results[5]));
            currentVersionDescription = ((string)(results[6]));
            existsNewer = ((bool)(results[7]));
            return ((bool)(results[0]));
        }
        
        public void CheckVersionAsync(string name, int major, int minor, int revision, int build, bool isFromSwitzerland) {
            this.CheckVersionAsync(name, major, minor, revision, build, isFromSwitzerland, null);
        }
        
        public void CheckVersionAsync(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, object userState) {
            if ((this.CheckVersionOperationCompleted == null)) {
                this.CheckVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckVersionOperationCompleted);
            }
            this.InvokeAsync("CheckVersion", new object[] {
                        name,
                        major,
                        minor,
                        revision,
                        build,
                        isFromSwitzerland}, this.CheckVersionOperationCompleted, userState);
        }
        
        private void OnCheckVersionOperationCompleted(object arg) {
            if ((this.CheckVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckVersionCompleted(this, new CheckVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/CheckVersionLangCode", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckVersionLangCode(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, string languageCode, out int currentMajor, out int currentMinor, out int currentRevision, out int currentBuild, out string currentVersionName, out string currentVersionDescription, out bool existsNewer) {
            object[] results = this.Invoke("CheckVersionLangCode", new object[] {
                        name,
                        major,
                        minor,
                        revision,
                        build,
                        isFromSwitzerland,
                        languageCode});
            currentMajor = ((int)(results[1]));
            currentMinor = ((int)(results[2]));
            currentRevision = ((int)(results[3]));
            currentBuild = ((int)(results[4]));
            currentVersionName = ((string)(results[5]));
            currentVersionDescription = ((string)(results[6]));
            existsNewer = ((bool)(results[7]));
            return ((bool)(results[0]));
        }
        
        public void CheckVersionLangCodeAsync(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, string languageCode) {
            this.CheckVersionLangCodeAsync(name, major, minor, revision, build, isFromSwitzerland, languageCode, null);
        }
        
        public void CheckVersionLangCodeAsync(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, string languageCode, object userState) {
            if ((this.CheckVersionLangCodeOperationCompleted == null)) {
                this.CheckVersionLangCodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckVersionLangCodeOperationCompleted);
            }
            this.InvokeAsync("CheckVersionLangCode", new object[] {
                        name,
                        major,
                        minor,
                        revision,
                        build,
                        isFromSwitzerland,
                        languageCode}, this.CheckVersionLangCodeOperationCompleted, userState);
        }
        
        private void OnCheckVersionLangCodeOperationCompleted(object arg) {
            if ((this.CheckVersionLangCodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckVersionLangCodeCompleted(this, new CheckVersionLangCodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/CheckVersion2", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckVersion2(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, string languageCode, out int currentMajor, out int currentMinor, out int currentRevision, out int currentBuild, out string currentVersionName, out string currentVersionDescription, out bool existsNewer, out string downloadUrl) {
            object[] results = this.Invoke("CheckVersion2", new object[] {
                        name,
                        major,
                        minor,
                        revision,
                        build,
                        isFromSwitzerland,
                        languageCode});
            currentMajor = ((int)(results[1]));
            currentMinor = ((int)(results[2]));
            currentRevision = ((int)(results[3]));
            currentBuild = ((int)(results[4]));
            currentVersionName = ((string)(results[5]));
            currentVersionDescription = ((string)(results[6]));
            existsNewer = ((bool)(results[7]));
            downloadUrl = ((string)(results[8]));
            return ((bool)(results[0]));
        }
        
        public void CheckVersion2Async(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, string languageCode) {
            this.CheckVersion2Async(name, major, minor, revision, build, isFromSwitzerland, languageCode, null);
        }
        
        public void CheckVersion2Async(string name, int major, int minor, int revision, int build, bool isFromSwitzerland, string languageCode, object userState) {
            if ((this.CheckVersion2OperationCompleted == null)) {
                this.CheckVersion2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckVersion2OperationCompleted);
            }
            this.InvokeAsync("CheckVersion2", new object[] {
                        name,
                        major,
                        minor,
                        revision,
                        build,
                        isFromSwitzerland,
                        languageCode}, this.CheckVersion2OperationCompleted, userState);
        }
        
        private void OnCheckVersion2OperationCompleted(object arg) {
            if ((this.CheckVersion2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckVersion2Completed(this, new CheckVersion2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/GetSoftwareNotification", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetSoftwareNotification(int licenceNumber, string langCode, int versionMajor, int versionMinor, int versionBuild, int versionRevision, out string title, out string url, out System.DateTime start, out System.DateTime end, out int showTyp) {
            object[] results = this.Invoke("GetSoftwareNotification", new object[] {
                        licenceNumber,
                        langCode,
                        versionMajor,
                        versionMinor,
                        versionBuild,
                        versionRevision});
            title = ((string)(results[1]));
            url = ((string)(results[2]));
            start = ((System.DateTime)(results[3]));
            end = ((System.DateTime)(results[4]));
            showTyp = ((int)(results[5]));
            return ((bool)(results[0]));
        }
        
        public void GetSoftwareNotificationAsync(int licenceNumber, string langCode, int versionMajor, int versionMinor, int versionBuild, int versionRevision) {
            this.GetSoftwareNotificationAsync(licenceNumber, langCode, versionMajor, versionMinor, versionBuild, versionRevision, null);
        }
        
        public void GetSoftwareNotificationAsync(int licenceNumber, string langCode, int versionMajor, int versionMinor, int versionBuild, int versionRevision, object userState) {
            if ((this.GetSoftwareNotificationOperationCompleted == null)) {
                this.GetSoftwareNotificationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSoftwareNotificationOperationCompleted);
            }
            this.InvokeAsync("GetSoftwareNotification", new object[] {
                        licenceNumber,
                        langCode,
                        versionMajor,
                        versionMinor,
                        versionBuild,
                        versionRevision}, this.GetSoftwareNotificationOperationCompleted, userState);
        }
        
        private void OnGetSoftwareNotificationOperationCompleted(object arg) {
            if ((this.GetSoftwareNotificationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSoftwareNotificationCompleted(this, new GetSoftwareNotificationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/GetSupportUntilDate", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetSupportUntilDate(string validationStr, int licenceNumber, out string supportUntilDateStr, out int numOfSupportContracts, out bool hideInformation) {
            object[] results = this.Invoke("GetSupportUntilDate", new object[] {
                        validationStr,
                        licenceNumber});
            supportUntilDateStr = ((string)(results[1]));
            numOfSupportContracts = ((int)(results[2]));
            hideInformation = ((bool)(results[3]));
            return ((bool)(results[0]));
        }
        
        public void GetSupportUntilDateAsync(string validationStr, int licenceNumber) {
            this.GetSupportUntilDateAsync(validationStr, licenceNumber, null);
        }
        
        public void GetSupportUntilDateAsync(string validationStr, int licenceNumber, object userState) {
            if ((this.GetSupportUntilDateOperationCompleted == null)) {
                this.GetSupportUntilDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSupportUntilDateOperationCompleted);
            }
            this.InvokeAsync("GetSupportUntilDate", new object[] {
                        validationStr,
                        licenceNumber}, this.GetSupportUntilDateOperationCompleted, userState);
        }
        
        private void OnGetSupportUntilDateOperationCompleted(object arg) {
            if ((this.GetSupportUntilDateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSupportUntilDateCompleted(this, new GetSupportUntilDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/GetSupportOrganization", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetSupportOrganization(int licenceNumber, out string organizationName, out string supportTelephone, out string telFixnet, out string supportEmail, out string organizationUrl, out string zip, out string place) {
            object[] results = this.Invoke("GetSupportOrganization", new object[] {
                        licenceNumber});
            organizationName = ((string)(results[1]));
            supportTelephone = ((string)(results[2]));
            telFixnet = ((string)(results[3]));
            supportEmail = ((string)(results[4]));
            organizationUrl = ((string)(results[5]));
            zip = ((string)(results[6]));
            place = ((string)(results[7]));
            return ((bool)(results[0]));
        }
        
        public void GetSupportOrganizationAsync(int licenceNumber) {
            this.GetSupportOrganizationAsync(licenceNumber, null);
        }
        
        public void GetSupportOrganizationAsync(int licenceNumber, object userState) {
            if ((this.GetSupportOrganizationOperationCompleted == null)) {
                this.GetSupportOrganizationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSupportOrganizationOperationCompleted);
            }
            this.InvokeAsync("GetSupportOrganization", new object[] {
                        licenceNumber}, this.GetSupportOrganizationOperationCompleted, userState);
        }
        
        private void OnGetSupportOrganizationOperationCompleted(object arg) {
            if ((this.GetSupportOrganizationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSupportOrganizationCompleted(this, new GetSupportOrganizationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/GetVersionAuthorizationKey", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetVersionAuthorizationKey(string registrationQryStr, string validationStr, int licenseNumber, string licenseType, string softwareversion, bool isFromSwitzerland, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out string versionKey, out bool deleteOnAuthorization, out int errorcode) {
            object[] results = this.Invoke("GetVersionAuthorizationKey", new object[] {
                        registrationQryStr,
                        validationStr,
                        licenseNumber,
                        licenseType,
                        softwareversion,
                        isFromSwitzerland,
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
            versionKey = ((string)(results[1]));
            deleteOnAuthorization = ((bool)(results[2]));
            errorcode = ((int)(results[3]));
            return ((bool)(results[0]));
        }
        
        public void GetVersionAuthorizationKeyAsync(string registrationQryStr, string validationStr, int licenseNumber, string licenseType, string softwareversion, bool isFromSwitzerland, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.GetVersionAuthorizationKeyAsync(registrationQryStr, validationStr, licenseNumber, licenseType, softwareversion, isFromSwitzerland, osVersion, osVersionString, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        public void GetVersionAuthorizationKeyAsync(string registrationQryStr, string validationStr, int licenseNumber, string licenseType, string softwareversion, bool isFromSwitzerland, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
            if ((this.GetVersionAuthorizationKeyOperationCompleted == null)) {
                this.GetVersionAuthorizationKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionAuthorizationKeyOperationCompleted);
            }
            this.InvokeAsync("GetVersionAuthorizationKey", new object[] {
                        registrationQryStr,
                        validationStr,
                        licenseNumber,
                        licenseType,
                        softwareversion,
                        isFromSwitzerland,
                        osVersion,
                        osVersionString,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email}, this.GetVersionAuthorizationKeyOperationCompleted, userState);
        }
        
        private void OnGetVersionAuthorizationKeyOperationCompleted(object arg) {
            if ((this.GetVersionAuthorizationKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionAuthorizationKeyCompleted(this, new GetVersionAuthorizationKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/GetVersionAuthorizationKey2", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetVersionAuthorizationKey2(string registrationQryStr, string validationStr, int licenseNumber, string licenseType, string softwareversion, bool isFromSwitzerland, string osVersion, string osVersionString, string sqlserverInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out string versionKey, out bool deleteOnAuthorization, out int errorcode) {
            object[] results = this.Invoke("GetVersionAuthorizationKey2", new object[] {
                        registrationQryStr,
                        validationStr,
                        licenseNumber,
                        licenseType,
                        softwareversion,
                        isFromSwitzerland,
                        osVersion,
                        osVersionString,
                        sqlserverInfo,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email});
            versionKey = ((string)(results[1]));
            deleteOnAuthorization = ((bool)(results[2]));
            errorcode = ((int)(results[3]));
            return ((bool)(results[0]));
        }
        
        public void GetVersionAuthorizationKey2Async(string registrationQryStr, string validationStr, int licenseNumber, string licenseType, string softwareversion, bool isFromSwitzerland, string osVersion, string osVersionString, string sqlserverInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.GetVersionAuthorizationKey2Async(registrationQryStr, validationStr, licenseNumber, licenseType, softwareversion, isFromSwitzerland, osVersion, osVersionString, sqlserverInfo, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        public void GetVersionAuthorizationKey2Async(string registrationQryStr, string validationStr, int licenseNumber, string licenseType, string softwareversion, bool isFromSwitzerland, string osVersion, string osVersionString, string sqlserverInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
            if ((this.GetVersionAuthorizationKey2OperationCompleted == null)) {
                this.GetVersionAuthorizationKey2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetVersionAuthorizationKey2OperationCompleted);
            }
            this.InvokeAsync("GetVersionAuthorizationKey2", new object[] {
                        registrationQryStr,
                        validationStr,
                        licenseNumber,
                        licenseType,
                        softwareversion,
                        isFromSwitzerland,
                        osVersion,
                        osVersionString,
                        sqlserverInfo,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email}, this.GetVersionAuthorizationKey2OperationCompleted, userState);
        }
        
        private void OnGetVersionAuthorizationKey2OperationCompleted(object arg) {
            if ((this.GetVersionAuthorizationKey2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetVersionAuthorizationKey2Completed(this, new GetVersionAuthorizationKey2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/Register", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Register(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out string releaseNumber, out int errorcode) {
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
            errorcode = ((int)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void RegisterAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.RegisterAsync(registrationQryStr, licenseNumber, licenseType, softwareVersion, osVersion, osVersionString, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        public void RegisterAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
            if ((this.RegisterOperationCompleted == null)) {
                this.RegisterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterOperationCompleted);
            }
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
        
        private void OnRegisterOperationCompleted(object arg) {
            if ((this.RegisterCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RegisterCompleted(this, new RegisterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/Register2", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Register2(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string sqlserverInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out string releaseNumber, out int errorcode) {
            object[] results = this.Invoke("Register2", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        sqlserverInfo,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email});
            releaseNumber = ((string)(results[1]));
            errorcode = ((int)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void Register2Async(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string sqlserverInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.Register2Async(registrationQryStr, licenseNumber, licenseType, softwareVersion, osVersion, osVersionString, sqlserverInfo, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        public void Register2Async(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string sqlserverInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
            if ((this.Register2OperationCompleted == null)) {
                this.Register2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegister2OperationCompleted);
            }
            this.InvokeAsync("Register2", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        sqlserverInfo,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email}, this.Register2OperationCompleted, userState);
        }
        
        private void OnRegister2OperationCompleted(object arg) {
            if ((this.Register2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.Register2Completed(this, new Register2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/ValidateLicense", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ValidateLicense(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out bool deleteOnValidation, out int errorcode) {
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
            deleteOnValidation = ((bool)(results[1]));
            errorcode = ((int)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void ValidateLicenseAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.ValidateLicenseAsync(registrationQryStr, licenseNumber, licenseType, softwareVersion, osVersion, osVersionString, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        public void ValidateLicenseAsync(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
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
        
        private void OnValidateLicenseOperationCompleted(object arg) {
            if ((this.ValidateLicenseCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ValidateLicenseCompleted(this, new ValidateLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("https://licensing-service.example/Licensing/ValidateLicense2", RequestNamespace="https://licensing-service.example/Licensing", ResponseNamespace="https://licensing-service.example/Licensing", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ValidateLicense2(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string sqlVersionInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, out bool deleteOnValidation, out int errorcode) {
            object[] results = this.Invoke("ValidateLicense2", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        sqlVersionInfo,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email});
            deleteOnValidation = ((bool)(results[1]));
            errorcode = ((int)(results[2]));
            return ((bool)(results[0]));
        }
        
        public void ValidateLicense2Async(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string sqlVersionInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email) {
            this.ValidateLicense2Async(registrationQryStr, licenseNumber, licenseType, softwareVersion, osVersion, osVersionString, sqlVersionInfo, companyName, firstName, lastName, zipCode, countryCode, mobileNumber, fixedNumber, email, null);
        }
        
        public void ValidateLicense2Async(string registrationQryStr, int licenseNumber, string licenseType, string softwareVersion, string osVersion, string osVersionString, string sqlVersionInfo, string companyName, string firstName, string lastName, string zipCode, string countryCode, string mobileNumber, string fixedNumber, string email, object userState) {
            if ((this.ValidateLicense2OperationCompleted == null)) {
                this.ValidateLicense2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnValidateLicense2OperationCompleted);
            }
            this.InvokeAsync("ValidateLicense2", new object[] {
                        registrationQryStr,
                        licenseNumber,
                        licenseType,
                        softwareVersion,
                        osVersion,
                        osVersionString,
                        sqlVersionInfo,
                        companyName,
                        firstName,
                        lastName,
                        zipCode,
                        countryCode,
                        mobileNumber,
                        fixedNumber,
                        email}, this.ValidateLicense2OperationCompleted, userState);
        }
        
        private void OnValidateLicense2OperationCompleted(object arg) {
            if ((this.ValidateLicense2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ValidateLicense2Completed(this, new ValidateLicense2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
