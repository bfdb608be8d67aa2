using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace TachoPlus.Telematics.EhFleetWebservice {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName="EhFleetWebservice.DepartureControlSoap")]
    public interface DepartureControlSoap {

        [OperationContractAttribute(Action="http://tempuri.org/GetPatternList", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetPatternListResponse GetPatternList(GetPatternListRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetPatternList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPatternListResponse> GetPatternListAsync(GetPatternListRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/CreateDepartureControl", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        Insert_Response CreateDepartureControl(int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/CreateDepartureControl", ReplyAction="*")]
        System.Threading.Tasks.Task<Insert_Response> CreateDepartureControlAsync(int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID);

        [OperationContractAttribute(Action="http://tempuri.org/CreatePosition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        Insert_Response CreatePosition(int AbfahrtskontrolleID, int AbfahrtskontrolleAufgabeID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/CreatePosition", ReplyAction="*")]
        System.Threading.Tasks.Task<Insert_Response> CreatePositionAsync(int AbfahrtskontrolleID, int AbfahrtskontrolleAufgabeID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/UpdateDepartureControl", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        General_Response UpdateDepartureControl(int ID, int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/UpdateDepartureControl", ReplyAction="*")]
        System.Threading.Tasks.Task<General_Response> UpdateDepartureControlAsync(int ID, int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/UpdatePosition", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        General_Response UpdatePosition(int ID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/UpdatePosition", ReplyAction="*")]
        System.Threading.Tasks.Task<General_Response> UpdatePositionAsync(int ID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsList", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDepartureControlsListResponse GetDepartureControlsList(GetDepartureControlsListRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDepartureControlsListResponse> GetDepartureControlsListAsync(GetDepartureControlsListRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListOpen", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDepartureControlsListOpenResponse GetDepartureControlsListOpen(GetDepartureControlsListOpenRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListOpen", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDepartureControlsListOpenResponse> GetDepartureControlsListOpenAsync(GetDepartureControlsListOpenRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListClosed", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDepartureControlsListClosedResponse GetDepartureControlsListClosed(GetDepartureControlsListClosedRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListClosed", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDepartureControlsListClosedResponse> GetDepartureControlsListClosedAsync(GetDepartureControlsListClosedRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListVehicle", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDepartureControlsListVehicleResponse GetDepartureControlsListVehicle(GetDepartureControlsListVehicleRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListVehicle", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDepartureControlsListVehicleResponse> GetDepartureControlsListVehicleAsync(GetDepartureControlsListVehicleRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListStaff", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDepartureControlsListStaffResponse GetDepartureControlsListStaff(GetDepartureControlsListStaffRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListStaff", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDepartureControlsListStaffResponse> GetDepartureControlsListStaffAsync(GetDepartureControlsListStaffRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListID", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDepartureControlsListIDResponse GetDepartureControlsListID(GetDepartureControlsListIDRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlsListID", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDepartureControlsListIDResponse> GetDepartureControlsListIDAsync(GetDepartureControlsListIDRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlDetails", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        DepartureControl_Response GetDepartureControlDetails(int ID, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlDetails", ReplyAction="*")]
        System.Threading.Tasks.Task<DepartureControl_Response> GetDepartureControlDetailsAsync(int ID, string User, string Password, string DeviceID);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlPositions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDepartureControlPositionsResponse GetDepartureControlPositions(GetDepartureControlPositionsRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/GetDepartureControlPositions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetDepartureControlPositionsResponse> GetDepartureControlPositionsAsync(GetDepartureControlPositionsRequest request);
    }
}
