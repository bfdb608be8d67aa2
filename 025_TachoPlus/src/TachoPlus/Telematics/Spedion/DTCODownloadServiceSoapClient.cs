using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using System.ServiceModel;

namespace TachoPlus.Telematics.Spedion {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class DTCODownloadServiceSoapClient : System.ServiceModel.ClientBase<TachoPlus.Telematics.Spedion.DTCODownloadServiceSoap>, TachoPlus.Telematics.Spedion.DTCODownloadServiceSoap {
        public DTCODownloadServiceSoapClient() {
        }

        public DTCODownloadServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public DTCODownloadServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public DTCODownloadServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public DTCODownloadServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public TachoPlus.Telematics.Spedion.DTCOFile[] GetAllDTCOFiles(string companyCardGroupName, bool forceAllFiles, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetAllDTCOFiles(companyCardGroupName, forceAllFiles, fileNameByCountry);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.Spedion.DTCOFile[]> GetAllDTCOFilesAsync(string companyCardGroupName, bool forceAllFiles, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetAllDTCOFilesAsync(companyCardGroupName, forceAllFiles, fileNameByCountry);
        }
        
        public TachoPlus.Telematics.Spedion.DTCOFile[] GetDriverDTCOFiles(string companyCardGroupName, bool forceAllFiles, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetDriverDTCOFiles(companyCardGroupName, forceAllFiles, fileNameByCountry);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.Spedion.DTCOFile[]> GetDriverDTCOFilesAsync(string companyCardGroupName, bool forceAllFiles, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetDriverDTCOFilesAsync(companyCardGroupName, forceAllFiles, fileNameByCountry);
        }
        
        public TachoPlus.Telematics.Spedion.DTCOFile[] GetVehicleDTCOFiles(string companyCardGroupName, bool forceAllFiles, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetVehicleDTCOFiles(companyCardGroupName, forceAllFiles, fileNameByCountry);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.Spedion.DTCOFile[]> GetVehicleDTCOFilesAsync(string companyCardGroupName, bool forceAllFiles, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetVehicleDTCOFilesAsync(companyCardGroupName, forceAllFiles, fileNameByCountry);
        }
        
        public int GetAvailableDriverFilesCount(string companyCardGroupName, bool forceAllFiles) {
            return base.Channel.GetAvailableDriverFilesCount(companyCardGroupName, forceAllFiles);
        }
        
        public System.Threading.Tasks.Task<int> GetAvailableDriverFilesCountAsync(string companyCardGroupName, bool forceAllFiles) {
            return base.Channel.GetAvailableDriverFilesCountAsync(companyCardGroupName, forceAllFiles);
        }
        
        public int GetAvailableVehicleFilesCount(string companyCardGroupName, bool forceAllFiles) {
            return base.Channel.GetAvailableVehicleFilesCount(companyCardGroupName, forceAllFiles);
        }
        
        public System.Threading.Tasks.Task<int> GetAvailableVehicleFilesCountAsync(string companyCardGroupName, bool forceAllFiles) {
            return base.Channel.GetAvailableVehicleFilesCountAsync(companyCardGroupName, forceAllFiles);
        }
        
        public int GetAvailableAllFilesCount(string companyCardGroupName, bool forceAllFiles) {
            return base.Channel.GetAvailableAllFilesCount(companyCardGroupName, forceAllFiles);
        }
        
        public System.Threading.Tasks.Task<int> GetAvailableAllFilesCountAsync(string companyCardGroupName, bool forceAllFiles) {
            return base.Channel.GetAvailableAllFilesCountAsync(companyCardGroupName, forceAllFiles);
        }
        
        public void SetFileStatusAsRead(long[] ids) {
            base.Channel.SetFileStatusAsRead(ids);
        }
        
        public System.Threading.Tasks.Task SetFileStatusAsReadAsync(long[] ids) {
            return base.Channel.SetFileStatusAsReadAsync(ids);
        }
        
        public TachoPlus.Telematics.Spedion.DTCOFile GetFileForID(int id, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetFileForID(id, fileNameByCountry);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.Spedion.DTCOFile> GetFileForIDAsync(int id, TachoPlus.Telematics.Spedion.DTCOFileNameByCountry fileNameByCountry) {
            return base.Channel.GetFileForIDAsync(id, fileNameByCountry);
        }
        
        public TachoPlus.Telematics.Spedion.RdlFileCount GetRdlFileCountForVehicleId(int vehicleId, System.DateTime startDate, System.DateTime endDate) {
            return base.Channel.GetRdlFileCountForVehicleId(vehicleId, startDate, endDate);
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.Spedion.RdlFileCount> GetRdlFileCountForVehicleIdAsync(int vehicleId, System.DateTime startDate, System.DateTime endDate) {
            return base.Channel.GetRdlFileCountForVehicleIdAsync(vehicleId, startDate, endDate);
        }
        
        public TachoPlus.Telematics.Spedion.CompanyCardData[] GetCompanyCardInfo() {
            return base.Channel.GetCompanyCardInfo();
        }
        
        public System.Threading.Tasks.Task<TachoPlus.Telematics.Spedion.CompanyCardData[]> GetCompanyCardInfoAsync() {
            return base.Channel.GetCompanyCardInfoAsync();
        }
        
        public string GetVersion() {
            return base.Channel.GetVersion();
        }
        
        public System.Threading.Tasks.Task<string> GetVersionAsync() {
            return base.Channel.GetVersionAsync();
        }
    }
}
