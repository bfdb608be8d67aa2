namespace TachoPlus.Telematics.SpedionMessageService {
    using System.Xml;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.spedion.de/simpex/0.50")]
    public enum OrderType {
        Load,

        Unload,

        AttachTrailerOrBody,

        DetachTrailerOrBody,

        PackageLoad,

        PackageUnload,

        EnterTrain,

        LeaveTrain,

        EnterFerry,

        LeaveFerry,

        PerformAction,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.spedion.de/simpex/0.50")]
    public enum RegistrationMessageTextType {
        SpedionDefault,

        Transporeon,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.spedion.de/simpex/0.50")]
    public enum ResultCode {
        OtherError,

        TemporalFailure,

        OkCode,

        UnknownVehicle,

        TourAlreadyPresent,

        ErrorCode,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://ws.spedion.de/simpex/0.50", ConfigurationName = "SpedionMessageService.MessageServiceSoap")]
    public interface MessageServiceSoap {
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetMessageCount", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        int GetMessageCount();
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetMessageCount", ReplyAction = "*")]
        System.Threading.Tasks.Task<int> GetMessageCountAsync();
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/ParseIdentifierString", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool ParseIdentifierString(string vehicleName);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/ParseIdentifierString", ReplyAction = "*")]
        System.Threading.Tasks.Task<bool> ParseIdentifierStringAsync(string vehicleName);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/ParseIdentifierStringSubCustomer", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool ParseIdentifierStringSubCustomer(string vehicleName, int subCustomerId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/ParseIdentifierStringSubCustomer", ReplyAction = "*")]
        System.Threading.Tasks.Task<bool> ParseIdentifierStringSubCustomerAsync(string vehicleName, int subCustomerId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetUnreadMessage", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetUnreadMessageResponse GetUnreadMessage(GetUnreadMessageRequest request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetUnreadMessage", ReplyAction = "*")]
        System.Threading.Tasks.Task<GetUnreadMessageResponse> GetUnreadMessageAsync(GetUnreadMessageRequest request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetNewMessage", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Message[] GetNewMessage();
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetNewMessage", ReplyAction = "*")]
        System.Threading.Tasks.Task<Message[]> GetNewMessageAsync();
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetMessageId", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Message GetMessageId(decimal messageId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetMessageId", ReplyAction = "*")]
        System.Threading.Tasks.Task<Message> GetMessageIdAsync(decimal messageId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/AddMessage", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result AddMessage(Message message);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/AddMessage", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> AddMessageAsync(Message message);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetSingleTourInfoByTournr", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SingleTourInfoResult GetSingleTourInfoByTournr(string tournr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetSingleTourInfoByTournr", ReplyAction = "*")]
        System.Threading.Tasks.Task<SingleTourInfoResult> GetSingleTourInfoByTournrAsync(string tournr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetPresignedUploadUrl", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PresignedUploadUrlResult GetPresignedUploadUrl(string filename, long filesize);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetPresignedUploadUrl", ReplyAction = "*")]
        System.Threading.Tasks.Task<PresignedUploadUrlResult> GetPresignedUploadUrlAsync(string filename, long filesize);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByVehicle", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour[] GetToursByVehicle(string vehicleName, int skipCount, int takeCount);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByVehicle", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour[]> GetToursByVehicleAsync(string vehicleName, int skipCount, int takeCount);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByVehicleAndState", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour[] GetToursByVehicleAndState(string vehicleName, int skipCount, int takeCount, int minState, int maxState);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByVehicleAndState", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour[]> GetToursByVehicleAndStateAsync(string vehicleName, int skipCount, int takeCount, int minState, int maxState);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursBySubCustomerVehicle", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour[] GetToursBySubCustomerVehicle(int subCustomerId, string vehicleName, int skipCount, int takeCount);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursBySubCustomerVehicle", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour[]> GetToursBySubCustomerVehicleAsync(int subCustomerId, string vehicleName, int skipCount, int takeCount);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/AddRegistrationMessage", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result AddRegistrationMessage(RegistrationMessage m);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/AddRegistrationMessage", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> AddRegistrationMessageAsync(RegistrationMessage m);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByExample", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour[] GetToursByExample(Tour example);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByExample", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour[]> GetToursByExampleAsync(Tour example);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetTourByTourNr", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour GetTourByTourNr(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetTourByTourNr", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour> GetTourByTourNrAsync(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetCustomerTourForAllSubCustomersByTourNr", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CustomerTour GetCustomerTourForAllSubCustomersByTourNr(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetCustomerTourForAllSubCustomersByTourNr", ReplyAction = "*")]
        System.Threading.Tasks.Task<CustomerTour> GetCustomerTourForAllSubCustomersByTourNrAsync(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetTourByTourNrOfCustomer", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour GetTourByTourNrOfCustomer(string TourNr, int customer);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetTourByTourNrOfCustomer", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour> GetTourByTourNrOfCustomerAsync(string TourNr, int customer);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByPlaceNrs", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour[] GetToursByPlaceNrs(string[] placeNrs);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByPlaceNrs", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour[]> GetToursByPlaceNrsAsync(string[] placeNrs);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByOrderNrs", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour[] GetToursByOrderNrs(string[] orderNrs);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByOrderNrs", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour[]> GetToursByOrderNrsAsync(string[] orderNrs);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByOrderNrExtern", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Tour[] GetToursByOrderNrExtern(string orderNrExtern);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetToursByOrderNrExtern", ReplyAction = "*")]
        System.Threading.Tasks.Task<Tour[]> GetToursByOrderNrExternAsync(string orderNrExtern);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/DeleteTour", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result DeleteTour(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/DeleteTour", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> DeleteTourAsync(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/DeleteSubCustomerTour", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result DeleteSubCustomerTour(string TourNr, int subCustomerId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/DeleteSubCustomerTour", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> DeleteSubCustomerTourAsync(string TourNr, int subCustomerId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/AbandonTourByTourNr", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result AbandonTourByTourNr(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/AbandonTourByTourNr", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> AbandonTourByTourNrAsync(string TourNr);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/DeleteTourObject", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result DeleteTourObject(Tour wsTour);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/DeleteTourObject", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> DeleteTourObjectAsync(Tour wsTour);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/UpdateTour", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result UpdateTour(Tour newTourdata);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/UpdateTour", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> UpdateTourAsync(Tour newTourdata);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/UpdateSubCustomerTour", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result UpdateSubCustomerTour(Tour newTourdata, int subCustomerId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/UpdateSubCustomerTour", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> UpdateSubCustomerTourAsync(Tour newTourdata, int subCustomerId);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/ReportError", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ReportError(string errorReport);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/ReportError", ReplyAction = "*")]
        System.Threading.Tasks.Task ReportErrorAsync(string errorReport);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/SetListOfMessageAsRead", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Result SetListOfMessageAsRead(decimal[] messageIdList);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/SetListOfMessageAsRead", ReplyAction = "*")]
        System.Threading.Tasks.Task<Result> SetListOfMessageAsReadAsync(decimal[] messageIdList);
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetVersion", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetVersion();
        [System.ServiceModel.OperationContractAttribute(Action = "http://ws.spedion.de/simpex/0.50/GetVersion", ReplyAction = "*")]
        System.Threading.Tasks.Task<string> GetVersionAsync();
    }
}
