/*
 * Written: the svcutil message and data types of the BasicService operations are not in the repository. These carry the
 * members the facades (BasicServiceFacade, DownloadServiceFacade) set and read, in the wire shape of the contract's
 * XmlSerializer format (namespace http://www.fleetboard.com/data, as FbFaultDetails names it); the operations nothing
 * calls have empty messages.
 */
namespace FleetboardSoap.BasicService
{
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class loginRequest1
    {
        /// <summary>
        /// With IsWrapped=false the login element is placed straight into the SOAP body with no
        /// operation wrapper around it. The body member's name and namespace alone therefore decide
        /// the element the service receives, and both attributes name the same namespace for it.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public login login;

        /// <summary>
        /// Leaves login null, so the message carries no request content until the field is set.
        /// </summary>
        public loginRequest1()
        {
        }

        /// <summary>
        /// Stores the given object by reference, so changes made to it after construction still
        /// show up in the message that is sent.
        /// </summary>
        public loginRequest1(login login)
        {
            this.login = login;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class login
    {
        /// <summary>
        /// Written as the LoginRequest child of the login body element. When the property is null,
        /// XmlSerializer writes no child at all, because the element is not marked nullable.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LoginRequest")]
        public LoginRequest LoginRequest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class LoginRequest
    {
        /// <summary>
        /// Each string is written as element text exactly as given. A member left null is omitted
        /// from the request rather than sent as an empty element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Fleetname")]
        public string Fleetname { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("User")]
        public string User { get; set; }

        /// <summary>
        /// The password is written as plain element text. This type does no encoding or masking of
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Password")]
        public string Password { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class loginResponse1
    {
        /// <summary>
        /// On receive, the loginResponse element of the unwrapped body is read into this field. A
        /// reply without that element leaves the field null, so reading LoginResponse through it
        /// needs a null check.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public loginResponse loginResponse;

        public loginResponse1()
        {
        }

        public loginResponse1(loginResponse loginResponse)
        {
            this.loginResponse = loginResponse;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class loginResponse
    {
        /// <summary>
        /// Null when the reply's loginResponse element has no LoginResponse child, which also
        /// leaves the session id unreachable.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LoginResponse")]
        public LoginResponse LoginResponse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class LoginResponse
    {
        /// <summary>
        /// sessionid is the only member declared for the reply. XmlSerializer skips any other child
        /// elements the service sends, because it ignores unknown elements, and a missing sessionid
        /// element leaves this null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sessionid")]
        public string sessionid { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class logoutRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public logout logout;

        public logoutRequest1()
        {
        }

        public logoutRequest1(logout logout)
        {
            this.logout = logout;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class logout
    {
        /// <summary>
        /// LogoutRequest declares no members, so a non-null instance is sent as an empty
        /// LogoutRequest element. Leaving this property null sends the logout element with no
        /// child.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LogoutRequest")]
        public LogoutRequest LogoutRequest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class LogoutRequest
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class logoutResponse1
    {
        /// <summary>
        /// Read from the unwrapped body like the other responses. It is null when the reply lacks a
        /// logoutResponse element.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public logoutResponse logoutResponse;

        public logoutResponse1()
        {
        }

        public logoutResponse1(logoutResponse logoutResponse)
        {
            this.logoutResponse = logoutResponse;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class logoutResponse
    {
        [System.Xml.Serialization.XmlElementAttribute("LogoutResponse")]
        public LogoutResponse LogoutResponse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class LogoutResponse
    {
        /// <summary>
        /// OK is kept as text, so whatever value the service puts there reaches callers unparsed. A
        /// missing OK element leaves it null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("OK")]
        public string OK { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCurrentUserRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getCurrentUser getCurrentUser;

        public getCurrentUserRequest1()
        {
        }

        public getCurrentUserRequest1(getCurrentUser getCurrentUser)
        {
            this.getCurrentUser = getCurrentUser;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getCurrentUser
    {
        /// <summary>
        /// Null here means the getCurrentUser element goes out empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GetCurrentUserRequest")]
        public GetCurrentUserRequest GetCurrentUserRequest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetCurrentUserRequest
    {
        /// <summary>
        /// XmlSerializer pairs version with versionSpecified. For example, setting version = 3
        /// alone sends no version element, because nothing is written while versionSpecified is
        /// false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("version")]
        public int version { get; set; }

        /// <summary>
        /// Excluded from the XML itself. On read, XmlSerializer sets it to true only when a version
        /// element was present, which tells a real 0 apart from a missing value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool versionSpecified { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCurrentUserResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getCurrentUserResponse getCurrentUserResponse;

        public getCurrentUserResponse1()
        {
        }

        public getCurrentUserResponse1(getCurrentUserResponse getCurrentUserResponse)
        {
            this.getCurrentUserResponse = getCurrentUserResponse;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getCurrentUserResponse
    {
        [System.Xml.Serialization.XmlElementAttribute("GetCurrentUserResponse")]
        public GetCurrentUserResponse GetCurrentUserResponse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetCurrentUserResponse
    {
        /// <summary>
        /// User maps to TmSoapUserType, which declares no members. The deserialized object
        /// therefore shows only whether a User element came back, and its child elements are
        /// dropped as unknown.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("User")]
        public TmSoapUserType User { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class TmSoapUserType
    {
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class RIGHT
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getVehicleRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getVehicle getVehicle;

        public getVehicleRequest1()
        {
        }

        public getVehicleRequest1(getVehicle getVehicle)
        {
            this.getVehicle = getVehicle;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getVehicle
    {
        /// <summary>
        /// The element name comes from the XmlElement attribute, not from the property, so renaming
        /// the property in C# leaves the XML unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GetVehicleRequest")]
        public GetVehicleRequest GetVehicleRequest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetVehicleRequest
    {
        [System.Xml.Serialization.XmlElementAttribute("version")]
        public int version { get; set; }

        /// <summary>
        /// The same Specified pairing as in GetCurrentUserRequest applies: version stays off the
        /// wire unless this flag is set to true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool versionSpecified { get; set; }

        /// <summary>
        /// offset and limit are strings. A null one is left out of the request, and a set one goes
        /// as the exact text given. For example, limit = "50" is sent as a limit element with text
        /// 50, with no number check on this side.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("offset")]
        public string offset { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getVehicleResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getVehicleResponse getVehicleResponse;

        public getVehicleResponse1()
        {
        }

        public getVehicleResponse1(getVehicleResponse getVehicleResponse)
        {
            this.getVehicleResponse = getVehicleResponse;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getVehicleResponse
    {
        [System.Xml.Serialization.XmlElementAttribute("GetVehicleResponse")]
        public GetVehicleResponse GetVehicleResponse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetVehicleResponse
    {
        /// <summary>
        /// Each vehicle arrives as its own VEHICLE element directly under GetVehicleResponse, with
        /// no wrapping list element. When the reply has none, XmlSerializer leaves the array null
        /// instead of empty, so taking a count needs a null check first.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("VEHICLE")]
        public VEHICLE[] VEHICLE { get; set; }

        /// <summary>
        /// responseSize, resultSize and limit stay as the text the service sends. Comparing them as
        /// numbers, for example to decide whether another page follows, needs parsing first, and a
        /// missing element leaves the string null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("responseSize")]
        public string responseSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("resultSize")]
        public string resultSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class VEHICLE
    {
        /// <summary>
        /// Id is a long with no Specified flag, so it is always written, and it reads as 0 when the
        /// element is absent. A value of 0 therefore cannot tell a missing id from a real one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Id")]
        public long Id { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("CHASSIS")]
        public string CHASSIS { get; set; }

        /// <summary>
        /// Null when the vehicle has no FLEETVEHICLE element, so reading REGISTRATION through it
        /// needs a null check.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FLEETVEHICLE")]
        public VEHICLEFLEETVEHICLE FLEETVEHICLE { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class VEHICLEFLEETVEHICLE
    {
        /// <summary>
        /// Null when the FLEETVEHICLE element has no REGISTRATION child.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("REGISTRATION")]
        public string REGISTRATION { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDriverRequest
    {
        /// <summary>
        /// The body element getDriver is placed straight into the SOAP body, the same way as in the
        /// other unwrapped requests.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getDriver getDriver;

        public getDriverRequest()
        {
        }

        public getDriverRequest(getDriver getDriver)
        {
            this.getDriver = getDriver;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getDriver
    {
        /// <summary>
        /// The property is named GetDriverRequest but its type is GetDriverRequestType. The wire
        /// name GetDriverRequest comes from the attribute, so renaming either one in C# changes
        /// nothing on the wire.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GetDriverRequest")]
        public GetDriverRequestType GetDriverRequest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class GetDriverRequestType
    {
        /// <summary>
        /// Status is written only while StatusSpecified is true. Without that flag the request
        /// carries no Status element, whatever value the property holds.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Status")]
        public driverStatusType Status { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("version")]
        public int version { get; set; }

        /// <summary>
        /// Controls version the same way StatusSpecified controls Status. Both flags are
        /// independent, so a request can carry either, both or neither.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool versionSpecified { get; set; }

        /// <summary>
        /// Same rule as the vehicle request: null leaves the element out, and any set text is sent
        /// unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("offset")]
        public string offset { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDriverResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getDriverResponse getDriverResponse;

        public getDriverResponse1()
        {
        }

        public getDriverResponse1(getDriverResponse getDriverResponse)
        {
            this.getDriverResponse = getDriverResponse;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getDriverResponse
    {
        [System.Xml.Serialization.XmlElementAttribute("GetDriverResponse")]
        public GetDriverResponseType GetDriverResponse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class GetDriverResponseType
    {
        /// <summary>
        /// Repeated DriverInfo elements sit directly under the response element. The array is null,
        /// not empty, when the reply lists no drivers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DriverInfo")]
        public GetDriverResponseTypeDriverInfo[] DriverInfo { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("responseSize")]
        public string responseSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("resultSize")]
        public string resultSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetDriverResponseTypeDriverInfo
    {
        /// <summary>
        /// Like VEHICLE.Id, this has no Specified flag and reads as 0 when the element is missing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DriverNameID")]
        public long DriverNameID { get; set; }

        /// <summary>
        /// FirstName and LastName are each null when their element is absent, so building a display
        /// name from them needs null handling.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FirstName")]
        public string FirstName { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("LastName")]
        public string LastName { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getServerPropertiesRequest1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getServerProperties getServerProperties;

        public getServerPropertiesRequest1()
        {
        }

        public getServerPropertiesRequest1(getServerProperties getServerProperties)
        {
            this.getServerProperties = getServerProperties;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getServerProperties
    {
        [System.Xml.Serialization.XmlElementAttribute("GetServerPropertiesRequest")]
        public GetServerPropertiesRequest GetServerPropertiesRequest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetServerPropertiesRequest
    {
        /// <summary>
        /// Property repeats as Property elements directly inside the request. A null or zero-length
        /// array writes no Property element at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public GetServerPropertiesRequestProperty[] Property { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("offset")]
        public string offset { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getServerPropertiesResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getServerPropertiesResponse getServerPropertiesResponse;

        public getServerPropertiesResponse1()
        {
        }

        public getServerPropertiesResponse1(getServerPropertiesResponse getServerPropertiesResponse)
        {
            this.getServerPropertiesResponse = getServerPropertiesResponse;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getServerPropertiesResponse
    {
        [System.Xml.Serialization.XmlElementAttribute("GetServerPropertiesResponse")]
        public GetServerPropertiesResponse GetServerPropertiesResponse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetServerPropertiesResponse
    {
        /// <summary>
        /// The reply's Property elements map to PropertyType, which declares no members, so each
        /// item only records that an element was there. The array length equals the number of
        /// Property elements returned, and the array is null when there are none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public PropertyType[] Property { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("responseSize")]
        public string responseSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("resultSize")]
        public string resultSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class PropertyType
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getFleetRequest1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getFleetResponse1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getVehicleGroupRequest1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getVehicleGroupResponse1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getStatusDefRequest
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getStatusDefResponse1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUserRequest1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUserResponse1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDriverGroupRequest1
    {
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDriverGroupResponse1
    {
    }
}
