namespace FleetboardSoap.DownloadService
{
    /// <summary>
    /// Interface "DownloadServiceInterface"
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.fleetboard.com/DownloadService", ConfigurationName="DownloadService.DownloadServiceInterface")]
    public interface DownloadServiceInterface
    {

        [System.ServiceModel.OperationContractAttribute(Action="getDownloadData", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        getDownloadDataResponse1 getDownloadData(getDownloadDataRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="getDownloadData", ReplyAction="*")]
        System.Threading.Tasks.Task<getDownloadDataResponse1> getDownloadDataAsync(getDownloadDataRequest request);
    }
}
