/*
 * Fetches departure-control records that come after a stored index from a SOAP service, fetches
 * each record's position list with one more call per record, and then moves the stored index
 * forward. GetData opens a new client on each call. It reads credentials, the device id and the
 * last index from Settings, and writes the highest ID seen back to Settings.LastDownloadedIx only
 * after every record was fetched.
 */
using System;
using System.Collections.Generic;
using TachoPlus.Telematics.EhFleetWebservice;
using TachoPlus.Telematics.EhFleetTypes;
using TachoPlus.Telematics.Settings;
using System.ServiceModel;
using DradeVik.Tplus.Logger;

namespace TachoPlus.Telematics
{
    /// <summary>
    /// EH-Fleet web service communication: AWITYP1-1437_SQG_03 - Web Service für Zugriff - final.xlsx
    /// </summary>
    public class CommunicationEhFleet
    {
        public const string ItemsListFileName = "FLEETFUHRPARK_List2Process.xml";

        public SettingEhFleet Settings { get; set; }

        Log _log { get; set; }


        public CommunicationEhFleet(SettingEhFleet settings, Log log)
        {
            Settings = settings;
            _log = log;
        }

        /// <summary>
        /// Alle erfassten Abfahrtskontrollen werden über die Schnittstelle ab der angegebenen Teiledatei-ID ausgelesen.
        /// </summary>
        public List<EhFleetDepartureControl> GetData()
        {
            TachoPlus.Telematics.ProxyUtils.SetDefaultProxy(Settings, Settings.ServiceUrl, _log);
            EndpointAddress address = new EndpointAddress(Settings.ServiceUrl);
            DepartureControlSoapClient client = new DepartureControlSoapClient("DepartureControlSoap12", address);
            try
            {
            client.Open();
            var deviceId = Settings.DeviceId;
            var lastId = Settings.LastDownloadedIx;
            // The request starts one past the last stored ID, so a LastDownloadedIx of 120 passes
            // 121.
            DepartureControl_Response[] response = client.GetDepartureControlsListID(lastId + 1, "ID", Settings.Username, Settings.Password, deviceId);
            List<EhFleetDepartureControl> ehFleetList = new List<EhFleetDepartureControl>();

            // Element 0 holds the call's status, not a record. A failure there throws before any
            // record is read and before the index changes.
            if (response.Length > 0 && !response[0].IsSuccessful)
            {
                string errMsg = "Error in GetDepartureControlsListID: " + response[0].Message;
                _log?.Error(errMsg);
                throw new Exception(errMsg);
            }
            // Records start at element 1, and entries with an Index of 0 or less are skipped.
            for (int i = 1; i < response.Length; i++)
            {
                var depControl = response[i];
                if (depControl.Index > 0)
                {
                    var ehFleetDepCon = EhFleetDepartureControl.GetFromResponseDepartureControl(depControl);

                    Position_Response[] depContPositions = client.GetDepartureControlPositions(depControl.AbfahrtskontrolleID, Settings.Username, Settings.Password, deviceId);
                    ehFleetDepCon.ControlPositions = depContPositions;

                    ehFleetList.Add(ehFleetDepCon);
                    // lastId keeps the highest AbfahrtskontrolleID seen, so records that arrive
                    // out of order still move it to the maximum.
                    if (depControl.AbfahrtskontrolleID > lastId)
                    { lastId = depControl.AbfahrtskontrolleID; }
                }
            }
            // This line runs only if no call threw. A failure partway through the loop leaves the
            // stored index unchanged, so the whole batch is fetched again.
            Settings.LastDownloadedIx = lastId;
            return ehFleetList;
            }
            finally
            {
                // A faulted or unopened client is aborted rather than closed, because Close on a
                // faulted WCF channel throws.
                if (client.State == CommunicationState.Opened) client.Close(); else client.Abort();
            }
        }
    }
}
