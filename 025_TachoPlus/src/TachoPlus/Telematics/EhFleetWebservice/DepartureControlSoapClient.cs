namespace TachoPlus.Telematics.EhFleetWebservice
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DepartureControlSoapClient : System.ServiceModel.ClientBase<DepartureControlSoap>, DepartureControlSoap
    {
        public DepartureControlSoapClient() : base()
        {

        }
        public DepartureControlSoapClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {

        }
        public DepartureControlSoapClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {

        }
        public DepartureControlSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {

        }
        public DepartureControlSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {

        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPatternListResponse DepartureControlSoap.GetPatternList(GetPatternListRequest request)
        {
            return this.Channel.GetPatternList(request);
        }

        public Pattern_Response[] GetPatternList(int KFZNr, string User, string Password, string DeviceID)
        {
            GetPatternListRequest inValue = new GetPatternListRequest();
            inValue.KFZNr = KFZNr;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetPatternListResponse retVal = ((DepartureControlSoap)(this)).GetPatternList(inValue);
            return retVal.GetPatternListResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPatternListResponse> DepartureControlSoap.GetPatternListAsync(GetPatternListRequest request)
        {
            return this.Channel.GetPatternListAsync(request);
        }
        public System.Threading.Tasks.Task<GetPatternListResponse> GetPatternListAsync(int KFZNr, string User, string Password, string DeviceID)
        {
            GetPatternListRequest inValue = new GetPatternListRequest();
            inValue.KFZNr = KFZNr;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetPatternListAsync(inValue);
        }
        public Insert_Response CreateDepartureControl(int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID)
        {
            return base.Channel.CreateDepartureControl(PersonalNr, KFZNr, Kontrolldatum, Kontrollort, Longitude, Latitude, Kurzbezeichnung, Kilometerstand, Erledigt, ErledigtDatum, PersonalID, Datum, User, Password, DeviceID);
        }
        
        public System.Threading.Tasks.Task<Insert_Response> CreateDepartureControlAsync(int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID)
        {
            return base.Channel.CreateDepartureControlAsync(PersonalNr, KFZNr, Kontrolldatum, Kontrollort, Longitude, Latitude, Kurzbezeichnung, Kilometerstand, Erledigt, ErledigtDatum, PersonalID, Datum, User, Password, DeviceID);
        }
        
        public Insert_Response CreatePosition(int AbfahrtskontrolleID, int AbfahrtskontrolleAufgabeID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID)
        {
            return base.Channel.CreatePosition(AbfahrtskontrolleID, AbfahrtskontrolleAufgabeID, Erledigt, ErledigtDatum, Ergebnis, Zusatzangabe, MangelID, Bemerkung, User, Password, DeviceID);
        }
        
        public System.Threading.Tasks.Task<Insert_Response> CreatePositionAsync(int AbfahrtskontrolleID, int AbfahrtskontrolleAufgabeID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID)
        {
            return base.Channel.CreatePositionAsync(AbfahrtskontrolleID, AbfahrtskontrolleAufgabeID, Erledigt, ErledigtDatum, Ergebnis, Zusatzangabe, MangelID, Bemerkung, User, Password, DeviceID);
        }
        
        public General_Response UpdateDepartureControl(int ID, int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID)
        {
            return base.Channel.UpdateDepartureControl(ID, PersonalNr, KFZNr, Kontrolldatum, Kontrollort, Longitude, Latitude, Kurzbezeichnung, Kilometerstand, Erledigt, ErledigtDatum, PersonalID, Datum, User, Password, DeviceID);
        }
        
        public System.Threading.Tasks.Task<General_Response> UpdateDepartureControlAsync(int ID, int PersonalNr, int KFZNr, System.DateTime Kontrolldatum, string Kontrollort, double Longitude, double Latitude, string Kurzbezeichnung, double Kilometerstand, bool Erledigt, System.DateTime ErledigtDatum, int PersonalID, System.DateTime Datum, string User, string Password, string DeviceID)
        {
            return base.Channel.UpdateDepartureControlAsync(ID, PersonalNr, KFZNr, Kontrolldatum, Kontrollort, Longitude, Latitude, Kurzbezeichnung, Kilometerstand, Erledigt, ErledigtDatum, PersonalID, Datum, User, Password, DeviceID);
        }
        
        public General_Response UpdatePosition(int ID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID)
        {
            return base.Channel.UpdatePosition(ID, Erledigt, ErledigtDatum, Ergebnis, Zusatzangabe, MangelID, Bemerkung, User, Password, DeviceID);
        }
        
        public System.Threading.Tasks.Task<General_Response> UpdatePositionAsync(int ID, bool Erledigt, System.DateTime ErledigtDatum, bool Ergebnis, string Zusatzangabe, int MangelID, string Bemerkung, string User, string Password, string DeviceID)
        {
            return base.Channel.UpdatePositionAsync(ID, Erledigt, ErledigtDatum, Ergebnis, Zusatzangabe, MangelID, Bemerkung, User, Password, DeviceID);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDepartureControlsListResponse DepartureControlSoap.GetDepartureControlsList(GetDepartureControlsListRequest request)
        {
            return this.Channel.GetDepartureControlsList(request);
        }

        public DepartureControl_Response[] GetDepartureControlsList(string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListRequest inValue = new GetDepartureControlsListRequest();
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetDepartureControlsListResponse retVal = ((DepartureControlSoap)(this)).GetDepartureControlsList(inValue);
            return retVal.GetDepartureControlsListResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDepartureControlsListResponse> DepartureControlSoap.GetDepartureControlsListAsync(GetDepartureControlsListRequest request)
        {
            return this.Channel.GetDepartureControlsListAsync(request);
        }
        public System.Threading.Tasks.Task<GetDepartureControlsListResponse> GetDepartureControlsListAsync(string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListRequest inValue = new GetDepartureControlsListRequest();
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetDepartureControlsListAsync(inValue);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDepartureControlsListOpenResponse DepartureControlSoap.GetDepartureControlsListOpen(GetDepartureControlsListOpenRequest request)
        {
            return this.Channel.GetDepartureControlsListOpen(request);
        }

        public DepartureControl_Response[] GetDepartureControlsListOpen(string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListOpenRequest inValue = new GetDepartureControlsListOpenRequest();
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetDepartureControlsListOpenResponse retVal = ((DepartureControlSoap)(this)).GetDepartureControlsListOpen(inValue);
            return retVal.GetDepartureControlsListOpenResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDepartureControlsListOpenResponse> DepartureControlSoap.GetDepartureControlsListOpenAsync(GetDepartureControlsListOpenRequest request)
        {
            return this.Channel.GetDepartureControlsListOpenAsync(request);
        }
        public System.Threading.Tasks.Task<GetDepartureControlsListOpenResponse> GetDepartureControlsListOpenAsync(string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListOpenRequest inValue = new GetDepartureControlsListOpenRequest();
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetDepartureControlsListOpenAsync(inValue);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDepartureControlsListClosedResponse DepartureControlSoap.GetDepartureControlsListClosed(GetDepartureControlsListClosedRequest request)
        {
            return this.Channel.GetDepartureControlsListClosed(request);
        }

        public DepartureControl_Response[] GetDepartureControlsListClosed(string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListClosedRequest inValue = new GetDepartureControlsListClosedRequest();
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetDepartureControlsListClosedResponse retVal = ((DepartureControlSoap)(this)).GetDepartureControlsListClosed(inValue);
            return retVal.GetDepartureControlsListClosedResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDepartureControlsListClosedResponse> DepartureControlSoap.GetDepartureControlsListClosedAsync(GetDepartureControlsListClosedRequest request)
        {
            return this.Channel.GetDepartureControlsListClosedAsync(request);
        }
        public System.Threading.Tasks.Task<GetDepartureControlsListClosedResponse> GetDepartureControlsListClosedAsync(string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListClosedRequest inValue = new GetDepartureControlsListClosedRequest();
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetDepartureControlsListClosedAsync(inValue);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDepartureControlsListVehicleResponse DepartureControlSoap.GetDepartureControlsListVehicle(GetDepartureControlsListVehicleRequest request)
        {
            return this.Channel.GetDepartureControlsListVehicle(request);
        }

        public DepartureControl_Response[] GetDepartureControlsListVehicle(int KFZNr, string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListVehicleRequest inValue = new GetDepartureControlsListVehicleRequest();
            inValue.KFZNr = KFZNr;
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetDepartureControlsListVehicleResponse retVal = ((DepartureControlSoap)(this)).GetDepartureControlsListVehicle(inValue);
            return retVal.GetDepartureControlsListVehicleResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDepartureControlsListVehicleResponse> DepartureControlSoap.GetDepartureControlsListVehicleAsync(GetDepartureControlsListVehicleRequest request)
        {
            return this.Channel.GetDepartureControlsListVehicleAsync(request);
        }
        public System.Threading.Tasks.Task<GetDepartureControlsListVehicleResponse> GetDepartureControlsListVehicleAsync(int KFZNr, string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListVehicleRequest inValue = new GetDepartureControlsListVehicleRequest();
            inValue.KFZNr = KFZNr;
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetDepartureControlsListVehicleAsync(inValue);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDepartureControlsListStaffResponse DepartureControlSoap.GetDepartureControlsListStaff(GetDepartureControlsListStaffRequest request)
        {
            return this.Channel.GetDepartureControlsListStaff(request);
        }

        public DepartureControl_Response[] GetDepartureControlsListStaff(int PersonalID, string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListStaffRequest inValue = new GetDepartureControlsListStaffRequest();
            inValue.PersonalID = PersonalID;
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetDepartureControlsListStaffResponse retVal = ((DepartureControlSoap)(this)).GetDepartureControlsListStaff(inValue);
            return retVal.GetDepartureControlsListStaffResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDepartureControlsListStaffResponse> DepartureControlSoap.GetDepartureControlsListStaffAsync(GetDepartureControlsListStaffRequest request)
        {
            return this.Channel.GetDepartureControlsListStaffAsync(request);
        }
        public System.Threading.Tasks.Task<GetDepartureControlsListStaffResponse> GetDepartureControlsListStaffAsync(int PersonalID, string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListStaffRequest inValue = new GetDepartureControlsListStaffRequest();
            inValue.PersonalID = PersonalID;
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetDepartureControlsListStaffAsync(inValue);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDepartureControlsListIDResponse DepartureControlSoap.GetDepartureControlsListID(GetDepartureControlsListIDRequest request)
        {
            return this.Channel.GetDepartureControlsListID(request);
        }

        public DepartureControl_Response[] GetDepartureControlsListID(int ID, string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListIDRequest inValue = new GetDepartureControlsListIDRequest();
            inValue.ID = ID;
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetDepartureControlsListIDResponse retVal = ((DepartureControlSoap)(this)).GetDepartureControlsListID(inValue);
            return retVal.GetDepartureControlsListIDResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDepartureControlsListIDResponse> DepartureControlSoap.GetDepartureControlsListIDAsync(GetDepartureControlsListIDRequest request)
        {
            return this.Channel.GetDepartureControlsListIDAsync(request);
        }
        public System.Threading.Tasks.Task<GetDepartureControlsListIDResponse> GetDepartureControlsListIDAsync(int ID, string SortByField, string User, string Password, string DeviceID)
        {
            GetDepartureControlsListIDRequest inValue = new GetDepartureControlsListIDRequest();
            inValue.ID = ID;
            inValue.SortByField = SortByField;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetDepartureControlsListIDAsync(inValue);
        }
        public DepartureControl_Response GetDepartureControlDetails(int ID, string User, string Password, string DeviceID)
        {
            return base.Channel.GetDepartureControlDetails(ID, User, Password, DeviceID);
        }
        
        public System.Threading.Tasks.Task<DepartureControl_Response> GetDepartureControlDetailsAsync(int ID, string User, string Password, string DeviceID)
        {
            return base.Channel.GetDepartureControlDetailsAsync(ID, User, Password, DeviceID);
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDepartureControlPositionsResponse DepartureControlSoap.GetDepartureControlPositions(GetDepartureControlPositionsRequest request)
        {
            return this.Channel.GetDepartureControlPositions(request);
        }

        public Position_Response[] GetDepartureControlPositions(int ID, string User, string Password, string DeviceID)
        {
            GetDepartureControlPositionsRequest inValue = new GetDepartureControlPositionsRequest();
            inValue.ID = ID;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            GetDepartureControlPositionsResponse retVal = ((DepartureControlSoap)(this)).GetDepartureControlPositions(inValue);
            return retVal.GetDepartureControlPositionsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDepartureControlPositionsResponse> DepartureControlSoap.GetDepartureControlPositionsAsync(GetDepartureControlPositionsRequest request)
        {
            return this.Channel.GetDepartureControlPositionsAsync(request);
        }
        public System.Threading.Tasks.Task<GetDepartureControlPositionsResponse> GetDepartureControlPositionsAsync(int ID, string User, string Password, string DeviceID)
        {
            GetDepartureControlPositionsRequest inValue = new GetDepartureControlPositionsRequest();
            inValue.ID = ID;
            inValue.User = User;
            inValue.Password = Password;
            inValue.DeviceID = DeviceID;
            return ((DepartureControlSoap)(this)).GetDepartureControlPositionsAsync(inValue);
        }
    }
}
