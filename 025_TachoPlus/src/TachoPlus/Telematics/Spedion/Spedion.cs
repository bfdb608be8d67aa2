using System.CodeDom.Compiler;
using System.ServiceModel;

namespace TachoPlus.Telematics.Spedion {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="https://ws2.spedion.de/", ConfigurationName="DTCODownloadServiceSoap")]
    public interface DTCODownloadServiceSoap {

        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAllDTCOFiles", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        DTCOFile[] GetAllDTCOFiles(string companyCardGroupName, bool forceAllFiles, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAllDTCOFiles", ReplyAction="*")]
        System.Threading.Tasks.Task<DTCOFile[]> GetAllDTCOFilesAsync(string companyCardGroupName, bool forceAllFiles, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetDriverDTCOFiles", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        DTCOFile[] GetDriverDTCOFiles(string companyCardGroupName, bool forceAllFiles, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetDriverDTCOFiles", ReplyAction="*")]
        System.Threading.Tasks.Task<DTCOFile[]> GetDriverDTCOFilesAsync(string companyCardGroupName, bool forceAllFiles, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetVehicleDTCOFiles", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        DTCOFile[] GetVehicleDTCOFiles(string companyCardGroupName, bool forceAllFiles, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetVehicleDTCOFiles", ReplyAction="*")]
        System.Threading.Tasks.Task<DTCOFile[]> GetVehicleDTCOFilesAsync(string companyCardGroupName, bool forceAllFiles, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAvailableDriverFilesCount", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        int GetAvailableDriverFilesCount(string companyCardGroupName, bool forceAllFiles);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAvailableDriverFilesCount", ReplyAction="*")]
        System.Threading.Tasks.Task<int> GetAvailableDriverFilesCountAsync(string companyCardGroupName, bool forceAllFiles);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAvailableVehicleFilesCount", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        int GetAvailableVehicleFilesCount(string companyCardGroupName, bool forceAllFiles);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAvailableVehicleFilesCount", ReplyAction="*")]
        System.Threading.Tasks.Task<int> GetAvailableVehicleFilesCountAsync(string companyCardGroupName, bool forceAllFiles);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAvailableAllFilesCount", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        int GetAvailableAllFilesCount(string companyCardGroupName, bool forceAllFiles);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetAvailableAllFilesCount", ReplyAction="*")]
        System.Threading.Tasks.Task<int> GetAvailableAllFilesCountAsync(string companyCardGroupName, bool forceAllFiles);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/SetFileStatusAsRead", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        void SetFileStatusAsRead(long[] ids);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/SetFileStatusAsRead", ReplyAction="*")]
        System.Threading.Tasks.Task SetFileStatusAsReadAsync(long[] ids);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetFileForID", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        DTCOFile GetFileForID(int id, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetFileForID", ReplyAction="*")]
        System.Threading.Tasks.Task<DTCOFile> GetFileForIDAsync(int id, DTCOFileNameByCountry fileNameByCountry);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetRdlFileCountForVehicleId", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        RdlFileCount GetRdlFileCountForVehicleId(int vehicleId, System.DateTime startDate, System.DateTime endDate);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetRdlFileCountForVehicleId", ReplyAction="*")]
        System.Threading.Tasks.Task<RdlFileCount> GetRdlFileCountForVehicleIdAsync(int vehicleId, System.DateTime startDate, System.DateTime endDate);
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetCompanyCardInfo", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        CompanyCardData[] GetCompanyCardInfo();
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetCompanyCardInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<CompanyCardData[]> GetCompanyCardInfoAsync();
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetVersion", ReplyAction="*")]
        [XmlSerializerFormatAttribute]
        [ServiceKnownTypeAttribute(typeof(AndroidGroupSimpleData))]
        [ServiceKnownTypeAttribute(typeof(SimpleData))]
        string GetVersion();
        
        [OperationContractAttribute(Action="https://ws2.spedion.de/GetVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<string> GetVersionAsync();
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ws2.spedion.de/")]
    public enum DTCOFileNameByCountry {
        EU,
        
        France,
        
        Spain,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://ws2.spedion.de/")]
    public enum DTCOFileType {
        Vehicle,
        
        Driver,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="ws.spedion.de/stammdaten")]
    public enum WebUserSettingsStoreCategoryType {
        UserSettings,
        
        FrontendSettings,
    }
}
