namespace PriveRex.Telematics.SpedionMessageService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MessageServiceSoapClient : System.ServiceModel.ClientBase<PriveRex.Telematics.SpedionMessageService.MessageServiceSoap>, PriveRex.Telematics.SpedionMessageService.MessageServiceSoap {
        
        public MessageServiceSoapClient() {
        }
        
        public MessageServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MessageServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MessageServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MessageServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int GetMessageCount() {
            return base.Channel.GetMessageCount();
        }
        
        public System.Threading.Tasks.Task<int> GetMessageCountAsync() {
            return base.Channel.GetMessageCountAsync();
        }
        
        public bool ParseIdentifierString(string vehicleName) {
            return base.Channel.ParseIdentifierString(vehicleName);
        }
        
        public System.Threading.Tasks.Task<bool> ParseIdentifierStringAsync(string vehicleName) {
            return base.Channel.ParseIdentifierStringAsync(vehicleName);
        }
        
        public bool ParseIdentifierStringSubCustomer(string vehicleName, int subCustomerId) {
            return base.Channel.ParseIdentifierStringSubCustomer(vehicleName, subCustomerId);
        }
        
        public System.Threading.Tasks.Task<bool> ParseIdentifierStringSubCustomerAsync(string vehicleName, int subCustomerId) {
            return base.Channel.ParseIdentifierStringSubCustomerAsync(vehicleName, subCustomerId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriveRex.Telematics.SpedionMessageService.GetUnreadMessageResponse PriveRex.Telematics.SpedionMessageService.MessageServiceSoap.GetUnreadMessage(PriveRex.Telematics.SpedionMessageService.GetUnreadMessageRequest request) {
            return base.Channel.GetUnreadMessage(request);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Message[] GetUnreadMessage(out PriveRex.Telematics.SpedionMessageService.Result r) {
            PriveRex.Telematics.SpedionMessageService.GetUnreadMessageRequest inValue = new PriveRex.Telematics.SpedionMessageService.GetUnreadMessageRequest();
            PriveRex.Telematics.SpedionMessageService.GetUnreadMessageResponse retVal = ((PriveRex.Telematics.SpedionMessageService.MessageServiceSoap)(this)).GetUnreadMessage(inValue);
            r = retVal.r;
            return retVal.GetUnreadMessageResult;
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.GetUnreadMessageResponse> GetUnreadMessageAsync(PriveRex.Telematics.SpedionMessageService.GetUnreadMessageRequest request) {
            return base.Channel.GetUnreadMessageAsync(request);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Message[] GetNewMessage() {
            return base.Channel.GetNewMessage();
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Message[]> GetNewMessageAsync() {
            return base.Channel.GetNewMessageAsync();
        }
        
        public PriveRex.Telematics.SpedionMessageService.Message GetMessageId(decimal messageId) {
            return base.Channel.GetMessageId(messageId);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Message> GetMessageIdAsync(decimal messageId) {
            return base.Channel.GetMessageIdAsync(messageId);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result AddMessage(PriveRex.Telematics.SpedionMessageService.Message message) {
            return base.Channel.AddMessage(message);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> AddMessageAsync(PriveRex.Telematics.SpedionMessageService.Message message) {
            return base.Channel.AddMessageAsync(message);
        }
        
        public PriveRex.Telematics.SpedionMessageService.SingleTourInfoResult GetSingleTourInfoByTournr(string tournr) {
            return base.Channel.GetSingleTourInfoByTournr(tournr);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.SingleTourInfoResult> GetSingleTourInfoByTournrAsync(string tournr) {
            return base.Channel.GetSingleTourInfoByTournrAsync(tournr);
        }
        
        public PriveRex.Telematics.SpedionMessageService.PresignedUploadUrlResult GetPresignedUploadUrl(string filename, long filesize) {
            return base.Channel.GetPresignedUploadUrl(filename, filesize);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.PresignedUploadUrlResult> GetPresignedUploadUrlAsync(string filename, long filesize) {
            return base.Channel.GetPresignedUploadUrlAsync(filename, filesize);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour[] GetToursByVehicle(string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursByVehicle(vehicleName, skipCount, takeCount);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour[]> GetToursByVehicleAsync(string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursByVehicleAsync(vehicleName, skipCount, takeCount);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour[] GetToursByVehicleAndState(string vehicleName, int skipCount, int takeCount, int minState, int maxState) {
            return base.Channel.GetToursByVehicleAndState(vehicleName, skipCount, takeCount, minState, maxState);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour[]> GetToursByVehicleAndStateAsync(string vehicleName, int skipCount, int takeCount, int minState, int maxState) {
            return base.Channel.GetToursByVehicleAndStateAsync(vehicleName, skipCount, takeCount, minState, maxState);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour[] GetToursBySubCustomerVehicle(int subCustomerId, string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursBySubCustomerVehicle(subCustomerId, vehicleName, skipCount, takeCount);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour[]> GetToursBySubCustomerVehicleAsync(int subCustomerId, string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursBySubCustomerVehicleAsync(subCustomerId, vehicleName, skipCount, takeCount);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result AddRegistrationMessage(PriveRex.Telematics.SpedionMessageService.RegistrationMessage m) {
            return base.Channel.AddRegistrationMessage(m);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> AddRegistrationMessageAsync(PriveRex.Telematics.SpedionMessageService.RegistrationMessage m) {
            return base.Channel.AddRegistrationMessageAsync(m);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour[] GetToursByExample(PriveRex.Telematics.SpedionMessageService.Tour example) {
            return base.Channel.GetToursByExample(example);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour[]> GetToursByExampleAsync(PriveRex.Telematics.SpedionMessageService.Tour example) {
            return base.Channel.GetToursByExampleAsync(example);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour GetTourByTourNr(string TourNr) {
            return base.Channel.GetTourByTourNr(TourNr);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour> GetTourByTourNrAsync(string TourNr) {
            return base.Channel.GetTourByTourNrAsync(TourNr);
        }
        
        public PriveRex.Telematics.SpedionMessageService.CustomerTour GetCustomerTourForAllSubCustomersByTourNr(string TourNr) {
            return base.Channel.GetCustomerTourForAllSubCustomersByTourNr(TourNr);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.CustomerTour> GetCustomerTourForAllSubCustomersByTourNrAsync(string TourNr) {
            return base.Channel.GetCustomerTourForAllSubCustomersByTourNrAsync(TourNr);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour GetTourByTourNrOfCustomer(string TourNr, int customer) {
            return base.Channel.GetTourByTourNrOfCustomer(TourNr, customer);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour> GetTourByTourNrOfCustomerAsync(string TourNr, int customer) {
            return base.Channel.GetTourByTourNrOfCustomerAsync(TourNr, customer);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour[] GetToursByPlaceNrs(string[] placeNrs) {
            return base.Channel.GetToursByPlaceNrs(placeNrs);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour[]> GetToursByPlaceNrsAsync(string[] placeNrs) {
            return base.Channel.GetToursByPlaceNrsAsync(placeNrs);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour[] GetToursByOrderNrs(string[] orderNrs) {
            return base.Channel.GetToursByOrderNrs(orderNrs);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour[]> GetToursByOrderNrsAsync(string[] orderNrs) {
            return base.Channel.GetToursByOrderNrsAsync(orderNrs);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Tour[] GetToursByOrderNrExtern(string orderNrExtern) {
            return base.Channel.GetToursByOrderNrExtern(orderNrExtern);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Tour[]> GetToursByOrderNrExternAsync(string orderNrExtern) {
            return base.Channel.GetToursByOrderNrExternAsync(orderNrExtern);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result DeleteTour(string TourNr) {
            return base.Channel.DeleteTour(TourNr);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> DeleteTourAsync(string TourNr) {
            return base.Channel.DeleteTourAsync(TourNr);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result DeleteSubCustomerTour(string TourNr, int subCustomerId) {
            return base.Channel.DeleteSubCustomerTour(TourNr, subCustomerId);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> DeleteSubCustomerTourAsync(string TourNr, int subCustomerId) {
            return base.Channel.DeleteSubCustomerTourAsync(TourNr, subCustomerId);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result AbandonTourByTourNr(string TourNr) {
            return base.Channel.AbandonTourByTourNr(TourNr);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> AbandonTourByTourNrAsync(string TourNr) {
            return base.Channel.AbandonTourByTourNrAsync(TourNr);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result DeleteTourObject(PriveRex.Telematics.SpedionMessageService.Tour wsTour) {
            return base.Channel.DeleteTourObject(wsTour);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> DeleteTourObjectAsync(PriveRex.Telematics.SpedionMessageService.Tour wsTour) {
            return base.Channel.DeleteTourObjectAsync(wsTour);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result UpdateTour(PriveRex.Telematics.SpedionMessageService.Tour newTourdata) {
            return base.Channel.UpdateTour(newTourdata);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> UpdateTourAsync(PriveRex.Telematics.SpedionMessageService.Tour newTourdata) {
            return base.Channel.UpdateTourAsync(newTourdata);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result UpdateSubCustomerTour(PriveRex.Telematics.SpedionMessageService.Tour newTourdata, int subCustomerId) {
            return base.Channel.UpdateSubCustomerTour(newTourdata, subCustomerId);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> UpdateSubCustomerTourAsync(PriveRex.Telematics.SpedionMessageService.Tour newTourdata, int subCustomerId) {
            return base.Channel.UpdateSubCustomerTourAsync(newTourdata, subCustomerId);
        }
        
        public void ReportError(string errorReport) {
            base.Channel.ReportError(errorReport);
        }
        
        public System.Threading.Tasks.Task ReportErrorAsync(string errorReport) {
            return base.Channel.ReportErrorAsync(errorReport);
        }
        
        public PriveRex.Telematics.SpedionMessageService.Result SetListOfMessageAsRead(decimal[] messageIdList) {
            return base.Channel.SetListOfMessageAsRead(messageIdList);
        }
        
        public System.Threading.Tasks.Task<PriveRex.Telematics.SpedionMessageService.Result> SetListOfMessageAsReadAsync(decimal[] messageIdList) {
            return base.Channel.SetListOfMessageAsReadAsync(messageIdList);
        }
        
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public System.Threading.Tasks.Task<string> GetVersionAsync() {
            return base.Channel.GetVersionAsync();
        }
    }
}
