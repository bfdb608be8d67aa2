/*
 * Builds one export record from a tachograph Event by running a fixed series of Init steps, each
 * of which writes through the padding properties declared alongside. Odometer and place come from
 * the event's Value or source name, depending on the subtype. The driver name comes from the
 * actuator or from the Driver passed in, and the registration from the event source or from the
 * vehicle in use at that time. The caller's unkVehicle flag is passed by reference and may change.
 * isValidForDsc filters events beforehand, and getFieldString does all fixed-width padding and
 * truncation.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.TachographBaseTypes;
using Enums = DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using TachoPlus.Licensing;
using GaltaFen.DataContract.TachoGroups;
using static TplusPersonal.Exporting.DSC.DSCDataset;

namespace TplusPersonal.Exporting.DSC
{
    public partial class DSCDataset
    {
        /// <summary>
        /// unkVehicle is read and possibly changed by InitVehiclePlateNumber, and its value on
        /// return is what the caller sees.
        /// </summary>
        public DSCDataset(Event eve, Driver driver, VehiclesCollection vehicles, ref Boolean unkVehicle) {
            initDsc(eve, driver, vehicles, ref unkVehicle);            
        }

        private void initDsc(Event eve, Driver driver, VehiclesCollection vehicles, ref Boolean unkVehicle) {

            // Each Init step writes its own properties, so their order does not change the result;
            // LicenceNumber and MidFlag are never set here and keep their padded defaults.
            InitOdometerAndPlace(eve);

            InitCardId(eve);

            InitDriverName(eve, driver);

            InitVehiclePlateNumber(eve, vehicles, ref unkVehicle);

            InitDscEventSubType(eve);
            
            // Date and time come from the same DateTime; the time setter also keeps the seconds
            // for EventSeconds, e.g. 14:05:37 gives "1405" and 37.
            EventStartDate = eve.DateTime;

            EventStartTime = eve.DateTime;
            
            // A null Duration is stored as "00000".
            Duration = null;

            InitDscEventType(eve);

            // A null TeamFlag is stored as "0", so the field always ends up "1" or "0".
            if (eve.IsTeamActivity)
                TeamFlag = "1";               
            else
                TeamFlag = null;

            if (eve.IsNoCardActivity)               
                NoCardFlag = true;
            else
                NoCardFlag = false;

            if (eve.IsManualActivity)
                DTInputFlag = true;
            else
                DTInputFlag = false;

            // Records built here always have this false.
            VUinUseFlag = false;
        }

        // Takes the text between the first "(" and the first ")", skipping the character right
        // after "(" and the one right before ")"; e.g. "Truck ( 12345 )" gives "12345". If that
        // span is empty or negative, the place becomes empty.
        private static String PlaceInBrackets(String pos) {
            if ((pos.IndexOf("(") >= 0) && pos.IndexOf(")") - 1 - (pos.IndexOf("(") + 2) > 0)
                return pos.Substring(pos.IndexOf("(") + 2, (pos.IndexOf(")") - 1 - (pos.IndexOf("(") + 2)));
            return "";
        }

        private void InitOdometerAndPlace(Event eve) {

            //***** Odometerstand und Ortsfelder ********************************************
            EventSubtypes subType = eve.EventSubType;

            // Subtypes not handled below leave OdoMeter at nine zeros and both places at five
            // blanks.
            switch (subType) {
                case EventSubtypes.T_INS:
                    OdoMeter = eve.Value.ToString();
                    if (eve.EventSourceName != null) {
                        // T_INS stores the extracted place as the begin place; T_WIT below stores
                        // it as the end place.
                        PlaceBegin = getFieldString(PlaceInBrackets(eve.EventSourceName), 5, null, fillAlign.alignLeft);
                    }
                    break;
                case EventSubtypes.T_WIT:
                    OdoMeter = eve.Value.ToString();
                    if (eve.EventSourceName != null) {
                        PlaceEnd = getFieldString(PlaceInBrackets(eve.EventSourceName), 5, null, fillAlign.alignLeft);
                    }
                    break;
                case EventSubtypes.T_BEGINOUT:
                    // Only for Massenspeicher events, Value is read as three semicolon parts: the
                    // first is the place, the third the odometer; the limit of 3 keeps further
                    // semicolons inside the third part.
                    if (eve.EventType == Enums.EventTypes.Vehicle) {
                        PlaceBegin = getFieldString(eve.Value.Split(new char[] { ';' }, 3)[0], 5, null, fillAlign.alignLeft);
                        OdoMeter = eve.Value.Split(new char[] { ';' }, 3)[2].ToString();
                    }
                    break;
                case EventSubtypes.UNCOD_BEGIN:
                case EventSubtypes.T_BEGIN:
                    // Value is "odometer;place"; the limit of 2 keeps a place that contains
                    // semicolons whole.
                    PlaceBegin = getFieldString(eve.Value.Split(new char[] { ';' }, 2)[1], 5, null, fillAlign.alignLeft);
                    OdoMeter = eve.Value.Split(new char[] { ';' }, 2)[0].ToString();
                    break;
                case EventSubtypes.UNCOD_END:
                case EventSubtypes.T_END:
                    PlaceEnd = getFieldString(eve.Value.Split(new char[] { ';' }, 2)[1], 5, null, fillAlign.alignLeft);
                    OdoMeter = eve.Value.Split(new char[] { ';' }, 2)[0].ToString();
                    break;
                case EventSubtypes.ODOEVENT:
                    OdoMeter = eve.Value.ToString();
                    break;
                default:
                    // These two subtypes take the whole Value as the odometer; every other subtype
                    // leaves the defaults.
                    if (subType == EventSubtypes.T_EK_EINLOGGEN || subType == EventSubtypes.T_EK_AUSLOGGEN) {
                        OdoMeter = eve.Value.ToString();
                    }
                    break;
            }
        }

        private void InitCardId(Event eve) {
            // An actuator whose IdentityNumberStr is "UNK" counts as absent. The id is already
            // space-padded to 19 here, so the property's "0" fill only shows for a null id, as 19
            // zeros.
            if (eve.Actuator != null && eve.Actuator.IdentityNumberStr != "UNK")
                CardID = getFieldString(eve.Actuator.CurrentIdentification.IdentificationStr, 19, null, fillAlign.alignLeft);
            else
                CardID = null;
        }

        private void InitDriverName(Event eve, Driver driver) {

            // For Massenspeicher the name comes from the actuator's Name, split at its first
            // space: the part before is the surname, the rest the first name, e.g. "Muster Hans"
            // gives "Muster" and "Hans".
            if (eve.EventType == Enums.EventTypes.Vehicle) {
                if (eve.Actuator != null && eve.Actuator.IdentityNumberStr != "UNK") {
                    DriverFirstName = getFieldString(eve.Actuator.Name.Substring(eve.Actuator.Name.IndexOf(' ') + 1), 30, null, fillAlign.alignLeft);
                    DriverName = getFieldString(eve.Actuator.Name.Substring(0, Math.Max(0, eve.Actuator.Name.IndexOf(' '))), 30, null, fillAlign.alignLeft);
                }
                else {
                    DriverFirstName = null;
                    DriverName = null;
                }
            }
            else {
                // A leading "? " is dropped, e.g. "? Muster" becomes "Muster"; the driver argument
                // is only used on this branch.
                if (driver.SurName.StartsWith("? "))
                    DriverName = getFieldString(driver.SurName.Substring(2), 30, null, fillAlign.alignLeft);
                else
                    DriverName = getFieldString(driver.SurName, 30, null, fillAlign.alignLeft);

                DriverFirstName = getFieldString(driver.FirstName, 30, null, fillAlign.alignLeft);
            }
        }

        private void InitVehiclePlateNumber(Event eve, VehiclesCollection vehicles, ref Boolean unkVehicle) {

            // Asks the collection for the vehicle at the event time; if there is none, it falls
            // back to the first vehicle in collection order whose FirstUse lies after the event.
            Vehicle vehic = vehicles.GetVehicle(eve.DateTime, VehiclesCollection.GetVehicleMode.Strict);

            if (vehic == null) {
                for (int iv = 0; iv < vehicles.Count; iv++) {
                    if (eve.DateTime < vehicles[iv].FirstUse) {
                        vehic = vehicles[iv];
                        break;
                    }
                }
            }

            String vLabel = vehic?.Labelling ?? "";
            // The event source name wins over the vehicle's Labelling; with neither, vName is
            // empty.
            String vName = string.IsNullOrEmpty(eve.EventSource?.Name) ? vLabel : (eve.EventSource?.Name);

            // unkVehicle is cleared only when a source exists and forced true for T_INS and T_WIT;
            // the second check runs later and wins, and otherwise the caller's value is kept.
            if (eve.EventSource != null)
                unkVehicle = false;

            if (eve.EventSubType == EventSubtypes.T_INS || eve.EventSubType == EventSubtypes.T_WIT) // T-IN/OUT
                unkVehicle = true;

            // Ummeldung events get a blank registration, 15 spaces via the property.
            if (eve.EventType.Equals(Enums.EventTypes.Ummeldung))
                VehicleRegistration = null;
            else if (eve.EventSource != null) {
                // Cuts everything from the first "(" on and trims, e.g. "B-XY 123 (TCO)" gives
                // "B-XY 123"; a "(" at position 0 leaves the name whole.
                Int32 p = vName.IndexOf("(");
                if (p > 0)
                    VehicleRegistration = vName.Remove(p).Trim();
                else
                    VehicleRegistration = vName.Trim();
                VehicleRegistration = Vehicle.ReplaceVehicleNoRegFromCardWithVerboseString(VehicleRegistration, "UNK-Fzg");
            }
            else
                VehicleRegistration = unkVehicle ? "UNK-Fzg" : "nicht verfügbar";

            // TachoID gets the whole vName, including any bracketed part, cut to 20 characters.
            if (eve.EventType == Enums.EventTypes.Vehicle)
                TachoID = vName;
            else
                TachoID = null;
        }

        private void InitDscEventType(Event eve) {
            switch (eve.EventType) {
                // Manual driver-card entries get the origin DToK instead of Fahrerkarte.
                case Enums.EventTypes.DriverCard:
                    if (eve.IsManualActivity)
                        DSCEventType = DSCEvTypes.DToK;
                    else
                        DSCEventType = DSCEvTypes.Fahrerkarte;
                    break;
                case Enums.EventTypes.Vehicle:
                    DSCEventType = DSCEvTypes.Massenspeicher;
                    break;
                case Enums.EventTypes.TachoDisc:
                    DSCEventType = DSCEvTypes.Tachoscheibe;
                    break;
                case Enums.EventTypes.Ummeldung:
                    DSCEventType = DSCEvTypes.Korrektur;
                    break;
                default:
                    DSCEventType = DSCEvTypes.Undefiniert;
                    break;
            }
        }

        private void InitDscEventSubType(Event eve) {
            // The activity flags are tested first and in this order, so an event matching several
            // takes the first; the subtype switch is reached only when none of them is set.
            if (eve.IsDrive) {
                DSCEventSubType = DSCEvSubTypes.Lenkzeit;
            }
            else if (eve.IsStandby) {
                DSCEventSubType = DSCEvSubTypes.Standby;
            }
            else if (eve.IsWork) {
                DSCEventSubType = DSCEvSubTypes.Arbeitszeit;
            }
            else if (eve.IsPause) {
                DSCEventSubType = DSCEvSubTypes.Pause;
            }
            else if (eve.IsCardInsert) {
                DSCEventSubType = DSCEvSubTypes.Anmeldung;
            }
            else if (eve.IsCardWithdraw) {
                DSCEventSubType = DSCEvSubTypes.Abmeldung;
            }
            else {
                switch (eve.EventSubType) {
                    case EventSubtypes.UNCOD_END: // old
                    case EventSubtypes.T_END: // old
                    case EventSubtypes.T_BEGINOUT:
                    case EventSubtypes.T_EINGABE:
                        DSCEventSubType = DSCEvSubTypes.Ummeldung;
                        break;
                    case EventSubtypes.T_AUSLOGGEN_V2_MN:
                        DSCEventSubType = DSCEvSubTypes.AnmeldungMitternacht;
                        break;
                    case EventSubtypes.T_AUSLOGGEN_V2_MN_Folgetag:
                        DSCEventSubType = DSCEvSubTypes.AbmeldungMitternacht;
                        break;
                    case EventSubtypes.T_EINLOGGEN_V2_MN:
                        DSCEventSubType = DSCEvSubTypes.AnmeldungMitternachtFolgetag;
                        break;
                    case EventSubtypes.T_EINLOGGEN_V2_MN_Folgetag:
                        DSCEventSubType = DSCEvSubTypes.AbmeldungMitternachtFolgetag;
                        break;
                    case EventSubtypes.ControlDeviceNotRequiredBegin:
                        DSCEventSubType = DSCEvSubTypes.OutOfScopeBegin;
                        break;
                    case EventSubtypes.ControlDeviceNotRequiredEnd:
                        DSCEventSubType = DSCEvSubTypes.OutOfScopeEnd;
                        break;
                    case EventSubtypes.ODOEVENT:
                        DSCEventSubType = DSCEvSubTypes.KmStandMitternacht;
                        break;
                    default:
                        DSCEventSubType = DSCEvSubTypes.Undefiniert;
                        break;
                }
            }
        }
        
        //Returns true if starting with 2005   
        public static Boolean isValidForDsc(Event eve) {

            // Rejects null events, events before the start of 2005 and automatic corrections; any
            // other event must have a subtype in the static EventTypes array.
            if (eve == null || eve.DateTime < new DateTime(2005, 1, 1) || eve.EventType == Enums.EventTypes.AutomaticCorrection)
                return false;

            return EventTypes.Contains(eve.EventSubType);
        }

        public static string GetLicenceNumber() {
            // Reloads the licences from the registry on every call, then takes the first
            // non-deleted licence of type 18 or 19.
            Licenceing.ReadFromRegistry();
            String licStr = null;

            foreach (Licence thisLicence in LicenceCollection.AllLicences) {
                if ((thisLicence.LicenceType == 18 || thisLicence.LicenceType == 19) && !thisLicence.Deleted) {

                    // Zero-pads type, number and options into groups, e.g. type 18, number 1234
                    // and options 5 give "018.0001234.005", exactly 15 characters.
                    licStr = String.Format("{0:000}.{1:0000000}.{2:000}",
                    thisLicence.LicenceType,
                    thisLicence.LicenceNumber,
                    thisLicence.LicenceOptions);
                    break;
                }
            }

            return getFieldString(licStr, 15, null, fillAlign.alignLeft);
        }

        static public string getFieldString(String source, int fieldLength, string fillChar, fillAlign align) {

            // A null or empty fill becomes a space; a longer fill uses only its first character.
            if (fillChar == null || fillChar.Equals("")) {
                fillChar = " ";
            }
            else if (fillChar.Length > 1) {
                fillChar = fillChar.Substring(0, 1);
            }

            switch (align) {
                case fillAlign.alignLeft:
                    // Left alignment pads on the right and keeps the first fieldLength characters,
                    // e.g. "AB" at 5 gives "AB   " and "ABCDEFG" gives "ABCDE".
                    return source.PadRight(fieldLength, fillChar.ToCharArray()[0]).Substring(0, fieldLength);
                case fillAlign.alignRight:
                    // Right alignment pads on the left and keeps the last fieldLength characters,
                    // e.g. "123" at 5 with "0" gives "00123" and "1234567" gives "34567".
                    source = source.PadLeft(fieldLength, fillChar.ToCharArray()[0]);
                    return source.Substring(source.Length - fieldLength);
                // Any other alignment value yields null.
                default:
                    return null;
            }
        }

    }
}
