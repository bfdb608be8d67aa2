namespace FleetboardSoap.PerformanceAnalysisService {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getMBPerformanceAnalysisDriverOverviewResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GetMBPerformanceAnalysisDriverOverviewResponseType getMBPerformanceAnalysisDriverOverviewResponseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GetMBPerformanceAnalysisDriverOverviewResponseType GetMBPerformanceAnalysisDriverOverviewResponse {
            get {
                return this.getMBPerformanceAnalysisDriverOverviewResponseField;
            }
            set {
                this.getMBPerformanceAnalysisDriverOverviewResponseField = value;
                this.RaisePropertyChanged("GetMBPerformanceAnalysisDriverOverviewResponse");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getMBPerformanceAnalysisDriverOverviewRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        public getMBPerformanceAnalysisDriverOverview getMBPerformanceAnalysisDriverOverview;
        
        public getMBPerformanceAnalysisDriverOverviewRequest() {
        }
        
        public getMBPerformanceAnalysisDriverOverviewRequest(getMBPerformanceAnalysisDriverOverview getMBPerformanceAnalysisDriverOverview) {
            this.getMBPerformanceAnalysisDriverOverview = getMBPerformanceAnalysisDriverOverview;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getMBPerformanceAnalysisDriverOverviewResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        public getMBPerformanceAnalysisDriverOverviewResponse getMBPerformanceAnalysisDriverOverviewResponse;
        
        public getMBPerformanceAnalysisDriverOverviewResponse1() {
        }
        
        public getMBPerformanceAnalysisDriverOverviewResponse1(getMBPerformanceAnalysisDriverOverviewResponse getMBPerformanceAnalysisDriverOverviewResponse) {
            this.getMBPerformanceAnalysisDriverOverviewResponse = getMBPerformanceAnalysisDriverOverviewResponse;
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class PerformanceAnalysisServiceInterfaceClient : System.ServiceModel.ClientBase<PerformanceAnalysisService.PerformanceAnalysisServiceInterface>, PerformanceAnalysisService.PerformanceAnalysisServiceInterface {
        
        /// <remarks/>
        public PerformanceAnalysisServiceInterfaceClient() {
        }
        
        /// <remarks/>
        public PerformanceAnalysisServiceInterfaceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public PerformanceAnalysisServiceInterfaceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public PerformanceAnalysisServiceInterfaceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public PerformanceAnalysisServiceInterfaceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMBPerformanceAnalysisVehicleResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisVehicle(getMBPerformanceAnalysisVehicleRequest request) {
            return base.Channel.getMBPerformanceAnalysisVehicle(request);
        }
        
        /// <remarks/>
        public getMBPerformanceAnalysisVehicleResponse getMBPerformanceAnalysisVehicle(getMBPerformanceAnalysisVehicle getMBPerformanceAnalysisVehicle1) {
            getMBPerformanceAnalysisVehicleRequest inValue = new getMBPerformanceAnalysisVehicleRequest();
            inValue.getMBPerformanceAnalysisVehicle = getMBPerformanceAnalysisVehicle1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisVehicle(inValue).getMBPerformanceAnalysisVehicleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getMBPerformanceAnalysisVehicleResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisVehicleAsync(getMBPerformanceAnalysisVehicleRequest request) {
            return base.Channel.getMBPerformanceAnalysisVehicleAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getMBPerformanceAnalysisVehicleResponse1> getMBPerformanceAnalysisVehicleAsync(getMBPerformanceAnalysisVehicle getMBPerformanceAnalysisVehicle) {
            getMBPerformanceAnalysisVehicleRequest inValue = new getMBPerformanceAnalysisVehicleRequest();
            inValue.getMBPerformanceAnalysisVehicle = getMBPerformanceAnalysisVehicle;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisVehicleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMBPerformanceAnalysisDriverResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisDriver(getMBPerformanceAnalysisDriverRequest request) {
            return base.Channel.getMBPerformanceAnalysisDriver(request);
        }
        
        /// <remarks/>
        public getMBPerformanceAnalysisDriverResponse getMBPerformanceAnalysisDriver(getMBPerformanceAnalysisDriver getMBPerformanceAnalysisDriver1) {
            getMBPerformanceAnalysisDriverRequest inValue = new getMBPerformanceAnalysisDriverRequest();
            inValue.getMBPerformanceAnalysisDriver = getMBPerformanceAnalysisDriver1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisDriver(inValue).getMBPerformanceAnalysisDriverResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getMBPerformanceAnalysisDriverResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisDriverAsync(getMBPerformanceAnalysisDriverRequest request) {
            return base.Channel.getMBPerformanceAnalysisDriverAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getMBPerformanceAnalysisDriverResponse1> getMBPerformanceAnalysisDriverAsync(getMBPerformanceAnalysisDriver getMBPerformanceAnalysisDriver) {
            getMBPerformanceAnalysisDriverRequest inValue = new getMBPerformanceAnalysisDriverRequest();
            inValue.getMBPerformanceAnalysisDriver = getMBPerformanceAnalysisDriver;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisDriverAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUniversalPerformanceAnalysisVehicleResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisVehicle(getUniversalPerformanceAnalysisVehicleRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisVehicle(request);
        }
        
        /// <remarks/>
        public getUniversalPerformanceAnalysisVehicleResponse getUniversalPerformanceAnalysisVehicle(getUniversalPerformanceAnalysisVehicle getUniversalPerformanceAnalysisVehicle1) {
            getUniversalPerformanceAnalysisVehicleRequest inValue = new getUniversalPerformanceAnalysisVehicleRequest();
            inValue.getUniversalPerformanceAnalysisVehicle = getUniversalPerformanceAnalysisVehicle1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisVehicle(inValue).getUniversalPerformanceAnalysisVehicleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getUniversalPerformanceAnalysisVehicleResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisVehicleAsync(getUniversalPerformanceAnalysisVehicleRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisVehicleAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getUniversalPerformanceAnalysisVehicleResponse1> getUniversalPerformanceAnalysisVehicleAsync(getUniversalPerformanceAnalysisVehicle getUniversalPerformanceAnalysisVehicle) {
            getUniversalPerformanceAnalysisVehicleRequest inValue = new getUniversalPerformanceAnalysisVehicleRequest();
            inValue.getUniversalPerformanceAnalysisVehicle = getUniversalPerformanceAnalysisVehicle;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisVehicleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUniversalPerformanceAnalysisDriverResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisDriver(getUniversalPerformanceAnalysisDriverRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisDriver(request);
        }
        
        /// <remarks/>
        public getUniversalPerformanceAnalysisDriverResponse getUniversalPerformanceAnalysisDriver(getUniversalPerformanceAnalysisDriver getUniversalPerformanceAnalysisDriver1) {
            getUniversalPerformanceAnalysisDriverRequest inValue = new getUniversalPerformanceAnalysisDriverRequest();
            inValue.getUniversalPerformanceAnalysisDriver = getUniversalPerformanceAnalysisDriver1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisDriver(inValue).getUniversalPerformanceAnalysisDriverResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getUniversalPerformanceAnalysisDriverResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisDriverAsync(getUniversalPerformanceAnalysisDriverRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisDriverAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getUniversalPerformanceAnalysisDriverResponse1> getUniversalPerformanceAnalysisDriverAsync(getUniversalPerformanceAnalysisDriver getUniversalPerformanceAnalysisDriver) {
            getUniversalPerformanceAnalysisDriverRequest inValue = new getUniversalPerformanceAnalysisDriverRequest();
            inValue.getUniversalPerformanceAnalysisDriver = getUniversalPerformanceAnalysisDriver;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisDriverAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUniversalPerformanceAnalysisVehicleOverviewResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisVehicleOverview(getUniversalPerformanceAnalysisVehicleOverviewRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisVehicleOverview(request);
        }
        
        /// <remarks/>
        public getUniversalPerformanceAnalysisVehicleOverviewResponse getUniversalPerformanceAnalysisVehicleOverview(getUniversalPerformanceAnalysisVehicleOverview getUniversalPerformanceAnalysisVehicleOverview1) {
            getUniversalPerformanceAnalysisVehicleOverviewRequest inValue = new getUniversalPerformanceAnalysisVehicleOverviewRequest();
            inValue.getUniversalPerformanceAnalysisVehicleOverview = getUniversalPerformanceAnalysisVehicleOverview1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisVehicleOverview(inValue).getUniversalPerformanceAnalysisVehicleOverviewResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getUniversalPerformanceAnalysisVehicleOverviewResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisVehicleOverviewAsync(getUniversalPerformanceAnalysisVehicleOverviewRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisVehicleOverviewAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getUniversalPerformanceAnalysisVehicleOverviewResponse1> getUniversalPerformanceAnalysisVehicleOverviewAsync(getUniversalPerformanceAnalysisVehicleOverview getUniversalPerformanceAnalysisVehicleOverview) {
            getUniversalPerformanceAnalysisVehicleOverviewRequest inValue = new getUniversalPerformanceAnalysisVehicleOverviewRequest();
            inValue.getUniversalPerformanceAnalysisVehicleOverview = getUniversalPerformanceAnalysisVehicleOverview;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisVehicleOverviewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUniversalPerformanceAnalysisDriverOverviewResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisDriverOverview(getUniversalPerformanceAnalysisDriverOverviewRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisDriverOverview(request);
        }
        
        /// <remarks/>
        public getUniversalPerformanceAnalysisDriverOverviewResponse getUniversalPerformanceAnalysisDriverOverview(getUniversalPerformanceAnalysisDriverOverview getUniversalPerformanceAnalysisDriverOverview1) {
            getUniversalPerformanceAnalysisDriverOverviewRequest inValue = new getUniversalPerformanceAnalysisDriverOverviewRequest();
            inValue.getUniversalPerformanceAnalysisDriverOverview = getUniversalPerformanceAnalysisDriverOverview1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisDriverOverview(inValue).getUniversalPerformanceAnalysisDriverOverviewResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getUniversalPerformanceAnalysisDriverOverviewResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getUniversalPerformanceAnalysisDriverOverviewAsync(getUniversalPerformanceAnalysisDriverOverviewRequest request) {
            return base.Channel.getUniversalPerformanceAnalysisDriverOverviewAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getUniversalPerformanceAnalysisDriverOverviewResponse1> getUniversalPerformanceAnalysisDriverOverviewAsync(getUniversalPerformanceAnalysisDriverOverview getUniversalPerformanceAnalysisDriverOverview) {
            getUniversalPerformanceAnalysisDriverOverviewRequest inValue = new getUniversalPerformanceAnalysisDriverOverviewRequest();
            inValue.getUniversalPerformanceAnalysisDriverOverview = getUniversalPerformanceAnalysisDriverOverview;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getUniversalPerformanceAnalysisDriverOverviewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMBPerformanceAnalysisVehicleOverviewResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisVehicleOverview(getMBPerformanceAnalysisVehicleOverviewRequest request) {
            return base.Channel.getMBPerformanceAnalysisVehicleOverview(request);
        }
        
        /// <remarks/>
        public getMBPerformanceAnalysisVehicleOverviewResponse getMBPerformanceAnalysisVehicleOverview(getMBPerformanceAnalysisVehicleOverview getMBPerformanceAnalysisVehicleOverview1) {
            getMBPerformanceAnalysisVehicleOverviewRequest inValue = new getMBPerformanceAnalysisVehicleOverviewRequest();
            inValue.getMBPerformanceAnalysisVehicleOverview = getMBPerformanceAnalysisVehicleOverview1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisVehicleOverview(inValue).getMBPerformanceAnalysisVehicleOverviewResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getMBPerformanceAnalysisVehicleOverviewResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisVehicleOverviewAsync(getMBPerformanceAnalysisVehicleOverviewRequest request) {
            return base.Channel.getMBPerformanceAnalysisVehicleOverviewAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getMBPerformanceAnalysisVehicleOverviewResponse1> getMBPerformanceAnalysisVehicleOverviewAsync(getMBPerformanceAnalysisVehicleOverview getMBPerformanceAnalysisVehicleOverview) {
            getMBPerformanceAnalysisVehicleOverviewRequest inValue = new getMBPerformanceAnalysisVehicleOverviewRequest();
            inValue.getMBPerformanceAnalysisVehicleOverview = getMBPerformanceAnalysisVehicleOverview;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisVehicleOverviewAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getMBPerformanceAnalysisDriverOverviewResponse1 PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisDriverOverview(getMBPerformanceAnalysisDriverOverviewRequest request) {
            return base.Channel.getMBPerformanceAnalysisDriverOverview(request);
        }
        
        /// <remarks/>
        public getMBPerformanceAnalysisDriverOverviewResponse getMBPerformanceAnalysisDriverOverview(getMBPerformanceAnalysisDriverOverview getMBPerformanceAnalysisDriverOverview1) {
            getMBPerformanceAnalysisDriverOverviewRequest inValue = new getMBPerformanceAnalysisDriverOverviewRequest();
            inValue.getMBPerformanceAnalysisDriverOverview = getMBPerformanceAnalysisDriverOverview1;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisDriverOverview(inValue).getMBPerformanceAnalysisDriverOverviewResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getMBPerformanceAnalysisDriverOverviewResponse1> PerformanceAnalysisService.PerformanceAnalysisServiceInterface.getMBPerformanceAnalysisDriverOverviewAsync(getMBPerformanceAnalysisDriverOverviewRequest request) {
            return base.Channel.getMBPerformanceAnalysisDriverOverviewAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<getMBPerformanceAnalysisDriverOverviewResponse1> getMBPerformanceAnalysisDriverOverviewAsync(getMBPerformanceAnalysisDriverOverview getMBPerformanceAnalysisDriverOverview) {
            getMBPerformanceAnalysisDriverOverviewRequest inValue = new getMBPerformanceAnalysisDriverOverviewRequest();
            inValue.getMBPerformanceAnalysisDriverOverview = getMBPerformanceAnalysisDriverOverview;
            return ((PerformanceAnalysisService.PerformanceAnalysisServiceInterface)(this)).getMBPerformanceAnalysisDriverOverviewAsync(inValue);
        }
    }
}
