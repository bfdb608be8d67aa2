namespace TachoPlus.Telematics.SpedionMessageService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MessageServiceSoapClient : System.ServiceModel.ClientBase<TachoPlus.Telematics.SpedionMessageService.MessageServiceSoap>, TachoPlus.Telematics.SpedionMessageService.MessageServiceSoap {
        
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
        TachoPlus.Telematics.SpedionMessageService.GetUnreadMessageResponse TachoPlus.Telematics.SpedionMessageService.MessageServiceSoap.GetUnreadMessage(TachoPlus.Telematics.SpedionMessageService.GetUnreadMessageRequest request) {
            return base.Channel.GetUnreadMessage(request);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Message[] GetUnreadMessage(out TachoPlus.Telematics.SpedionMessageService.Result r) {
            TachoPlus.Telematics.SpedionMessageService.GetUnreadMessageRequest inValue = new TachoPlus.Telematics.SpedionMessageService.GetUnreadMessageRequest();
            TachoPlus.Telematics.SpedionMessageService.GetUnreadMessageResponse retVal = ((TachoPlus.Telematics.SpedionMessageService.MessageServiceSoap)(this)).GetUnreadMessage(inValue);
            r = retVal.r;
            return retVal.GetUnreadMessageResult;
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.GetUnreadMessageResponse> GetUnreadMessageAsync(TachoPlus.Telematics.SpedionMessageService.GetUnreadMessageRequest request) {
            return base.Channel.GetUnreadMessageAsync(request);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Message[] GetNewMessage() {
            return base.Channel.GetNewMessage();
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Message[]> GetNewMessageAsync() {
            return base.Channel.GetNewMessageAsync();
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Message GetMessageId(decimal messageId) {
            return base.Channel.GetMessageId(messageId);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Message> GetMessageIdAsync(decimal messageId) {
            return base.Channel.GetMessageIdAsync(messageId);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result AddMessage(TachoPlus.Telematics.SpedionMessageService.Message message) {
            return base.Channel.AddMessage(message);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> AddMessageAsync(TachoPlus.Telematics.SpedionMessageService.Message message) {
            return base.Channel.AddMessageAsync(message);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.SingleTourInfoResult GetSingleTourInfoByTournr(string tournr) {
            return base.Channel.GetSingleTourInfoByTournr(tournr);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.SingleTourInfoResult> GetSingleTourInfoByTournrAsync(string tournr) {
            return base.Channel.GetSingleTourInfoByTournrAsync(tournr);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.PresignedUploadUrlResult GetPresignedUploadUrl(string filename, long filesize) {
            return base.Channel.GetPresignedUploadUrl(filename, filesize);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.PresignedUploadUrlResult> GetPresignedUploadUrlAsync(string filename, long filesize) {
            return base.Channel.GetPresignedUploadUrlAsync(filename, filesize);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour[] GetToursByVehicle(string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursByVehicle(vehicleName, skipCount, takeCount);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour[]> GetToursByVehicleAsync(string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursByVehicleAsync(vehicleName, skipCount, takeCount);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour[] GetToursByVehicleAndState(string vehicleName, int skipCount, int takeCount, int minState, int maxState) {
            return base.Channel.GetToursByVehicleAndState(vehicleName, skipCount, takeCount, minState, maxState);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour[]> GetToursByVehicleAndStateAsync(string vehicleName, int skipCount, int takeCount, int minState, int maxState) {
            return base.Channel.GetToursByVehicleAndStateAsync(vehicleName, skipCount, takeCount, minState, maxState);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour[] GetToursBySubCustomerVehicle(int subCustomerId, string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursBySubCustomerVehicle(subCustomerId, vehicleName, skipCount, takeCount);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour[]> GetToursBySubCustomerVehicleAsync(int subCustomerId, string vehicleName, int skipCount, int takeCount) {
            return base.Channel.GetToursBySubCustomerVehicleAsync(subCustomerId, vehicleName, skipCount, takeCount);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result AddRegistrationMessage(TachoPlus.Telematics.SpedionMessageService.RegistrationMessage m) {
            return base.Channel.AddRegistrationMessage(m);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> AddRegistrationMessageAsync(TachoPlus.Telematics.SpedionMessageService.RegistrationMessage m) {
            return base.Channel.AddRegistrationMessageAsync(m);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour[] GetToursByExample(TachoPlus.Telematics.SpedionMessageService.Tour example) {
            return base.Channel.GetToursByExample(example);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour[]> GetToursByExampleAsync(TachoPlus.Telematics.SpedionMessageService.Tour example) {
            return base.Channel.GetToursByExampleAsync(example);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour GetTourByTourNr(string TourNr) {
            return base.Channel.GetTourByTourNr(TourNr);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour> GetTourByTourNrAsync(string TourNr) {
            return base.Channel.GetTourByTourNrAsync(TourNr);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.CustomerTour GetCustomerTourForAllSubCustomersByTourNr(string TourNr) {
            return base.Channel.GetCustomerTourForAllSubCustomersByTourNr(TourNr);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.CustomerTour> GetCustomerTourForAllSubCustomersByTourNrAsync(string TourNr) {
            return base.Channel.GetCustomerTourForAllSubCustomersByTourNrAsync(TourNr);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour GetTourByTourNrOfCustomer(string TourNr, int customer) {
            return base.Channel.GetTourByTourNrOfCustomer(TourNr, customer);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour> GetTourByTourNrOfCustomerAsync(string TourNr, int customer) {
            return base.Channel.GetTourByTourNrOfCustomerAsync(TourNr, customer);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour[] GetToursByPlaceNrs(string[] placeNrs) {
            return base.Channel.GetToursByPlaceNrs(placeNrs);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour[]> GetToursByPlaceNrsAsync(string[] placeNrs) {
            return base.Channel.GetToursByPlaceNrsAsync(placeNrs);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour[] GetToursByOrderNrs(string[] orderNrs) {
            return base.Channel.GetToursByOrderNrs(orderNrs);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour[]> GetToursByOrderNrsAsync(string[] orderNrs) {
            return base.Channel.GetToursByOrderNrsAsync(orderNrs);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Tour[] GetToursByOrderNrExtern(string orderNrExtern) {
            return base.Channel.GetToursByOrderNrExtern(orderNrExtern);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Tour[]> GetToursByOrderNrExternAsync(string orderNrExtern) {
            return base.Channel.GetToursByOrderNrExternAsync(orderNrExtern);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result DeleteTour(string TourNr) {
            return base.Channel.DeleteTour(TourNr);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> DeleteTourAsync(string TourNr) {
            return base.Channel.DeleteTourAsync(TourNr);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result DeleteSubCustomerTour(string TourNr, int subCustomerId) {
            return base.Channel.DeleteSubCustomerTour(TourNr, subCustomerId);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> DeleteSubCustomerTourAsync(string TourNr, int subCustomerId) {
            return base.Channel.DeleteSubCustomerTourAsync(TourNr, subCustomerId);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result AbandonTourByTourNr(string TourNr) {
            return base.Channel.AbandonTourByTourNr(TourNr);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> AbandonTourByTourNrAsync(string TourNr) {
            return base.Channel.AbandonTourByTourNrAsync(TourNr);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result DeleteTourObject(TachoPlus.Telematics.SpedionMessageService.Tour wsTour) {
            return base.Channel.DeleteTourObject(wsTour);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> DeleteTourObjectAsync(TachoPlus.Telematics.SpedionMessageService.Tour wsTour) {
            return base.Channel.DeleteTourObjectAsync(wsTour);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result UpdateTour(TachoPlus.Telematics.SpedionMessageService.Tour newTourdata) {
            return base.Channel.UpdateTour(newTourdata);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> UpdateTourAsync(TachoPlus.Telematics.SpedionMessageService.Tour newTourdata) {
            return base.Channel.UpdateTourAsync(newTourdata);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result UpdateSubCustomerTour(TachoPlus.Telematics.SpedionMessageService.Tour newTourdata, int subCustomerId) {
            return base.Channel.UpdateSubCustomerTour(newTourdata, subCustomerId);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> UpdateSubCustomerTourAsync(TachoPlus.Telematics.SpedionMessageService.Tour newTourdata, int subCustomerId) {
            return base.Channel.UpdateSubCustomerTourAsync(newTourdata, subCustomerId);
        }
        
        public void ReportError(string errorReport) {
            base.Channel.ReportError(errorReport);
        }
        
        public System.Threading.Tasks.Task ReportErrorAsync(string errorReport) {
            return base.Channel.ReportErrorAsync(errorReport);
        }
        
        public TachoPlus.Telematics.SpedionMessageService.Result SetListOfMessageAsRead(decimal[] messageIdList) {
            return base.Channel.SetListOfMessageAsRead(messageIdList);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.SpedionMessageService.Result> SetListOfMessageAsReadAsync(decimal[] messageIdList) {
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
