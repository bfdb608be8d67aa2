/*
 * Written: the svcutil message and data types of the DownloadService's getDownloadData are not in the repository. These
 * carry the members DownloadServiceFacade sets and reads, in the wire shape of the contract's XmlSerializer format
 * (namespace http://www.fleetboard.com/data, as FbFaultDetails names it).
 */
namespace FleetboardSoap.DownloadService
{
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDownloadDataRequest
    {
        /// <summary>
        /// getDownloadData is the element placed directly in the SOAP body, with no operation
        /// wrapper, as in the basic service's unwrapped requests.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getDownloadData getDownloadData;

        public getDownloadDataRequest()
        {
        }

        public getDownloadDataRequest(getDownloadData getDownloadData)
        {
            this.getDownloadData = getDownloadData;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getDownloadData
    {
        [System.Xml.Serialization.XmlElementAttribute("GetDownloadDataRequest")]
        public GetDownloadDataRequestType GetDownloadDataRequest { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class GetDownloadDataRequestType
    {
        [System.Xml.Serialization.XmlElementAttribute("DriverNameID")]
        public long DriverNameID { get; set; }

        /// <summary>
        /// DriverNameID is sent only while this flag is true. For example, DriverNameID = 42 with
        /// the flag left false sends no DriverNameID element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DriverNameIDSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("VehicleID")]
        public long VehicleID { get; set; }

        /// <summary>
        /// Each id has its own flag, so a request can carry DriverNameID, VehicleID, both or
        /// neither.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VehicleIDSpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DownloadType")]
        public string DownloadType { get; set; }

        /// <summary>
        /// The session id is a member of each request object rather than of the message contract.
        /// It must be copied into every request built, and a null value leaves the element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sessionid")]
        public string sessionid { get; set; }

        /// <summary>
        /// Null leaves the TimeRange element out of the request entirely.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TimeRange")]
        public TPDate TimeRange { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("offset")]
        public string offset { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=false, Namespace="http://www.fleetboard.com/data")]
    public partial class TPDate
    {
        /// <summary>
        /// Begin and End are strings written exactly as given. Their date format is up to the
        /// caller, because XmlSerializer does no date conversion on string members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Begin")]
        public string Begin { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("End")]
        public string End { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getDownloadDataResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fleetboard.com/data", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.fleetboard.com/data")]
        public getDownloadDataResponse getDownloadDataResponse;

        public getDownloadDataResponse1()
        {
        }

        public getDownloadDataResponse1(getDownloadDataResponse getDownloadDataResponse)
        {
            this.getDownloadDataResponse = getDownloadDataResponse;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class getDownloadDataResponse
    {
        [System.Xml.Serialization.XmlElementAttribute("GetDownloadDataResponse")]
        public GetDownloadDataResponse GetDownloadDataResponse { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetDownloadDataResponse
    {
        /// <summary>
        /// Repeated DownloadData elements sit directly under the response element. The array is
        /// null rather than empty when the reply contains none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DownloadData")]
        public GetDownloadDataResponseDownloadData[] DownloadData { get; set; }

        /// <summary>
        /// These stay text. Using them as numbers, for example to page on with offset and limit,
        /// needs parsing first.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("responseSize")]
        public string responseSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("resultSize")]
        public string resultSize { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("limit")]
        public string limit { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fleetboard.com/data")]
    public partial class GetDownloadDataResponseDownloadData
    {
        /// <summary>
        /// DriverCardData and MassMemoryData arrive as raw element text and are not decoded here.
        /// Either one is null when its element is absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DriverCardData")]
        public string DriverCardData { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("MassMemoryData")]
        public string MassMemoryData { get; set; }

        /// <summary>
        /// Both timestamps remain strings, so ordering or comparing downloads by time needs parsing
        /// by the caller.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DCTPTimestamp")]
        public string DCTPTimestamp { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("ServerTimestamp")]
        public string ServerTimestamp { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DriverCardID")]
        public string DriverCardID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("DownloadType")]
        public string DownloadType { get; set; }
    }
}
