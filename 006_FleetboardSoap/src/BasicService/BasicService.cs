namespace FleetboardSoap.BasicService
{
    /// <summary>
    /// Interface "BasicService"
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/BasicService", ConfigurationName="BasicService.BasicService")]
    public interface BasicService
    {

        [System.ServiceModel.OperationContractAttribute(Action="login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        loginResponse1 login(loginRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="login", ReplyAction="*")]
        System.Threading.Tasks.Task<loginResponse1> loginAsync(loginRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="logout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        logoutResponse1 logout(logoutRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="logout", ReplyAction="*")]
        System.Threading.Tasks.Task<logoutResponse1> logoutAsync(logoutRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getFleet", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getFleetResponse1 getFleet(getFleetRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getFleet", ReplyAction="*")]
        System.Threading.Tasks.Task<getFleetResponse1> getFleetAsync(getFleetRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getVehicle", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getVehicleResponse1 getVehicle(getVehicleRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<getVehicleResponse1> getVehicleAsync(getVehicleRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getVehicleGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getVehicleGroupResponse1 getVehicleGroup(getVehicleGroupRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getVehicleGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<getVehicleGroupResponse1> getVehicleGroupAsync(getVehicleGroupRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getServerProperties", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getServerPropertiesResponse1 getServerProperties(getServerPropertiesRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getServerProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<getServerPropertiesResponse1> getServerPropertiesAsync(getServerPropertiesRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getStatusDef", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getStatusDefResponse1 getStatusDef(getStatusDefRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getStatusDef", ReplyAction="*")]
        System.Threading.Tasks.Task<getStatusDefResponse1> getStatusDefAsync(getStatusDefRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getUserResponse1 getUser(getUserRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getUser", ReplyAction="*")]
        System.Threading.Tasks.Task<getUserResponse1> getUserAsync(getUserRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getDriver", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getDriverResponse1 getDriver(getDriverRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getDriver", ReplyAction="*")]
        System.Threading.Tasks.Task<getDriverResponse1> getDriverAsync(getDriverRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getCurrentUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getCurrentUserResponse1 getCurrentUser(getCurrentUserRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getCurrentUser", ReplyAction="*")]
        System.Threading.Tasks.Task<getCurrentUserResponse1> getCurrentUserAsync(getCurrentUserRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getDriverGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FleetboardSoap.BasicService.RIGHT[]))]
        getDriverGroupResponse1 getDriverGroup(getDriverGroupRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="getDriverGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<getDriverGroupResponse1> getDriverGroupAsync(getDriverGroupRequest1 request);
    }
}
