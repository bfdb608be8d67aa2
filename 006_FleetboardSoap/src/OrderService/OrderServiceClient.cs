namespace FleetboardSoap.OrderService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class OrderServiceClient : System.ServiceModel.ClientBase<OrderService>, OrderService {
        
        public OrderServiceClient() {
        }
        
        public OrderServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OrderServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OrderServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OrderServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.insertOrderResponse1 FleetboardSoap.OrderService.OrderService.insertOrder(FleetboardSoap.OrderService.insertOrderRequest request) {
            return base.Channel.insertOrder(request);
        }
        
        public FleetboardSoap.OrderService.insertOrderResponse insertOrder(FleetboardSoap.OrderService.insertOrder insertOrder1) {
            FleetboardSoap.OrderService.insertOrderRequest inValue = new FleetboardSoap.OrderService.insertOrderRequest();
            inValue.insertOrder = insertOrder1;
            FleetboardSoap.OrderService.insertOrderResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).insertOrder(inValue);
            return retVal.insertOrderResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.insertOrderResponse1> FleetboardSoap.OrderService.OrderService.insertOrderAsync(FleetboardSoap.OrderService.insertOrderRequest request) {
            return base.Channel.insertOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.insertOrderResponse1> insertOrderAsync(FleetboardSoap.OrderService.insertOrder insertOrder) {
            FleetboardSoap.OrderService.insertOrderRequest inValue = new FleetboardSoap.OrderService.insertOrderRequest();
            inValue.insertOrder = insertOrder;
            return ((FleetboardSoap.OrderService.OrderService)(this)).insertOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.updateOrderResponse1 FleetboardSoap.OrderService.OrderService.updateOrder(FleetboardSoap.OrderService.updateOrderRequest request) {
            return base.Channel.updateOrder(request);
        }
        
        public FleetboardSoap.OrderService.updateOrderResponse updateOrder(FleetboardSoap.OrderService.updateOrder updateOrder1) {
            FleetboardSoap.OrderService.updateOrderRequest inValue = new FleetboardSoap.OrderService.updateOrderRequest();
            inValue.updateOrder = updateOrder1;
            FleetboardSoap.OrderService.updateOrderResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).updateOrder(inValue);
            return retVal.updateOrderResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.updateOrderResponse1> FleetboardSoap.OrderService.OrderService.updateOrderAsync(FleetboardSoap.OrderService.updateOrderRequest request) {
            return base.Channel.updateOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.updateOrderResponse1> updateOrderAsync(FleetboardSoap.OrderService.updateOrder updateOrder) {
            FleetboardSoap.OrderService.updateOrderRequest inValue = new FleetboardSoap.OrderService.updateOrderRequest();
            inValue.updateOrder = updateOrder;
            return ((FleetboardSoap.OrderService.OrderService)(this)).updateOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.deleteOrderResponse1 FleetboardSoap.OrderService.OrderService.deleteOrder(FleetboardSoap.OrderService.deleteOrderRequest request) {
            return base.Channel.deleteOrder(request);
        }
        
        public FleetboardSoap.OrderService.deleteOrderResponse deleteOrder(FleetboardSoap.OrderService.deleteOrder deleteOrder1) {
            FleetboardSoap.OrderService.deleteOrderRequest inValue = new FleetboardSoap.OrderService.deleteOrderRequest();
            inValue.deleteOrder = deleteOrder1;
            FleetboardSoap.OrderService.deleteOrderResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).deleteOrder(inValue);
            return retVal.deleteOrderResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.deleteOrderResponse1> FleetboardSoap.OrderService.OrderService.deleteOrderAsync(FleetboardSoap.OrderService.deleteOrderRequest request) {
            return base.Channel.deleteOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.deleteOrderResponse1> deleteOrderAsync(FleetboardSoap.OrderService.deleteOrder deleteOrder) {
            FleetboardSoap.OrderService.deleteOrderRequest inValue = new FleetboardSoap.OrderService.deleteOrderRequest();
            inValue.deleteOrder = deleteOrder;
            return ((FleetboardSoap.OrderService.OrderService)(this)).deleteOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.finishOrderResponse1 FleetboardSoap.OrderService.OrderService.finishOrder(FleetboardSoap.OrderService.finishOrderRequest request) {
            return base.Channel.finishOrder(request);
        }
        
        public FleetboardSoap.OrderService.finishOrderResponse finishOrder(FleetboardSoap.OrderService.finishOrder finishOrder1) {
            FleetboardSoap.OrderService.finishOrderRequest inValue = new FleetboardSoap.OrderService.finishOrderRequest();
            inValue.finishOrder = finishOrder1;
            FleetboardSoap.OrderService.finishOrderResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).finishOrder(inValue);
            return retVal.finishOrderResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.finishOrderResponse1> FleetboardSoap.OrderService.OrderService.finishOrderAsync(FleetboardSoap.OrderService.finishOrderRequest request) {
            return base.Channel.finishOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.finishOrderResponse1> finishOrderAsync(FleetboardSoap.OrderService.finishOrder finishOrder) {
            FleetboardSoap.OrderService.finishOrderRequest inValue = new FleetboardSoap.OrderService.finishOrderRequest();
            inValue.finishOrder = finishOrder;
            return ((FleetboardSoap.OrderService.OrderService)(this)).finishOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.connectOrder2TourResponse1 FleetboardSoap.OrderService.OrderService.connectOrder2Tour(FleetboardSoap.OrderService.connectOrder2TourRequest request) {
            return base.Channel.connectOrder2Tour(request);
        }
        
        public FleetboardSoap.OrderService.connectOrder2TourResponse connectOrder2Tour(FleetboardSoap.OrderService.connectOrder2Tour connectOrder2Tour1) {
            FleetboardSoap.OrderService.connectOrder2TourRequest inValue = new FleetboardSoap.OrderService.connectOrder2TourRequest();
            inValue.connectOrder2Tour = connectOrder2Tour1;
            FleetboardSoap.OrderService.connectOrder2TourResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).connectOrder2Tour(inValue);
            return retVal.connectOrder2TourResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.connectOrder2TourResponse1> FleetboardSoap.OrderService.OrderService.connectOrder2TourAsync(FleetboardSoap.OrderService.connectOrder2TourRequest request) {
            return base.Channel.connectOrder2TourAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.connectOrder2TourResponse1> connectOrder2TourAsync(FleetboardSoap.OrderService.connectOrder2Tour connectOrder2Tour) {
            FleetboardSoap.OrderService.connectOrder2TourRequest inValue = new FleetboardSoap.OrderService.connectOrder2TourRequest();
            inValue.connectOrder2Tour = connectOrder2Tour;
            return ((FleetboardSoap.OrderService.OrderService)(this)).connectOrder2TourAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.disconnectOrderFromTourResponse1 FleetboardSoap.OrderService.OrderService.disconnectOrderFromTour(FleetboardSoap.OrderService.disconnectOrderFromTourRequest request) {
            return base.Channel.disconnectOrderFromTour(request);
        }
        
        public FleetboardSoap.OrderService.disconnectOrderFromTourResponse disconnectOrderFromTour(FleetboardSoap.OrderService.disconnectOrderFromTour disconnectOrderFromTour1) {
            FleetboardSoap.OrderService.disconnectOrderFromTourRequest inValue = new FleetboardSoap.OrderService.disconnectOrderFromTourRequest();
            inValue.disconnectOrderFromTour = disconnectOrderFromTour1;
            FleetboardSoap.OrderService.disconnectOrderFromTourResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).disconnectOrderFromTour(inValue);
            return retVal.disconnectOrderFromTourResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.disconnectOrderFromTourResponse1> FleetboardSoap.OrderService.OrderService.disconnectOrderFromTourAsync(FleetboardSoap.OrderService.disconnectOrderFromTourRequest request) {
            return base.Channel.disconnectOrderFromTourAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.disconnectOrderFromTourResponse1> disconnectOrderFromTourAsync(FleetboardSoap.OrderService.disconnectOrderFromTour disconnectOrderFromTour) {
            FleetboardSoap.OrderService.disconnectOrderFromTourRequest inValue = new FleetboardSoap.OrderService.disconnectOrderFromTourRequest();
            inValue.disconnectOrderFromTour = disconnectOrderFromTour;
            return ((FleetboardSoap.OrderService.OrderService)(this)).disconnectOrderFromTourAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.disconnectTourFromVehicleResponse1 FleetboardSoap.OrderService.OrderService.disconnectTourFromVehicle(FleetboardSoap.OrderService.disconnectTourFromVehicleRequest request) {
            return base.Channel.disconnectTourFromVehicle(request);
        }
        
        public FleetboardSoap.OrderService.disconnectTourFromVehicleResponse disconnectTourFromVehicle(FleetboardSoap.OrderService.disconnectTourFromVehicle disconnectTourFromVehicle1) {
            FleetboardSoap.OrderService.disconnectTourFromVehicleRequest inValue = new FleetboardSoap.OrderService.disconnectTourFromVehicleRequest();
            inValue.disconnectTourFromVehicle = disconnectTourFromVehicle1;
            FleetboardSoap.OrderService.disconnectTourFromVehicleResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).disconnectTourFromVehicle(inValue);
            return retVal.disconnectTourFromVehicleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.disconnectTourFromVehicleResponse1> FleetboardSoap.OrderService.OrderService.disconnectTourFromVehicleAsync(FleetboardSoap.OrderService.disconnectTourFromVehicleRequest request) {
            return base.Channel.disconnectTourFromVehicleAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.disconnectTourFromVehicleResponse1> disconnectTourFromVehicleAsync(FleetboardSoap.OrderService.disconnectTourFromVehicle disconnectTourFromVehicle) {
            FleetboardSoap.OrderService.disconnectTourFromVehicleRequest inValue = new FleetboardSoap.OrderService.disconnectTourFromVehicleRequest();
            inValue.disconnectTourFromVehicle = disconnectTourFromVehicle;
            return ((FleetboardSoap.OrderService.OrderService)(this)).disconnectTourFromVehicleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.connectTour2VehicleResponse1 FleetboardSoap.OrderService.OrderService.connectTour2Vehicle(FleetboardSoap.OrderService.connectTour2VehicleRequest request) {
            return base.Channel.connectTour2Vehicle(request);
        }
        
        public FleetboardSoap.OrderService.connectTour2VehicleResponse connectTour2Vehicle(FleetboardSoap.OrderService.connectTour2Vehicle connectTour2Vehicle1) {
            FleetboardSoap.OrderService.connectTour2VehicleRequest inValue = new FleetboardSoap.OrderService.connectTour2VehicleRequest();
            inValue.connectTour2Vehicle = connectTour2Vehicle1;
            FleetboardSoap.OrderService.connectTour2VehicleResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).connectTour2Vehicle(inValue);
            return retVal.connectTour2VehicleResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.connectTour2VehicleResponse1> FleetboardSoap.OrderService.OrderService.connectTour2VehicleAsync(FleetboardSoap.OrderService.connectTour2VehicleRequest request) {
            return base.Channel.connectTour2VehicleAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.connectTour2VehicleResponse1> connectTour2VehicleAsync(FleetboardSoap.OrderService.connectTour2Vehicle connectTour2Vehicle) {
            FleetboardSoap.OrderService.connectTour2VehicleRequest inValue = new FleetboardSoap.OrderService.connectTour2VehicleRequest();
            inValue.connectTour2Vehicle = connectTour2Vehicle;
            return ((FleetboardSoap.OrderService.OrderService)(this)).connectTour2VehicleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.createTourResponse1 FleetboardSoap.OrderService.OrderService.createTour(FleetboardSoap.OrderService.createTourRequest request) {
            return base.Channel.createTour(request);
        }
        
        public FleetboardSoap.OrderService.createTourResponse createTour(FleetboardSoap.OrderService.createTour createTour1) {
            FleetboardSoap.OrderService.createTourRequest inValue = new FleetboardSoap.OrderService.createTourRequest();
            inValue.createTour = createTour1;
            FleetboardSoap.OrderService.createTourResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).createTour(inValue);
            return retVal.createTourResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.createTourResponse1> FleetboardSoap.OrderService.OrderService.createTourAsync(FleetboardSoap.OrderService.createTourRequest request) {
            return base.Channel.createTourAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.createTourResponse1> createTourAsync(FleetboardSoap.OrderService.createTour createTour) {
            FleetboardSoap.OrderService.createTourRequest inValue = new FleetboardSoap.OrderService.createTourRequest();
            inValue.createTour = createTour;
            return ((FleetboardSoap.OrderService.OrderService)(this)).createTourAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.getFormDefResponse1 FleetboardSoap.OrderService.OrderService.getFormDef(FleetboardSoap.OrderService.getFormDefRequest request) {
            return base.Channel.getFormDef(request);
        }
        
        public FleetboardSoap.OrderService.getFormDefResponse getFormDef(FleetboardSoap.OrderService.getFormDef getFormDef1) {
            FleetboardSoap.OrderService.getFormDefRequest inValue = new FleetboardSoap.OrderService.getFormDefRequest();
            inValue.getFormDef = getFormDef1;
            FleetboardSoap.OrderService.getFormDefResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).getFormDef(inValue);
            return retVal.getFormDefResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.getFormDefResponse1> FleetboardSoap.OrderService.OrderService.getFormDefAsync(FleetboardSoap.OrderService.getFormDefRequest request) {
            return base.Channel.getFormDefAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.getFormDefResponse1> getFormDefAsync(FleetboardSoap.OrderService.getFormDef getFormDef) {
            FleetboardSoap.OrderService.getFormDefRequest inValue = new FleetboardSoap.OrderService.getFormDefRequest();
            inValue.getFormDef = getFormDef;
            return ((FleetboardSoap.OrderService.OrderService)(this)).getFormDefAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.getTourResponse1 FleetboardSoap.OrderService.OrderService.getTour(FleetboardSoap.OrderService.getTourRequest request) {
            return base.Channel.getTour(request);
        }
        
        public FleetboardSoap.OrderService.getTourResponse getTour(FleetboardSoap.OrderService.getTour getTour1) {
            FleetboardSoap.OrderService.getTourRequest inValue = new FleetboardSoap.OrderService.getTourRequest();
            inValue.getTour = getTour1;
            FleetboardSoap.OrderService.getTourResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).getTour(inValue);
            return retVal.getTourResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.getTourResponse1> FleetboardSoap.OrderService.OrderService.getTourAsync(FleetboardSoap.OrderService.getTourRequest request) {
            return base.Channel.getTourAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.getTourResponse1> getTourAsync(FleetboardSoap.OrderService.getTour getTour) {
            FleetboardSoap.OrderService.getTourRequest inValue = new FleetboardSoap.OrderService.getTourRequest();
            inValue.getTour = getTour;
            return ((FleetboardSoap.OrderService.OrderService)(this)).getTourAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.getOrderResponse1 FleetboardSoap.OrderService.OrderService.getOrder(FleetboardSoap.OrderService.getOrderRequest request) {
            return base.Channel.getOrder(request);
        }
        
        public FleetboardSoap.OrderService.getOrderResponse getOrder(FleetboardSoap.OrderService.getOrder getOrder1) {
            FleetboardSoap.OrderService.getOrderRequest inValue = new FleetboardSoap.OrderService.getOrderRequest();
            inValue.getOrder = getOrder1;
            FleetboardSoap.OrderService.getOrderResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).getOrder(inValue);
            return retVal.getOrderResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.getOrderResponse1> FleetboardSoap.OrderService.OrderService.getOrderAsync(FleetboardSoap.OrderService.getOrderRequest request) {
            return base.Channel.getOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.getOrderResponse1> getOrderAsync(FleetboardSoap.OrderService.getOrder getOrder) {
            FleetboardSoap.OrderService.getOrderRequest inValue = new FleetboardSoap.OrderService.getOrderRequest();
            inValue.getOrder = getOrder;
            return ((FleetboardSoap.OrderService.OrderService)(this)).getOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.getOrderTemplateResponse1 FleetboardSoap.OrderService.OrderService.getOrderTemplate(FleetboardSoap.OrderService.getOrderTemplateRequest request) {
            return base.Channel.getOrderTemplate(request);
        }
        
        public FleetboardSoap.OrderService.getOrderTemplateResponse getOrderTemplate(FleetboardSoap.OrderService.getOrderTemplate getOrderTemplate1) {
            FleetboardSoap.OrderService.getOrderTemplateRequest inValue = new FleetboardSoap.OrderService.getOrderTemplateRequest();
            inValue.getOrderTemplate = getOrderTemplate1;
            FleetboardSoap.OrderService.getOrderTemplateResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).getOrderTemplate(inValue);
            return retVal.getOrderTemplateResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.getOrderTemplateResponse1> FleetboardSoap.OrderService.OrderService.getOrderTemplateAsync(FleetboardSoap.OrderService.getOrderTemplateRequest request) {
            return base.Channel.getOrderTemplateAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.getOrderTemplateResponse1> getOrderTemplateAsync(FleetboardSoap.OrderService.getOrderTemplate getOrderTemplate) {
            FleetboardSoap.OrderService.getOrderTemplateRequest inValue = new FleetboardSoap.OrderService.getOrderTemplateRequest();
            inValue.getOrderTemplate = getOrderTemplate;
            return ((FleetboardSoap.OrderService.OrderService)(this)).getOrderTemplateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.getEmptyOrderResponse1 FleetboardSoap.OrderService.OrderService.getEmptyOrder(FleetboardSoap.OrderService.getEmptyOrderRequest request) {
            return base.Channel.getEmptyOrder(request);
        }
        
        public FleetboardSoap.OrderService.getEmptyOrderResponse getEmptyOrder(FleetboardSoap.OrderService.getEmptyOrder getEmptyOrder1) {
            FleetboardSoap.OrderService.getEmptyOrderRequest inValue = new FleetboardSoap.OrderService.getEmptyOrderRequest();
            inValue.getEmptyOrder = getEmptyOrder1;
            FleetboardSoap.OrderService.getEmptyOrderResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).getEmptyOrder(inValue);
            return retVal.getEmptyOrderResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.getEmptyOrderResponse1> FleetboardSoap.OrderService.OrderService.getEmptyOrderAsync(FleetboardSoap.OrderService.getEmptyOrderRequest request) {
            return base.Channel.getEmptyOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.getEmptyOrderResponse1> getEmptyOrderAsync(FleetboardSoap.OrderService.getEmptyOrder getEmptyOrder) {
            FleetboardSoap.OrderService.getEmptyOrderRequest inValue = new FleetboardSoap.OrderService.getEmptyOrderRequest();
            inValue.getEmptyOrder = getEmptyOrder;
            return ((FleetboardSoap.OrderService.OrderService)(this)).getEmptyOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.finishTourResponse1 FleetboardSoap.OrderService.OrderService.finishTour(FleetboardSoap.OrderService.finishTourRequest request) {
            return base.Channel.finishTour(request);
        }
        
        public FleetboardSoap.OrderService.finishTourResponse finishTour(FleetboardSoap.OrderService.finishTour finishTour1) {
            FleetboardSoap.OrderService.finishTourRequest inValue = new FleetboardSoap.OrderService.finishTourRequest();
            inValue.finishTour = finishTour1;
            FleetboardSoap.OrderService.finishTourResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).finishTour(inValue);
            return retVal.finishTourResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.finishTourResponse1> FleetboardSoap.OrderService.OrderService.finishTourAsync(FleetboardSoap.OrderService.finishTourRequest request) {
            return base.Channel.finishTourAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.finishTourResponse1> finishTourAsync(FleetboardSoap.OrderService.finishTour finishTour) {
            FleetboardSoap.OrderService.finishTourRequest inValue = new FleetboardSoap.OrderService.finishTourRequest();
            inValue.finishTour = finishTour;
            return ((FleetboardSoap.OrderService.OrderService)(this)).finishTourAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.deleteTourResponse1 FleetboardSoap.OrderService.OrderService.deleteTour(FleetboardSoap.OrderService.deleteTourRequest request) {
            return base.Channel.deleteTour(request);
        }
        
        public FleetboardSoap.OrderService.deleteTourResponse deleteTour(FleetboardSoap.OrderService.deleteTour deleteTour1) {
            FleetboardSoap.OrderService.deleteTourRequest inValue = new FleetboardSoap.OrderService.deleteTourRequest();
            inValue.deleteTour = deleteTour1;
            FleetboardSoap.OrderService.deleteTourResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).deleteTour(inValue);
            return retVal.deleteTourResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.deleteTourResponse1> FleetboardSoap.OrderService.OrderService.deleteTourAsync(FleetboardSoap.OrderService.deleteTourRequest request) {
            return base.Channel.deleteTourAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.deleteTourResponse1> deleteTourAsync(FleetboardSoap.OrderService.deleteTour deleteTour) {
            FleetboardSoap.OrderService.deleteTourRequest inValue = new FleetboardSoap.OrderService.deleteTourRequest();
            inValue.deleteTour = deleteTour;
            return ((FleetboardSoap.OrderService.OrderService)(this)).deleteTourAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.updateTourResponse1 FleetboardSoap.OrderService.OrderService.updateTour(FleetboardSoap.OrderService.updateTourRequest request) {
            return base.Channel.updateTour(request);
        }
        
        public FleetboardSoap.OrderService.updateTourResponse updateTour(FleetboardSoap.OrderService.updateTour updateTour1) {
            FleetboardSoap.OrderService.updateTourRequest inValue = new FleetboardSoap.OrderService.updateTourRequest();
            inValue.updateTour = updateTour1;
            FleetboardSoap.OrderService.updateTourResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).updateTour(inValue);
            return retVal.updateTourResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.updateTourResponse1> FleetboardSoap.OrderService.OrderService.updateTourAsync(FleetboardSoap.OrderService.updateTourRequest request) {
            return base.Channel.updateTourAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.updateTourResponse1> updateTourAsync(FleetboardSoap.OrderService.updateTour updateTour) {
            FleetboardSoap.OrderService.updateTourRequest inValue = new FleetboardSoap.OrderService.updateTourRequest();
            inValue.updateTour = updateTour;
            return ((FleetboardSoap.OrderService.OrderService)(this)).updateTourAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.OrderService.geomatchResponse1 FleetboardSoap.OrderService.OrderService.geomatch(FleetboardSoap.OrderService.geomatchRequest request) {
            return base.Channel.geomatch(request);
        }
        
        public FleetboardSoap.OrderService.geomatchResponse geomatch(FleetboardSoap.OrderService.geomatch geomatch1) {
            FleetboardSoap.OrderService.geomatchRequest inValue = new FleetboardSoap.OrderService.geomatchRequest();
            inValue.geomatch = geomatch1;
            FleetboardSoap.OrderService.geomatchResponse1 retVal = ((FleetboardSoap.OrderService.OrderService)(this)).geomatch(inValue);
            return retVal.geomatchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.OrderService.geomatchResponse1> FleetboardSoap.OrderService.OrderService.geomatchAsync(FleetboardSoap.OrderService.geomatchRequest request) {
            return base.Channel.geomatchAsync(request);
        }
        
        public System.Threading.Tasks.Task<FleetboardSoap.OrderService.geomatchResponse1> geomatchAsync(FleetboardSoap.OrderService.geomatch geomatch) {
            FleetboardSoap.OrderService.geomatchRequest inValue = new FleetboardSoap.OrderService.geomatchRequest();
            inValue.geomatch = geomatch;
            return ((FleetboardSoap.OrderService.OrderService)(this)).geomatchAsync(inValue);
        }
    }
}
