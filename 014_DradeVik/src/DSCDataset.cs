/*
 * Turns one event and its driver into a record of fixed-width text fields plus enum codes and
 * flags. The constructor first checks the event with isValidForDsc against the _typs whitelist and
 * a 2005 cutoff. Then initDsc takes place, odometer, licence, card, name and registration data
 * from the event and translates its subtype and type into DSCEvSubTypes and DSCEvTypes codes.
 * Every string property pads or truncates through getFieldString both when set and when read, so
 * each field comes back at its fixed width. MidFlag is never assigned during construction, so it
 * keeps its empty default unless a caller sets it afterwards.
 */
using System;

using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Licenses.LicenceUtils;

/// <summary>
/// Repräsentiert einen DSC-Dataset
/// Für nähere Informationen vgl. DSC-Spezifikation 1.5.8
/// </summary>
public class DSCDataset
{
    // Anmeldung: I + F (neu)
    // Abmeldung: I + F
    // Anmeldung im Zeitfenster 0:00 (25.05.2006 00:00) Org: AKTUELLE FA/MA-GRUPPE 
    // Abmeldung Zeitfenster 0:00 (26.05.2006 00:00) Org: AKTUELLE FA/MA-GRUPPE 
    // Anmeldung Folgetag (26.05.2006 18:11:00) Org: AKTUELLE FA/MA-GRUPPE 
    // Abmeldung Folgetag (26.05.2006 18:12:00) Org: AKTUELLE FA/MA-GRUPPE 
    // Anmeldung: F 
    // Abmeldung: F 
    // Anmeldung: C 
    // Abmeldung: C 
    // Standby (2006-06-29): F 
    // DToK: KI + K
    #region enums

    /// <summary>
    /// Aufzählung aller DSC-Eventsubtypes
    /// </summary>
    public enum DSCEvSubTypes : int
    {
        /// <summary>
        /// Anmeldung
        /// </summary>
        Anmeldung = 1,
        /// <summary>
        /// Abmeldung
        /// </summary>
        Abmeldung = 2,
        /// <summary>
        /// Ummeldung
        /// </summary>
        Ummeldung = 3,
        ///<summary>
        ///Anmeldungs-Event um 00:00 Uhr
        ///</summary>
        AnmeldungMitternacht = 4,
        ///<summary>
        ///Abmeldungs Event um 00:00 Uhr 
        ///</summary>
        AbmeldungMitternacht = 5,
        ///<summary>
        ///explizites Ortseingabe-Event
        ///</summary>
        Ortseingabe = 6,
        /// <summary>
        /// Beginn der Zeit außerhalb des Bereichs
        /// </summary>
        OutOfScopeBegin = 7,
        ///<summary>
        ///Anmeldungs-Event um 00:00 Uhr kommend von 18-1 -> 1-18 und Folgetag
        ///</summary>
        AnmeldungMitternachtFolgetag = 8,
        ///<summary>
        ///Abmeldungs Event um 00:00 Uhr um Folgetag 18-1 7-18 wiederholt anmelden
        ///</summary>
        AbmeldungMitternachtFolgetag = 9,
        /// <summary>
        /// Lenkzeit
        /// </summary>
        Lenkzeit = 11,
        /// <summary>
        /// Arbeitszeit
        /// </summary>
        Arbeitszeit = 21,
        /// <summary>
        /// Bereitschaftszeit
        /// </summary>
        Standby = 31,
        /// <summary>
        /// Ruhezeit
        /// </summary>
        Pause = 41,
        /// <summary>
        /// Ende der Zeit außerhalb des Bereichs
        /// </summary>
        OutOfScopeEnd = 61,
        /// <summary>
        /// Undefiniertes Element
        /// </summary>
        Undefiniert = 0
    }
    /// <summary>
    /// Aufzählung aller DSC-Eventtypes
    /// </summary>
    public enum DSCEvTypes : int 
    { 
        /// <summary>
        /// Fahrerkarteneintrag
        /// </summary>
        Fahrerkarte = 1, 
        /// <summary>
        /// Massenspeichereintrag
        /// </summary>
        Massenspeicher = 2, 
        /// <summary>
        /// Tachoscheibeneintrag
        /// </summary>
        Tachoscheibe = 11, 
        /// <summary>
        /// Manuelle Korrektur
        /// </summary>
        Korrektur = 21, 
        /// <summary>
        /// Dezentrale Erfassung mittels FMS
        /// </summary>
        DToK=22,
        /// <summary>
        /// Undefinierter Eintrag
        /// </summary>
        Undefiniert = 0 
    };
    /// <summary>
    /// Aufzählung zur bündigen Ausrichtung der Feldinhalte
    /// </summary>
    public enum fillAlign : int { alignLeft = 1, alignRight = 2 };

    #endregion

    #region fields

    /// <summary>
    /// Holds a boxed DSCEvSubTypes value; the DSCEventSubType setter replaces any other value with
    /// Undefiniert.
    /// </summary>
    private object _dKindOf;
    /// <summary>
    /// Seconds part of the event time, kept separately because the time field only carries hours
    /// and minutes.
    /// </summary>
    private int _seconds;
    /// <summary>
    /// Holds a boxed DSCEvTypes value, guarded by the DSCEventType setter in the same way as
    /// _dKindOf.
    /// </summary>
    private object _dOrigin;
    private bool _noCardFlag;
    private bool _dtFlag = false;
    private bool _vehicleInUse = false;

    /// <summary>
    /// Backing strings for the fixed-width fields. They start empty, and each property getter pads
    /// them on read with that property's fill character, so an unset field reads as its full width
    /// of spaces or zeros (15 spaces for the licence number, nine zeros for the odometer).
    /// </summary>
    private string _dLizNr = "";
    private string _dCardID = "";
    private string _dCName = "";
    private string _dCFirstname = "";
    private string _dVReg = "";
    private string _dTachoID = "";
    private string _dDate = "";
    private string _dTime = "";
    private string _dDur = "";
    private string _dPlaceBegin = "";
    private string _dPlaceEnd = "";
    private string _dOdo = "";
    private string _dTeamFlag = "";
    /// <summary>
    /// Not written by initDsc, so MidFlag reads as a single space unless a caller assigns it.
    /// </summary>
    private string _dMidFlag = "";

    /// <summary>
    /// Whitelist of source subtypes accepted by isValidForDsc; an event whose subtype is not listed
    /// makes the constructor throw. Some listed subtypes, such as NoOperation, ImportDDD and
    /// DriverCardWithdrawalTransfer, have no case in the subtype translation and end up as
    /// Undefiniert.
    /// </summary>
    private EventSubtypes[] _typs = new EventSubtypes[] {EventSubtypes.TimingTachoBegin,EventSubtypes.TimingTachoEnd,
            EventSubtypes.TimingTachoEndSpecial,EventSubtypes.TimingTachoBeginSpecial,EventSubtypes.CardActivityChangeDT_Begin,
            EventSubtypes.CardActivityChangeDT_End,EventSubtypes.CardActivityChangeGT_Begin,EventSubtypes.CardActivityChangeGT_End,
            EventSubtypes.NoOperation,EventSubtypes.CardActivityChangeBT_Begin,
            EventSubtypes.CardActivityChangeBT_End,EventSubtypes.CardActivityChangeLT_Begin,EventSubtypes.CardActivityChangeLT_End,
            EventSubtypes.CardSlotInsert,EventSubtypes.CardSlotRemove,EventSubtypes.DC_CardActivityChangeEnd,
            EventSubtypes.DC_CardActivityChangeBegin,EventSubtypes.DC_CardActivityChangeDT_Begin,EventSubtypes.DC_CardActivityChangeDT_End,
            EventSubtypes.Start,EventSubtypes.Stop,EventSubtypes.NotOnDutyBegin,EventSubtypes.Workday,EventSubtypes.DriverCardWithdrawalTransfer,
            EventSubtypes.ImportDDD,EventSubtypes.OutOfScopeBEGIN_Week,EventSubtypes.OutOfScopeEND_Week,EventSubtypes.BorderCrossingCountry,
            EventSubtypes.LoadEvent_Extern};

    #endregion

    /// <summary>
    /// Repräsentiert einen DSC-Dataset
    /// </summary>
    /// <param name="eve">Tplus.Entities.Event (wird überprüft, ob DSC-relevant)</param>
    /// <param name="driver">Tplus.Entities.Org.Driver</param>
    /// 
    /// <param name="vehicle">Tplus.Entities.Org.Vehicle</param>
    public DSCDataset(DradeVik.Tplus.Entities.Event eve, DradeVik.Tplus.Entities.Org.Driver driver,DradeVik.Tplus.Entities.Org.Vehicle vehicle)
    {
        // nur Events der angegebenen EventSubtypes für DSC holen
        if (isValidForDsc(eve))
        {
            // initialisiert den Dataset
            this.initDsc(eve,driver,vehicle);
        }
        else
        {
            // Reached for a null event, for an event dated before 1 Jan 2005, or for a subtype
            // outside _typs, so no partly filled object is ever returned.
            throw new ArgumentException("Der übergebene Event ist Null, oder nicht relevant für DSC-Files.","DSCDataset(eve)");
        }
    }
    /// <summary>
    /// Fills the fields in a fixed sequence: place and odometer, licence, card, names,
    /// registration, tacho ID, subtype, date and time, event type, then the flags. Only the first
    /// switch reads place and odometer data. For subtypes other than the six handled there,
    /// PlaceBegin and PlaceEnd read as five spaces and OdoMeter as nine zeros.
    /// </summary>
    private void initDsc(DradeVik.Tplus.Entities.Event eve, DradeVik.Tplus.Entities.Org.Driver driver,DradeVik.Tplus.Entities.Org.Vehicle vehicle)
    {
        string evSource,placeBegin,placeEnd,licenceNr;
        switch (eve.EventSubType)
        {
            // Anmeldung: Anfangsort aus der Event-Quelle
            case EventSubtypes.CardSlotInsert:
                // On card insertion the event value is taken as the odometer reading,
                // right-aligned and zero-padded to nine characters.
                this.OdoMeter = eve.Value.ToString();
                if (eve.EventSourceName != null)
                {
                    evSource = eve.EventSourceName;
                    // Takes the text between the parentheses of the source name, skipping one
                    // character after "(" and one before ")". For "V (xDEy)" the start is 2+2=4
                    // and the length is 7-1-4=2, giving "DE". The name must contain "(" followed
                    // by ")" with at least two characters between them, otherwise Substring
                    // throws.
                    evSource = evSource.Substring(evSource.IndexOf("(") + 2, evSource.IndexOf(")") - 1 - (evSource.IndexOf("(") + 2));
                    // Cut or padded to five characters, so "DE" becomes "DE   ".
                    this.PlaceBegin = this.getFieldString(evSource, 5, null, fillAlign.alignLeft);
                }
                break;
            // Abmeldung: Endort aus der Event-Quelle
            case EventSubtypes.CardSlotRemove:
                // Same extraction as for insertion, but the result becomes the end place; the
                // local named placeBegin only serves as a temporary here.
                this.OdoMeter = eve.Value.ToString();
                if (eve.EventSourceName != null)
                {
                    placeBegin = eve.EventSourceName;
                    placeBegin = placeBegin.Substring(placeBegin.IndexOf("(") + 2, placeBegin.IndexOf(")") - 1 - (placeBegin.IndexOf("(") + 2));
                    this.PlaceEnd = this.getFieldString(placeBegin, 5, null, fillAlign.alignLeft);
                }
                break;
            // erstellter Eintrag Ortseingabe Anfang
            case EventSubtypes.ImportDDD:
            case EventSubtypes.DriverCardWithdrawalTransfer:
                {
                    // The value is expected as "odometer;place" and must contain a semicolon,
                    // since element [1] of the split is read. The split limit of 2 keeps further
                    // semicolons in the place part: "123456;D;X" gives odometer "123456" and place
                    // "D;X", which is then padded to "D;X  ".
                    placeBegin = eve.Value;
                    placeBegin = eve.Value.Split(new char[] { ';' }, 2)[1];

                    this.PlaceBegin = this.getFieldString(placeBegin, 5, null, fillAlign.alignLeft);
                    // The first part passes through the OdoMeter setter, so "123456" is stored as
                    // "000123456".
                    this.OdoMeter = eve.Value.Split(new char[] { ';' }, 2)[0].ToString();
                }
                break;

            // erstellter Eintrag Ortseingabe Ende
            case EventSubtypes.BorderCrossingCountry:
            case EventSubtypes.LoadEvent_Extern:
                {
                    // Same "odometer;place" layout as the start-place case above, but the place
                    // goes into PlaceEnd.
                    placeEnd = eve.Value;
                    placeEnd = eve.Value.Split(new char[] { ';' }, 2)[1];
                    this.PlaceEnd = this.getFieldString(placeEnd, 5, null, fillAlign.alignLeft);
                    this.OdoMeter = eve.Value.Split(new char[] { ';' }, 2)[0].ToString();
                }
                break;
            default:
                break;
        }
        Licenceing.ReadFromRegistry();
        licenceNr = null;
        // Takes the first non-deleted licence of type 18 or 19. If none matches, licenceNr stays
        // null and the field reads as 15 spaces.
        foreach (Licence l in Licenceing.AllLicences)
        {
            if ((l.LicenceType == 18 || l.LicenceType == 19) && !l.Deleted)
            {
                // The zero-padded parts joined by dots are exactly 15 characters long: type 18,
                // number 42 and options 3 become "018.0000042.003".
                licenceNr = string.Format("{0:000}.{1:0000000}.{2:000}", l.LicenceType, l.LicenceNumber, l.LicenceOptions);
                break;
            }
        }
        
        // getFieldString already returns 15 characters here, so the setter's zero fill never
        // applies; only a direct null assignment to LicenceNumber yields fifteen zeros.
        this.LicenceNumber = this.getFieldString(licenceNr, 15, null, fillAlign.alignLeft);
        // Without an actuator the card ID is set to null, which the setter stores as 19 zeros
        // rather than blanks.
        if (eve.Actuator != null)
            this.CardID = this.getFieldString(eve.Actuator.CurrentIdentification.IdentificationStr, 19, null, fillAlign.alignLeft);
        else
            this.CardID = null;
        // The driver and its SurName must be non-null here. A surname starting with "? " loses
        // that two-character prefix, so "? Muster" is stored as "Muster" padded to 30 characters.
        if (driver.SurName.StartsWith("? "))
            this.DriverName = this.getFieldString(driver.SurName.Substring(2), 30, null, fillAlign.alignLeft);
        else
            this.DriverName = this.getFieldString(driver.SurName, 30, null, fillAlign.alignLeft);
        this.DriverFirstName = this.getFieldString(driver.FirstName, 30, null, fillAlign.alignLeft);
        // Correction events (K16_Ereignis) get a blank registration. Other events with a source
        // use its MatricStr with the first two characters dropped and the rest trimmed, so "XXAB
        // 123 " becomes "AB 123".
        if (eve.EventType.Equals(EventTypes.K16_Ereignis))
        {
            this.VehicleRegistration = null;
        }
        else if (eve.EventSource != null)
        {
            this.VehicleRegistration =
                this.getFieldString(eve.EventSource.MatricStr.Substring(2).Trim(), 15, null, fillAlign.alignLeft);
        }
        else
        {
            // Without an event source a fixed text is written; it is exactly 15 characters long,
            // so nothing is cut.
            this.VehicleRegistration = this.getFieldString("nicht verfügbar", 15, null, fillAlign.alignLeft);
        }

        // Stored as 20 spaces, since the setter pads with blanks.
        this.TachoID = null; // muss laut DSC-Spec leer bleiben (20 \x20)

        // aus DradeVik.Tplus.EventSubtypes nach DSC.EventSubtypes übersetzen
        switch (eve.EventSubType)
        {
            // Several source subtypes share one target. Start, DC_CardActivityChangeEnd and the DT
            // begin/end, GT end and LT end changes all become Arbeitszeit.
            case EventSubtypes.CardActivityChangeLT_Begin:
            case EventSubtypes.Stop:
            case EventSubtypes.DC_CardActivityChangeDT_Begin: this.DSCEventSubType = DSCEvSubTypes.Lenkzeit; break;
            case EventSubtypes.CardActivityChangeBT_Begin:
            case EventSubtypes.DC_CardActivityChangeBegin:
            case EventSubtypes.Workday:
            case EventSubtypes.CardActivityChangeGT_Begin: this.DSCEventSubType = DSCEvSubTypes.Standby; break;
            case EventSubtypes.CardActivityChangeDT_End:
            case EventSubtypes.CardActivityChangeDT_Begin:
            case EventSubtypes.CardActivityChangeGT_End:
            case EventSubtypes.CardActivityChangeLT_End:
            case EventSubtypes.Start:
            case EventSubtypes.DC_CardActivityChangeEnd: this.DSCEventSubType = DSCEvSubTypes.Arbeitszeit; break;
            case EventSubtypes.CardActivityChangeBT_End:
            case EventSubtypes.NotOnDutyBegin:
            case EventSubtypes.DC_CardActivityChangeDT_End: this.DSCEventSubType = DSCEvSubTypes.Pause; break;
            case EventSubtypes.CardSlotInsert: this.DSCEventSubType = DSCEvSubTypes.Anmeldung; break;
            case EventSubtypes.CardSlotRemove: this.DSCEventSubType = DSCEvSubTypes.Abmeldung; break;
            case EventSubtypes.BorderCrossingCountry:
            case EventSubtypes.LoadEvent_Extern: this.DSCEventSubType = DSCEvSubTypes.Ummeldung; break;
            // In both the Special and the plain timing pairs, the end-type source maps to a log-on
            // (Anmeldung) target and the begin-type source maps to a log-off (Abmeldung) target.
            case EventSubtypes.TimingTachoEndSpecial: this.DSCEventSubType = DSCEvSubTypes.AnmeldungMitternacht; break;
            case EventSubtypes.TimingTachoBeginSpecial: this.DSCEventSubType = DSCEvSubTypes.AbmeldungMitternacht; break;
            case EventSubtypes.TimingTachoEnd: this.DSCEventSubType = DSCEvSubTypes.AnmeldungMitternachtFolgetag; break;
            case EventSubtypes.TimingTachoBegin: this.DSCEventSubType = DSCEvSubTypes.AbmeldungMitternachtFolgetag; break;
            case EventSubtypes.OutOfScopeBEGIN_Week:
                this.DSCEventSubType = DSCEvSubTypes.OutOfScopeBegin;
                break;
            case EventSubtypes.OutOfScopeEND_Week:
                this.DSCEventSubType = DSCEvSubTypes.OutOfScopeEnd;
                break;
            // Reached by whitelisted subtypes without a case here, such as NoOperation, ImportDDD
            // and DriverCardWithdrawalTransfer.
            default: this.DSCEventSubType = DSCEvSubTypes.Undefiniert; break;
        }

        // The same DateTime feeds both fields: 2006-05-26 18:11:45 yields date "20060526", time
        // "1811" and EventSeconds 45.
        this.EventStartDate = eve.DateTime;
        this.EventStartTime = eve.DateTime;
        // Duration is always null here, so it reads as "00000" until a caller sets it.
        this.Duration = null;
        switch (eve.EventType)
        {
            case EventTypes.DriverCard:
                // Driver-card events with one of the four DC_ subtypes are marked DToK and other
                // driver-card events Fahrerkarte. These are the same four subtypes that set
                // DTInputFlag below.
                if (eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeDT_End) ||
                    eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeDT_Begin) ||
                    eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeEnd) ||
                    eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeBegin))
                    this.DSCEventType = DSCEvTypes.DToK;
                else
                    this.DSCEventType = DSCEvTypes.Fahrerkarte;
                break;
            case EventTypes.Vehicle: this.DSCEventType = DSCEvTypes.Massenspeicher; break;
            case EventTypes.K3_Werkstatt: this.DSCEventType = DSCEvTypes.Tachoscheibe; break;
            case EventTypes.K16_Ereignis: this.DSCEventType = DSCEvTypes.Korrektur; break;
            default: this.DSCEventType = DSCEvTypes.Undefiniert; break;
        }

        // Start, Stop, NotOnDutyBegin and Workday set the team flag to "1". For any other subtype
        // null is stored as "0", so the field is always one character.
        if (eve.EventSubType.Equals(EventSubtypes.Start) ||
            eve.EventSubType.Equals(EventSubtypes.Stop) ||
            eve.EventSubType.Equals(EventSubtypes.NotOnDutyBegin) ||
            eve.EventSubType.Equals(EventSubtypes.Workday))
            this.TeamFlag = "1";
        else
            this.TeamFlag = null;

        
        // Marks the DT and GT activity changes, the same four subtypes that map to Arbeitszeit or
        // Standby above.
        if (eve.EventSubType.Equals(EventSubtypes.CardActivityChangeDT_End) ||
             eve.EventSubType.Equals(EventSubtypes.CardActivityChangeDT_Begin) ||
             eve.EventSubType.Equals(EventSubtypes.CardActivityChangeGT_End) ||
             eve.EventSubType.Equals(EventSubtypes.CardActivityChangeGT_Begin))
            this.NoCardFlag = true;
        else
            this.NoCardFlag = false;

        // Set for exactly the four DC_ subtypes that were typed as DToK above.
        if (eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeEnd) ||
            eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeDT_Begin) ||
            eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeBegin) ||
            eve.EventSubType.Equals(EventSubtypes.DC_CardActivityChangeDT_End))
            this.DTInputFlag = true;
        else
            this.DTInputFlag = false;

        // Always false after construction; only a caller can change it.
        this.VUinUseFlag = false;
    }


    /// <summary>
    /// Rejects null events and events dated before 1 Jan 2005, then runs a linear search of _typs.
    /// The null test must come first because the date comparison dereferences the event.
    /// </summary>
    private bool isValidForDsc(DradeVik.Tplus.Entities.Event eve)
    {
        if (eve == null || eve.DateTime < new DateTime(2005, 1, 1))
            return false;
        for (int i = 0; i < _typs.Length; i++)
        {
            if (eve.EventSubType.Equals(_typs[i]))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Konvertiert einen übergebenen String in einen formatierten Datensatz, der entweder mit
    /// einem übergebenen Zeichen aufgefüllt und an der gewünschten Seite ausgerichtet ist
    /// oder auf die interne Länge des jeweiligen Feldes aufgefüllt und entweder links-
    /// oder rechtsbündig ausgerichtet ist.
    /// </summary>
    /// <param name="source">Ausgangs-String</param>
    /// <param name="fieldLength">Länge des Feldes</param>
    /// <param name="fillChar">Zeichen mit dem das Feld aufgefüllt werden soll</param>
    /// <param name="align">Seite an der ausgerichtet werden soll</param>
    /// <returns></returns>
    public string getFieldString(string source, int fieldLength, string fillChar, fillAlign align)
    {
        // A null source becomes empty, so the result then consists only of fill characters.
        if (source == null)
            source = "";

        // fillChar prüfen
        if (fillChar == null || fillChar.Equals(""))
            fillChar = " "; // use blank character if null or empty string was passed
        // Only the first character of a longer fill string is used, so "0x" fills with '0'.
        if (fillChar.Length > 1)
            fillChar = fillChar.Substring(0, 1); // get only first character

        switch (align)
        {
            case fillAlign.alignLeft:
                // Pads on the right and then truncates to fieldLength, so overlong text loses its
                // end: "ABCDEFG" at width 5 gives "ABCDE", and "DE" gives "DE   ".
                return source.PadRight(fieldLength, fillChar.ToCharArray()[0]).Substring(0, fieldLength);
            case fillAlign.alignRight:
                // Pads on the left and then keeps the last fieldLength characters, so overlong
                // text loses its beginning: "1234567890" at width 9 gives "234567890", and "123"
                // gives "000000123".
                source = source.PadLeft(fieldLength, fillChar.ToCharArray()[0]);
                return source.Substring(source.Length - fieldLength);
            default:
                // Returned only for an align value outside the two enum members.
                return null;
        }
    }

    /// <summary>
    /// Lizenznummer
    /// </summary>
    public string LicenceNumber
    {
        // The getter pads with spaces while the setter pads with zeros. A field that was never set
        // reads as 15 spaces, while a null assignment reads as 15 zeros.
        get { return this.getFieldString(this._dLizNr, 15, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dLizNr = this.getFieldString("", 15, "0", fillAlign.alignLeft);
            else this._dLizNr = this.getFieldString(value.ToString(), 15, "0", fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Kontrollgeräte-Serialnummer 
    /// </summary>
    public string CardID
    {
        // Same pattern as LicenceNumber at width 19: null or short values are zero-filled on set,
        // and only a never-set field is space-filled on read.
        get { return this.getFieldString(this._dCardID, 19, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dCardID = this.getFieldString("", 19, "0", fillAlign.alignLeft);
            else this._dCardID = this.getFieldString(value.ToString(), 19, "0", fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Nachname
    /// </summary>
    public string DriverName
    {
        // Space-padded to 30 on both set and get; longer names are cut after 30 characters.
        get { return this.getFieldString(this._dCName, 30, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dCName = this.getFieldString("", 30, null, fillAlign.alignLeft);
            else this._dCName = this.getFieldString(value.ToString(), 30, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Vorname
    /// </summary>
    public string DriverFirstName
    {
        get { return this.getFieldString(this._dCFirstname, 30, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dCFirstname = this.getFieldString("", 30, null, fillAlign.alignLeft);
            else this._dCFirstname = this.getFieldString(value.ToString(), 30, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Fahrzeugkennzeichen
    /// </summary>
    public string VehicleRegistration
    {
        get { return this.getFieldString(this._dVReg, 15, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dVReg = this.getFieldString("", 15, null, fillAlign.alignLeft);
            else this._dVReg = this.getFieldString(value.ToString(), 15, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Tachoscheiben-Nr/Fahrzeugeinheit ID
    /// </summary>
    public string TachoID
    {
        // Width 20; initDsc assigns null, so the field always reads as 20 spaces after
        // construction.
        get { return this.getFieldString(this._dTachoID, 20, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dTachoID = this.getFieldString("", 20, null, fillAlign.alignLeft);
            else this._dTachoID = this.getFieldString(value.ToString(), 20, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Kind (DSCEvSubTypes enum) of event (wird intern auf ".Undefiniert" gesetzt bei ungültigem type)
    /// </summary>
    public object DSCEventSubType
    {
        // Returns the boxed enum as object, so callers must cast it back to DSCEvSubTypes.
        get { return this._dKindOf; }
        set
        {
            // Any value whose runtime type is not DSCEvSubTypes, such as a DSCEvTypes value, is
            // stored as Undefiniert.
            if (value == null ||
                !(value is DSCEvSubTypes))
                this._dKindOf = DSCEvSubTypes.Undefiniert;
            else this._dKindOf = value;
        }
    }

    /// <summary>
    /// Event-Datum
    /// </summary>
    public object EventStartDate
    {
        // The getter returns an 8-character string even though the property is typed object; a
        // null or non-DateTime assignment stores "00000000".
        get { return this.getFieldString(this._dDate, 8, "0", fillAlign.alignLeft); }
        set
        {
            if (value == null ||
               !(value is DateTime))
                this._dDate = this.getFieldString("", 8, "0", fillAlign.alignLeft);
            else
                this._dDate = string.Format("{0:yyyyMMdd}", (DateTime)value);
        }
    }

    /// <summary>
    /// Event-Zeit
    /// </summary>
    public object EventStartTime
    {
        get { return this.getFieldString(this._dTime, 4, "0", fillAlign.alignLeft); }
        set
        {
            if (value == null ||
                !(value is DateTime))
                this._dTime = this.getFieldString("", 4, "0", fillAlign.alignLeft);
            else
            {
                // "HHmm" uses the 24-hour clock, so 18:11:45 stores "1811" and the 45 seconds go
                // to _seconds, which EventSeconds exposes.
                this._dTime = string.Format("{0:HHmm}", (DateTime)value);
                if (((DateTime)value).Second != 0) this._seconds = ((DateTime)value).Second;
                else this._seconds = 0;
            }
        }
    }

    /// <summary>
    /// Event-Sekunden
    /// </summary>
    public int EventSeconds
    {
        get { return this._seconds; }
    }

    /// <summary>
    /// Dauer
    /// </summary>
    public string Duration
    {
        // Right-aligned with zero fill, so "90" reads as "00090"; longer values lose their leading
        // characters.
        get { return this.getFieldString(this._dDur, 5, "0", fillAlign.alignRight); }
        set
        {
            if (value == null)
                this._dDur = this.getFieldString("", 5, "0", fillAlign.alignRight);
            else this._dDur = this.getFieldString(value.ToString(), 5, "0", fillAlign.alignRight);
        }
    }

    /// <summary>
    /// Landesabkürzung/Nationalität des Anfangsortes
    /// </summary>
    public string PlaceBegin
    {
        get { return this.getFieldString(this._dPlaceBegin, 5, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dPlaceBegin = this.getFieldString("", 5, null, fillAlign.alignLeft);
            else this._dPlaceBegin = this.getFieldString(value.ToString(), 5, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Landesabkürzung/Nationalität des Endortes
    /// </summary>
    public string PlaceEnd
    {
        get { return this.getFieldString(this._dPlaceEnd, 5, null, fillAlign.alignLeft); }
        set
        {
            if (value == null)
                this._dPlaceEnd = this.getFieldString("", 5, null, fillAlign.alignLeft);
            else this._dPlaceEnd = this.getFieldString(value.ToString(), 5, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Meterstandswert
    /// </summary>
    public string OdoMeter
    {
        // Nine characters, right-aligned with zero fill. The value is not parsed, so any text is
        // padded or cut the same way.
        get { return this.getFieldString(this._dOdo, 9, "0", fillAlign.alignRight); }
        set
        {
            if (value == null)
                this._dOdo = this.getFieldString("", 9, "0", fillAlign.alignRight);
            else this._dOdo = this.getFieldString(value.ToString(), 9, "0", fillAlign.alignRight);
        }
    }

    /// <summary>
    /// Event-Herkunft bzw. woher/wodurch stammt der Event (DSCEvTypes enum wird verlangt)
    /// </summary>
    public object DSCEventType
    {
        get { return this._dOrigin; }
        set
        {
            // Same guard as DSCEventSubType: anything that is not a DSCEvTypes value becomes
            // Undefiniert.
            if (value == null ||
                 !(value is DSCEvTypes))
                this._dOrigin = DSCEvTypes.Undefiniert;
            else this._dOrigin = value;
        }
    }

    /// <summary>
    /// Team-Flag /Zweifahrerbetrieb/Ein Flag zum Kennzeichnen, wenn ein Team-Start-Stop vorliegt
    /// </summary>
    public string TeamFlag
    {
        get { return this.getFieldString(this._dTeamFlag, 1, null, fillAlign.alignLeft); }
        set
        {
            // Null becomes "0". A longer value keeps only its first character, so "10" is stored
            // as "1".
            if (value == null)
                this._dTeamFlag = this.getFieldString("0", 1, null, fillAlign.alignLeft);
            else this._dTeamFlag = this.getFieldString(value.ToString(), 1, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Midnight-Flag /Ein Flag zum Kennzeichnen, wenn ein Mitternachts-Verarbeitungs-Event vorliegt.
    /// </summary>
    public string MidFlag
    {
        get { return this.getFieldString(this._dMidFlag, 1, null, fillAlign.alignLeft); }
        set
        {
            // Null becomes "0", but initDsc never assigns this property, so it reads as a single
            // space after construction.
            if (value == null)
                this._dMidFlag = this.getFieldString("0", 1, null, fillAlign.alignLeft);
            else this._dMidFlag = this.getFieldString(value.ToString(), 1, null, fillAlign.alignLeft);
        }
    }

    /// <summary>
    /// Personenbezogener Eintrag OHNE Fahrerkarte
    /// </summary>
    public bool NoCardFlag
    {
        get { return this._noCardFlag; }
        set { this._noCardFlag = value; }
    }

    /// <summary>
    /// fahrzeugbezogene Zeitmanuallogik OHNE Fahrerkarte
    /// </summary>
    public bool DTInputFlag
    {
        get { return this._dtFlag; }
        set { this._dtFlag = value; }
    }

    /// <summary>
    /// Fahrzeugeinsatzflag
    /// </summary>
    public bool VUinUseFlag
    {
        get { return this._vehicleInUse; }
        set { this._vehicleInUse = value; }
    }


}
