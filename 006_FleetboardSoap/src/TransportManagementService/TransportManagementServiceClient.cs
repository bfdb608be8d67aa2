namespace FleetboardSoap.TransportManagementService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TransportManagementServiceClient : System.ServiceModel.ClientBase<FleetboardSoap.TransportManagementService.TransportManagementService>, FleetboardSoap.TransportManagementService.TransportManagementService
    {

        public TransportManagementServiceClient()
        {
        }

        public TransportManagementServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public TransportManagementServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public TransportManagementServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                    base(endpointConfigurationName, remoteAddress)
        {
        }

        public TransportManagementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                    base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.createTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.createTMObject(FleetboardSoap.TransportManagementService.createTMObjectRequest request)
        {
            return base.Channel.createTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.createTMObjectResponseType createTMObject(FleetboardSoap.TransportManagementService.createTMObjectRequestType CreateTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.createTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.createTMObjectRequest();
            inValue.CreateTMObjectRequest1 = CreateTMObjectRequest1;
            FleetboardSoap.TransportManagementService.createTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).createTMObject(inValue);
            return retVal.CreateTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.createTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.createTMObjectAsync(FleetboardSoap.TransportManagementService.createTMObjectRequest request)
        {
            return base.Channel.createTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.createTMObjectResponse> createTMObjectAsync(FleetboardSoap.TransportManagementService.createTMObjectRequestType CreateTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.createTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.createTMObjectRequest();
            inValue.CreateTMObjectRequest1 = CreateTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).createTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.createComplexTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.createComplexTMObject(FleetboardSoap.TransportManagementService.createComplexTMObjectRequest request)
        {
            return base.Channel.createComplexTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.createComplexTMObjectResponseType createComplexTMObject(FleetboardSoap.TransportManagementService.createComplexTMObjectRequestType CreateComplexTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.createComplexTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.createComplexTMObjectRequest();
            inValue.CreateComplexTMObjectRequest1 = CreateComplexTMObjectRequest1;
            FleetboardSoap.TransportManagementService.createComplexTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).createComplexTMObject(inValue);
            return retVal.CreateComplexTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.createComplexTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.createComplexTMObjectAsync(FleetboardSoap.TransportManagementService.createComplexTMObjectRequest request)
        {
            return base.Channel.createComplexTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.createComplexTMObjectResponse> createComplexTMObjectAsync(FleetboardSoap.TransportManagementService.createComplexTMObjectRequestType CreateComplexTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.createComplexTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.createComplexTMObjectRequest();
            inValue.CreateComplexTMObjectRequest1 = CreateComplexTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).createComplexTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.updateTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.updateTMObject(FleetboardSoap.TransportManagementService.updateTMObjectRequest request)
        {
            return base.Channel.updateTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.updateTMObjectResponseType updateTMObject(FleetboardSoap.TransportManagementService.updateTMObjectRequestType UpdateTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.updateTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.updateTMObjectRequest();
            inValue.UpdateTMObjectRequest1 = UpdateTMObjectRequest1;
            FleetboardSoap.TransportManagementService.updateTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).updateTMObject(inValue);
            return retVal.UpdateTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.updateTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.updateTMObjectAsync(FleetboardSoap.TransportManagementService.updateTMObjectRequest request)
        {
            return base.Channel.updateTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.updateTMObjectResponse> updateTMObjectAsync(FleetboardSoap.TransportManagementService.updateTMObjectRequestType UpdateTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.updateTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.updateTMObjectRequest();
            inValue.UpdateTMObjectRequest1 = UpdateTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).updateTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.getTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.getTMObject(FleetboardSoap.TransportManagementService.getTMObjectRequest request)
        {
            return base.Channel.getTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.getTMObjectResponseType getTMObject(FleetboardSoap.TransportManagementService.getTMObjectRequestType GetTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getTMObjectRequest();
            inValue.GetTMObjectRequest1 = GetTMObjectRequest1;
            FleetboardSoap.TransportManagementService.getTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getTMObject(inValue);
            return retVal.GetTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.getTMObjectAsync(FleetboardSoap.TransportManagementService.getTMObjectRequest request)
        {
            return base.Channel.getTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getTMObjectResponse> getTMObjectAsync(FleetboardSoap.TransportManagementService.getTMObjectRequestType GetTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getTMObjectRequest();
            inValue.GetTMObjectRequest1 = GetTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.getRootTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.getRootTMObject(FleetboardSoap.TransportManagementService.getRootTMObjectRequest request)
        {
            return base.Channel.getRootTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.getRootTMObjectResponseType getRootTMObject(FleetboardSoap.TransportManagementService.getRootTMObjectRequestType GetRootTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getRootTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getRootTMObjectRequest();
            inValue.GetRootTMObjectRequest1 = GetRootTMObjectRequest1;
            FleetboardSoap.TransportManagementService.getRootTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getRootTMObject(inValue);
            return retVal.GetRootTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getRootTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.getRootTMObjectAsync(FleetboardSoap.TransportManagementService.getRootTMObjectRequest request)
        {
            return base.Channel.getRootTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getRootTMObjectResponse> getRootTMObjectAsync(FleetboardSoap.TransportManagementService.getRootTMObjectRequestType GetRootTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getRootTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getRootTMObjectRequest();
            inValue.GetRootTMObjectRequest1 = GetRootTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getRootTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.sendTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.sendTMObject(FleetboardSoap.TransportManagementService.sendTMObjectRequest request)
        {
            return base.Channel.sendTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.sendTMObjectResponseType sendTMObject(FleetboardSoap.TransportManagementService.sendTMObjectRequestType SendTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.sendTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.sendTMObjectRequest();
            inValue.SendTMObjectRequest1 = SendTMObjectRequest1;
            FleetboardSoap.TransportManagementService.sendTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).sendTMObject(inValue);
            return retVal.SendTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.sendTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.sendTMObjectAsync(FleetboardSoap.TransportManagementService.sendTMObjectRequest request)
        {
            return base.Channel.sendTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.sendTMObjectResponse> sendTMObjectAsync(FleetboardSoap.TransportManagementService.sendTMObjectRequestType SendTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.sendTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.sendTMObjectRequest();
            inValue.SendTMObjectRequest1 = SendTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).sendTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.finishTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.finishTMObject(FleetboardSoap.TransportManagementService.finishTMObjectRequest request)
        {
            return base.Channel.finishTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.finishTMObjectResponseType finishTMObject(FleetboardSoap.TransportManagementService.finishTMObjectRequestType FinishTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.finishTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.finishTMObjectRequest();
            inValue.FinishTMObjectRequest1 = FinishTMObjectRequest1;
            FleetboardSoap.TransportManagementService.finishTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).finishTMObject(inValue);
            return retVal.FinishTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.finishTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.finishTMObjectAsync(FleetboardSoap.TransportManagementService.finishTMObjectRequest request)
        {
            return base.Channel.finishTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.finishTMObjectResponse> finishTMObjectAsync(FleetboardSoap.TransportManagementService.finishTMObjectRequestType FinishTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.finishTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.finishTMObjectRequest();
            inValue.FinishTMObjectRequest1 = FinishTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).finishTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.deleteTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.deleteTMObject(FleetboardSoap.TransportManagementService.deleteTMObjectRequest request)
        {
            return base.Channel.deleteTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.deleteTMObjectResponseType deleteTMObject(FleetboardSoap.TransportManagementService.deleteTMObjectRequestType DeleteTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.deleteTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.deleteTMObjectRequest();
            inValue.DeleteTMObjectRequest1 = DeleteTMObjectRequest1;
            FleetboardSoap.TransportManagementService.deleteTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).deleteTMObject(inValue);
            return retVal.DeleteTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.deleteTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.deleteTMObjectAsync(FleetboardSoap.TransportManagementService.deleteTMObjectRequest request)
        {
            return base.Channel.deleteTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.deleteTMObjectResponse> deleteTMObjectAsync(FleetboardSoap.TransportManagementService.deleteTMObjectRequestType DeleteTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.deleteTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.deleteTMObjectRequest();
            inValue.DeleteTMObjectRequest1 = DeleteTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).deleteTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.getHistoryTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.getHistoryTMObject(FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest request)
        {
            return base.Channel.getHistoryTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.getHistoryTMObjectResponseType getHistoryTMObject(FleetboardSoap.TransportManagementService.getHistoryTMObjectRequestType GetHistoryTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest();
            inValue.GetHistoryTMObjectRequest1 = GetHistoryTMObjectRequest1;
            FleetboardSoap.TransportManagementService.getHistoryTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getHistoryTMObject(inValue);
            return retVal.GetHistoryTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getHistoryTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.getHistoryTMObjectAsync(FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest request)
        {
            return base.Channel.getHistoryTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getHistoryTMObjectResponse> getHistoryTMObjectAsync(FleetboardSoap.TransportManagementService.getHistoryTMObjectRequestType GetHistoryTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getHistoryTMObjectRequest();
            inValue.GetHistoryTMObjectRequest1 = GetHistoryTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getHistoryTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.getEmptyTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.getEmptyTMObject(FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest request)
        {
            return base.Channel.getEmptyTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.getEmptyTMObjectResponseType getEmptyTMObject(FleetboardSoap.TransportManagementService.getEmptyTMObjectRequestType GetEmptyTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest();
            inValue.GetEmptyTMObjectRequest1 = GetEmptyTMObjectRequest1;
            FleetboardSoap.TransportManagementService.getEmptyTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getEmptyTMObject(inValue);
            return retVal.GetEmptyTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getEmptyTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.getEmptyTMObjectAsync(FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest request)
        {
            return base.Channel.getEmptyTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.getEmptyTMObjectResponse> getEmptyTMObjectAsync(FleetboardSoap.TransportManagementService.getEmptyTMObjectRequestType GetEmptyTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.getEmptyTMObjectRequest();
            inValue.GetEmptyTMObjectRequest1 = GetEmptyTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).getEmptyTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.scheduleTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.scheduleTMObject(FleetboardSoap.TransportManagementService.scheduleTMObjectRequest request)
        {
            return base.Channel.scheduleTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.scheduleTMObjectResponseType scheduleTMObject(FleetboardSoap.TransportManagementService.scheduleTMObjectRequestType ScheduleTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.scheduleTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.scheduleTMObjectRequest();
            inValue.ScheduleTMObjectRequest1 = ScheduleTMObjectRequest1;
            FleetboardSoap.TransportManagementService.scheduleTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).scheduleTMObject(inValue);
            return retVal.ScheduleTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.scheduleTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.scheduleTMObjectAsync(FleetboardSoap.TransportManagementService.scheduleTMObjectRequest request)
        {
            return base.Channel.scheduleTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.scheduleTMObjectResponse> scheduleTMObjectAsync(FleetboardSoap.TransportManagementService.scheduleTMObjectRequestType ScheduleTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.scheduleTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.scheduleTMObjectRequest();
            inValue.ScheduleTMObjectRequest1 = ScheduleTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).scheduleTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.unscheduleTMObjectResponse FleetboardSoap.TransportManagementService.TransportManagementService.unscheduleTMObject(FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest request)
        {
            return base.Channel.unscheduleTMObject(request);
        }

        public FleetboardSoap.TransportManagementService.unscheduleTMObjectResponseType unscheduleTMObject(FleetboardSoap.TransportManagementService.unscheduleTMObjectRequestType UnscheduleTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest();
            inValue.UnscheduleTMObjectRequest1 = UnscheduleTMObjectRequest1;
            FleetboardSoap.TransportManagementService.unscheduleTMObjectResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).unscheduleTMObject(inValue);
            return retVal.UnscheduleTMObjectResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.unscheduleTMObjectResponse> FleetboardSoap.TransportManagementService.TransportManagementService.unscheduleTMObjectAsync(FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest request)
        {
            return base.Channel.unscheduleTMObjectAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.unscheduleTMObjectResponse> unscheduleTMObjectAsync(FleetboardSoap.TransportManagementService.unscheduleTMObjectRequestType UnscheduleTMObjectRequest1)
        {
            FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest inValue = new FleetboardSoap.TransportManagementService.unscheduleTMObjectRequest();
            inValue.UnscheduleTMObjectRequest1 = UnscheduleTMObjectRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).unscheduleTMObjectAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.addTMObjectAttachmentResponse FleetboardSoap.TransportManagementService.TransportManagementService.addTMObjectAttachment(FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest request)
        {
            return base.Channel.addTMObjectAttachment(request);
        }

        public FleetboardSoap.TransportManagementService.addTMObjectAttachmentResponseType addTMObjectAttachment(FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequestType AddTMObjectAttachmentRequest1)
        {
            FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest inValue = new FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest();
            inValue.AddTMObjectAttachmentRequest1 = AddTMObjectAttachmentRequest1;
            FleetboardSoap.TransportManagementService.addTMObjectAttachmentResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).addTMObjectAttachment(inValue);
            return retVal.AddTMObjectAttachmentResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.addTMObjectAttachmentResponse> FleetboardSoap.TransportManagementService.TransportManagementService.addTMObjectAttachmentAsync(FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest request)
        {
            return base.Channel.addTMObjectAttachmentAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.addTMObjectAttachmentResponse> addTMObjectAttachmentAsync(FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequestType AddTMObjectAttachmentRequest1)
        {
            FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest inValue = new FleetboardSoap.TransportManagementService.addTMObjectAttachmentRequest();
            inValue.AddTMObjectAttachmentRequest1 = AddTMObjectAttachmentRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).addTMObjectAttachmentAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FleetboardSoap.TransportManagementService.removeTMObjectAttachmentResponse FleetboardSoap.TransportManagementService.TransportManagementService.removeTMObjectAttachment(FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest request)
        {
            return base.Channel.removeTMObjectAttachment(request);
        }

        public FleetboardSoap.TransportManagementService.removeTMObjectAttachmentResponseType removeTMObjectAttachment(FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequestType RemoveTMObjectAttachmentRequest1)
        {
            FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest inValue = new FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest();
            inValue.RemoveTMObjectAttachmentRequest1 = RemoveTMObjectAttachmentRequest1;
            FleetboardSoap.TransportManagementService.removeTMObjectAttachmentResponse retVal = ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).removeTMObjectAttachment(inValue);
            return retVal.RemoveTMObjectAttachmentResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.removeTMObjectAttachmentResponse> FleetboardSoap.TransportManagementService.TransportManagementService.removeTMObjectAttachmentAsync(FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest request)
        {
            return base.Channel.removeTMObjectAttachmentAsync(request);
        }

        public System.Threading.Tasks.Task<FleetboardSoap.TransportManagementService.removeTMObjectAttachmentResponse> removeTMObjectAttachmentAsync(FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequestType RemoveTMObjectAttachmentRequest1)
        {
            FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest inValue = new FleetboardSoap.TransportManagementService.removeTMObjectAttachmentRequest();
            inValue.RemoveTMObjectAttachmentRequest1 = RemoveTMObjectAttachmentRequest1;
            return ((FleetboardSoap.TransportManagementService.TransportManagementService)(this)).removeTMObjectAttachmentAsync(inValue);
        }
    }
}
