using System;
using System.Xml;
using System.Linq.Expressions;
using System.Data;
using DataTable = System.Data.DataTable;
using LINQtoCSV;
using System.Data.Common;
using Microsoft.Win32;

namespace Tplus.Entities
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantKalibrierungFallFalldatenFahrzeug
    {
        private string nationalitaetField;

        private string verkehrsbeteiligungField;

        private string verkehrsbeteiligungKurzformField;

        private string farbeField;

        private string fabrikatField;

        private string kennzeichenField;

        private string kennzeichenartField;

        private string kennzeichenfarbeField;

        private string kennzeichenzusatzField;

        private string kfzZusatzField;

        private string geschlechtFahrerField;

        private string kennzeichenAnhaengerField;

        private string zulaessigesGesamtgewichtKfzField;

        private string zulaessigesGesamtgewichtAnhaengerField;

        public string Nationalitaet
        {
            get
            {
                return this.nationalitaetField;
            }
            set
            {
                this.nationalitaetField = value;
            }
        }

        public string Verkehrsbeteiligung
        {
            get
            {
                return this.verkehrsbeteiligungField;
            }
            set
            {
                this.verkehrsbeteiligungField = value;
            }
        }

        public string VerkehrsbeteiligungKurzform
        {
            get
            {
                return this.verkehrsbeteiligungKurzformField;
            }
            set
            {
                this.verkehrsbeteiligungKurzformField = value;
            }
        }

        public string Farbe
        {
            get
            {
                return this.farbeField;
            }
            set
            {
                this.farbeField = value;
            }
        }

        public string Fabrikat
        {
            get
            {
                return this.fabrikatField;
            }
            set
            {
                this.fabrikatField = value;
            }
        }

        public string Kennzeichen
        {
            get
            {
                return this.kennzeichenField;
            }
            set
            {
                this.kennzeichenField = value;
            }
        }

        public string Kennzeichenart
        {
            get
            {
                return this.kennzeichenartField;
            }
            set
            {
                this.kennzeichenartField = value;
            }
        }

        public string Kennzeichenfarbe
        {
            get
            {
                return this.kennzeichenfarbeField;
            }
            set
            {
                this.kennzeichenfarbeField = value;
            }
        }

        public string Kennzeichenzusatz
        {
            get
            {
                return this.kennzeichenzusatzField;
            }
            set
            {
                this.kennzeichenzusatzField = value;
            }
        }

        public string KfzZusatz
        {
            get
            {
                return this.kfzZusatzField;
            }
            set
            {
                this.kfzZusatzField = value;
            }
        }

        public string GeschlechtFahrer
        {
            get
            {
                return this.geschlechtFahrerField;
            }
            set
            {
                this.geschlechtFahrerField = value;
            }
        }

        public string KennzeichenAnhaenger
        {
            get
            {
                return this.kennzeichenAnhaengerField;
            }
            set
            {
                this.kennzeichenAnhaengerField = value;
            }
        }

        public string ZulaessigesGesamtgewichtKfz
        {
            get
            {
                return this.zulaessigesGesamtgewichtKfzField;
            }
            set
            {
                this.zulaessigesGesamtgewichtKfzField = value;
            }
        }

        public string ZulaessigesGesamtgewichtAnhaenger
        {
            get
            {
                return this.zulaessigesGesamtgewichtAnhaengerField;
            }
            set
            {
                this.zulaessigesGesamtgewichtAnhaengerField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantKalibrierungFallFalldatenTattag
    {

        private string vonField;

        private string bisField;

        public string Von
        {
            get
            {
                return this.vonField;
            }
            set
            {
                this.vonField = value;
            }
        }

        public string Bis
        {
            get
            {
                return this.bisField;
            }
            set
            {
                this.bisField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantKalibrierungFallFalldatenTatzeit
    {

        private string vonField;

        private string bisField;

        public string Von
        {
            get
            {
                return this.vonField;
            }
            set
            {
                this.vonField = value;
            }
        }

        public string Bis
        {
            get
            {
                return this.bisField;
            }
            set
            {
                this.bisField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantKalibrierungFallZeuge
    {

        private string nummerField;

        private string[] zeilenField;

        public string Nummer
        {
            get
            {
                return this.nummerField;
            }
            set
            {
                this.nummerField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Zeile", IsNullable = false)]
        public string[] Zeilen
        {
            get
            {
                return this.zeilenField;
            }
            set
            {
                this.zeilenField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantKalibrierungFallTatbestand
    {

        private string verstossartField;

        private string tateinheitnummerField;

        private string texttypField;

        private string fahrverbotField;

        private string tatbestandsnummerField;

        private string tatbestandstextField;

        private string punkteField;

        private string betragField;

        private OWIGMDEDataMandantKalibrierungFallTatbestandTatdaten tatdatenField;

        private string konkretisierungenField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Verstossart
        {
            get
            {
                return this.verstossartField;
            }
            set
            {
                this.verstossartField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Tateinheitnummer
        {
            get
            {
                return this.tateinheitnummerField;
            }
            set
            {
                this.tateinheitnummerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Texttyp
        {
            get
            {
                return this.texttypField;
            }
            set
            {
                this.texttypField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Fahrverbot
        {
            get
            {
                return this.fahrverbotField;
            }
            set
            {
                this.fahrverbotField = value;
            }
        }

        public string Tatbestandsnummer
        {
            get
            {
                return this.tatbestandsnummerField;
            }
            set
            {
                this.tatbestandsnummerField = value;
            }
        }

        public string Tatbestandstext
        {
            get
            {
                return this.tatbestandstextField;
            }
            set
            {
                this.tatbestandstextField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Punkte
        {
            get
            {
                return this.punkteField;
            }
            set
            {
                this.punkteField = value;
            }
        }

        public string Betrag
        {
            get
            {
                return this.betragField;
            }
            set
            {
                this.betragField = value;
            }
        }

        public OWIGMDEDataMandantKalibrierungFallTatbestandTatdaten Tatdaten
        {
            get
            {
                return this.tatdatenField;
            }
            set
            {
                this.tatdatenField = value;
            }
        }

        public string Konkretisierungen
        {
            get
            {
                return this.konkretisierungenField;
            }
            set
            {
                this.konkretisierungenField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantKalibrierungFallTatbestandTatdaten
    {

        private string gemessenField;

        private string zulaessigField;

        private string toleranzField;

        private string gemessenerAbstandField;

        private string parkuhrNummerField;

        private string ersteKontrollzeitField;

        private OWIGMDEDataMandantKalibrierungFallTatbestandTatdatenVentilstellung ventilstellungField;

        private string wagenseiteField;

        private string parkscheibenstandField;

        private string restbreiteField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Gemessen
        {
            get
            {
                return this.gemessenField;
            }
            set
            {
                this.gemessenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Zulaessig
        {
            get
            {
                return this.zulaessigField;
            }
            set
            {
                this.zulaessigField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Toleranz
        {
            get
            {
                return this.toleranzField;
            }
            set
            {
                this.toleranzField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string GemessenerAbstand
        {
            get
            {
                return this.gemessenerAbstandField;
            }
            set
            {
                this.gemessenerAbstandField = value;
            }
        }

        public string ParkuhrNummer
        {
            get
            {
                return this.parkuhrNummerField;
            }
            set
            {
                this.parkuhrNummerField = value;
            }
        }

        public string ErsteKontrollzeit
        {
            get
            {
                return this.ersteKontrollzeitField;
            }
            set
            {
                this.ersteKontrollzeitField = value;
            }
        }

        public OWIGMDEDataMandantKalibrierungFallTatbestandTatdatenVentilstellung Ventilstellung
        {
            get
            {
                return this.ventilstellungField;
            }
            set
            {
                this.ventilstellungField = value;
            }
        }

        public string Wagenseite
        {
            get
            {
                return this.wagenseiteField;
            }
            set
            {
                this.wagenseiteField = value;
            }
        }

        public string Parkscheibenstand
        {
            get
            {
                return this.parkscheibenstandField;
            }
            set
            {
                this.parkscheibenstandField = value;
            }
        }

        public string Restbreite
        {
            get
            {
                return this.restbreiteField;
            }
            set
            {
                this.restbreiteField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantKalibrierungFallTatbestandTatdatenVentilstellung
    {

        private string vorneField;

        private string hintenField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Vorne
        {
            get
            {
                return this.vorneField;
            }
            set
            {
                this.vorneField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Hinten
        {
            get
            {
                return this.hintenField;
            }
            set
            {
                this.hintenField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFall
    {
        private OWIGMDEDataMandantFallBild[] bilderField;

        private OWIGMDEDataMandantFallEintrag[] beweismittelField;

        private OWIGMDEDataMandantFallVerfuegung verfuegungField;

        private OWIGMDEDataMandantFallEintrag2[] historieField;

        private OWIGMDEDataMandantFallBeteiligter[] beteiligteField;

        private string[] bemerkungenField;

        private OWIGMDEDataMandantFallFalldaten falldatenField;

        private OWIGMDEDataMandantFallZeuge zeugeField;

        private string[] beweiseField;

        private OWIGMDEDataMandantFallTatbestand[] tatbestaendeField;

        private OWIGMDEDataMandantFallTatorte tatorteField;

        private OWIGMDEDataMandantFallZahlung[] zahlungenField;

        private Fallart fallArtField;

        private bool fallArtFieldSpecified;

        [System.Xml.Serialization.XmlArrayItemAttribute("Bild", IsNullable = false)]
        public OWIGMDEDataMandantFallBild[] Bilder
        {
            get
            {
                return this.bilderField;
            }
            set
            {
                this.bilderField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Eintrag", IsNullable = false)]
        public OWIGMDEDataMandantFallEintrag[] Beweismittel
        {
            get
            {
                return this.beweismittelField;
            }
            set
            {
                this.beweismittelField = value;
            }
        }

        public OWIGMDEDataMandantFallVerfuegung Verfuegung
        {
            get
            {
                return this.verfuegungField;
            }
            set
            {
                this.verfuegungField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Eintrag", IsNullable = false)]
        public OWIGMDEDataMandantFallEintrag2[] Historie
        {
            get
            {
                return this.historieField;
            }
            set
            {
                this.historieField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Beteiligter", IsNullable = false)]
        public OWIGMDEDataMandantFallBeteiligter[] Beteiligte
        {
            get
            {
                return this.beteiligteField;
            }
            set
            {
                this.beteiligteField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Bemerkung", IsNullable = false)]
        public string[] Bemerkungen
        {
            get
            {
                return this.bemerkungenField;
            }
            set
            {
                this.bemerkungenField = value;
            }
        }

        public OWIGMDEDataMandantFallFalldaten Falldaten
        {
            get
            {
                return this.falldatenField;
            }
            set
            {
                this.falldatenField = value;
            }
        }

        public OWIGMDEDataMandantFallZeuge Zeuge
        {
            get
            {
                return this.zeugeField;
            }
            set
            {
                this.zeugeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Beweis", IsNullable = false)]
        public string[] Beweise
        {
            get
            {
                return this.beweiseField;
            }
            set
            {
                this.beweiseField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Tatbestand", IsNullable = false)]
        public OWIGMDEDataMandantFallTatbestand[] Tatbestaende
        {
            get
            {
                return this.tatbestaendeField;
            }
            set
            {
                this.tatbestaendeField = value;
            }
        }

        public OWIGMDEDataMandantFallTatorte Tatorte
        {
            get
            {
                return this.tatorteField;
            }
            set
            {
                this.tatorteField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Zahlung", IsNullable = false)]
        public OWIGMDEDataMandantFallZahlung[] Zahlungen
        {
            get
            {
                return this.zahlungenField;
            }
            set
            {
                this.zahlungenField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Fallart FallArt
        {
            get
            {
                return this.fallArtField;
            }
            set
            {
                this.fallArtField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FallArtSpecified
        {
            get
            {
                return this.fallArtFieldSpecified;
            }
            set
            {
                this.fallArtFieldSpecified = value;
            }
        }
        
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallBild
    {

        private string inhaltField;

        private string dateinameField;

        private string signiertField;

        private string filmNummerField;

        private string bildNummerField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Inhalt
        {
            get
            {
                return this.inhaltField;
            }
            set
            {
                this.inhaltField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Dateiname
        {
            get
            {
                return this.dateinameField;
            }
            set
            {
                this.dateinameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Signiert
        {
            get
            {
                return this.signiertField;
            }
            set
            {
                this.signiertField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string FilmNummer
        {
            get
            {
                return this.filmNummerField;
            }
            set
            {
                this.filmNummerField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string BildNummer
        {
            get
            {
                return this.bildNummerField;
            }
            set
            {
                this.bildNummerField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallEintrag
    {

        private OWIGMDEDataMandantFallEintragDokument[] dokumenteField;

        private string typField;

        private string beschreibungField;

        private string datumField;

        private string uhrzeitField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Dokument", IsNullable = false)]
        public OWIGMDEDataMandantFallEintragDokument[] Dokumente
        {
            get
            {
                return this.dokumenteField;
            }
            set
            {
                this.dokumenteField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Typ
        {
            get
            {
                return this.typField;
            }
            set
            {
                this.typField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Beschreibung
        {
            get
            {
                return this.beschreibungField;
            }
            set
            {
                this.beschreibungField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Datum
        {
            get
            {
                return this.datumField;
            }
            set
            {
                this.datumField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Uhrzeit
        {
            get
            {
                return this.uhrzeitField;
            }
            set
            {
                this.uhrzeitField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallEintragDokument
    {

        private string dateinameField;

        private string docIDField;

        private string beschreibungField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Dateiname
        {
            get
            {
                return this.dateinameField;
            }
            set
            {
                this.dateinameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DocID
        {
            get
            {
                return this.docIDField;
            }
            set
            {
                this.docIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Beschreibung
        {
            get
            {
                return this.beschreibungField;
            }
            set
            {
                this.beschreibungField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallVerfuegung
    {

        private string fahrverbotField;

        private string kennzeichenBetragsabweichungField;

        private string punkteField;

        private string gebuehrenField;

        private string geldbusseField;

        private string bescheidartField;

        private string bescheidartTextField;

        private string verfuegtField;

        private OWIGMDEDataMandantFallVerfuegungAuslage[] auslagenField;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Fahrverbot
        {
            get
            {
                return this.fahrverbotField;
            }
            set
            {
                this.fahrverbotField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string KennzeichenBetragsabweichung
        {
            get
            {
                return this.kennzeichenBetragsabweichungField;
            }
            set
            {
                this.kennzeichenBetragsabweichungField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string Punkte
        {
            get
            {
                return this.punkteField;
            }
            set
            {
                this.punkteField = value;
            }
        }

        public string Gebuehren
        {
            get
            {
                return this.gebuehrenField;
            }
            set
            {
                this.gebuehrenField = value;
            }
        }

        public string Geldbusse
        {
            get
            {
                return this.geldbusseField;
            }
            set
            {
                this.geldbusseField = value;
            }
        }

        public string Bescheidart
        {
            get
            {
                return this.bescheidartField;
            }
            set
            {
                this.bescheidartField = value;
            }
        }

        public string BescheidartText
        {
            get
            {
                return this.bescheidartTextField;
            }
            set
            {
                this.bescheidartTextField = value;
            }
        }

        public string Verfuegt
        {
            get
            {
                return this.verfuegtField;
            }
            set
            {
                this.verfuegtField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Auslage", IsNullable = false)]
        public OWIGMDEDataMandantFallVerfuegungAuslage[] Auslagen
        {
            get
            {
                return this.auslagenField;
            }
            set
            {
                this.auslagenField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallVerfuegungAuslage
    {

        private Auslagen_Typ typField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Auslagen_Typ Typ
        {
            get
            {
                return this.typField;
            }
            set
            {
                this.typField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }



    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallEintrag2
    {

        private OWIGMDEDataMandantFallEintragDokument1[] dokumenteField;

        private string[] textField;

        private string typField;

        private string beschreibungField;

        private string datumField;

        private string uhrzeitField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Dokument", IsNullable = false)]
        public OWIGMDEDataMandantFallEintragDokument1[] Dokumente
        {
            get
            {
                return this.dokumenteField;
            }
            set
            {
                this.dokumenteField = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Typ
        {
            get
            {
                return this.typField;
            }
            set
            {
                this.typField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Beschreibung
        {
            get
            {
                return this.beschreibungField;
            }
            set
            {
                this.beschreibungField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Datum
        {
            get
            {
                return this.datumField;
            }
            set
            {
                this.datumField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Uhrzeit
        {
            get
            {
                return this.uhrzeitField;
            }
            set
            {
                this.uhrzeitField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallEintragDokument1
    {

        private string dateinameField;

        private string docIDField;

        private string beschreibungField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Dateiname
        {
            get
            {
                return this.dateinameField;
            }
            set
            {
                this.dateinameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DocID
        {
            get
            {
                return this.docIDField;
            }
            set
            {
                this.docIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Beschreibung
        {
            get
            {
                return this.beschreibungField;
            }
            set
            {
                this.beschreibungField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallBeteiligter
    {

        private OWIGMDEDataMandantFallBeteiligterKontakt kontaktField;

        private OWIGMDEDataMandantFallBeteiligterZusatzdaten zusatzdatenField;

        private Beteiligter_Funktion funktionField;

        private bool funktionFieldSpecified;

        private Beteiligter_Typ typField;

        public OWIGMDEDataMandantFallBeteiligterKontakt Kontakt
        {
            get
            {
                return this.kontaktField;
            }
            set
            {
                this.kontaktField = value;
            }
        }

        public OWIGMDEDataMandantFallBeteiligterZusatzdaten Zusatzdaten
        {
            get
            {
                return this.zusatzdatenField;
            }
            set
            {
                this.zusatzdatenField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Beteiligter_Funktion Funktion
        {
            get
            {
                return this.funktionField;
            }
            set
            {
                this.funktionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FunktionSpecified
        {
            get
            {
                return this.funktionFieldSpecified;
            }
            set
            {
                this.funktionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public Beteiligter_Typ Typ
        {
            get
            {
                return this.typField;
            }
            set
            {
                this.typField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallBeteiligterKontakt
    {

        private OWIGMDEDataMandantFallBeteiligterKontaktAnschrift anschriftField;

        private string eMailField;

        private string telefonField;

        private string faxField;

        public OWIGMDEDataMandantFallBeteiligterKontaktAnschrift Anschrift
        {
            get
            {
                return this.anschriftField;
            }
            set
            {
                this.anschriftField = value;
            }
        }

        public string EMail
        {
            get
            {
                return this.eMailField;
            }
            set
            {
                this.eMailField = value;
            }
        }

        public string Telefon
        {
            get
            {
                return this.telefonField;
            }
            set
            {
                this.telefonField = value;
            }
        }

        public string Fax
        {
            get
            {
                return this.faxField;
            }
            set
            {
                this.faxField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallBeteiligterKontaktAnschrift
    {

        private Anrede anredeField;

        private bool anredeFieldSpecified;

        private string titelField;

        private string vornameField;

        private string nameField;

        private string strasseField;

        private string hausnummerField;

        private string adresszusatzField;

        private string landeskennzeichenField;

        private string pLZField;

        private string ortField;

        public Anrede Anrede
        {
            get
            {
                return this.anredeField;
            }
            set
            {
                this.anredeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnredeSpecified
        {
            get
            {
                return this.anredeFieldSpecified;
            }
            set
            {
                this.anredeFieldSpecified = value;
            }
        }

        public string Titel
        {
            get
            {
                return this.titelField;
            }
            set
            {
                this.titelField = value;
            }
        }

        public string Vorname
        {
            get
            {
                return this.vornameField;
            }
            set
            {
                this.vornameField = value;
            }
        }

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string Strasse
        {
            get
            {
                return this.strasseField;
            }
            set
            {
                this.strasseField = value;
            }
        }

        public string Hausnummer
        {
            get
            {
                return this.hausnummerField;
            }
            set
            {
                this.hausnummerField = value;
            }
        }

        public string Adresszusatz
        {
            get
            {
                return this.adresszusatzField;
            }
            set
            {
                this.adresszusatzField = value;
            }
        }

        public string Landeskennzeichen
        {
            get
            {
                return this.landeskennzeichenField;
            }
            set
            {
                this.landeskennzeichenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string PLZ
        {
            get
            {
                return this.pLZField;
            }
            set
            {
                this.pLZField = value;
            }
        }

        public string Ort
        {
            get
            {
                return this.ortField;
            }
            set
            {
                this.ortField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class OWIGMDEDataMandantFallBeteiligterZusatzdaten
    {

        private OWIGMDEDataMandantFallBeteiligterZusatzdatenFuehrerschein fuehrerscheinField;

        private object statusVZRAnfrageField;

        private string geburtsnameField;

        private string geburtsortField;

        private string geburtsdatumField;

        private string staatsangehoerigkeitField;

        private string aktenzeichenRechtsanwaltField;

        private string statusVRZAnfrageField;

        private string statusAnhoerungField;

        public OWIGMDEDataMandantFallBeteiligterZusatzdatenFuehrerschein Fuehrerschein
        {
            get
            {
                return this.fuehrerscheinField;
            }
            set
            {
                this.fuehrerscheinField = value;
            }
        }

        public object StatusVZRAnfrage
        {
            get
            {
                return this.statusVZRAnfrageField;
            }
            set
            {
                this.statusVZRAnfrageField = value;
            }
        }

        public string Geburtsname
        {
            get
            {
                return this.geburtsnameField;
            }
            set
            {
                this.geburtsnameField = value;
            }
        }

        public string Geburtsort
        {
            get
            {
                return this.geburtsortField;
            }
            set
            {
                this.geburtsortField = value;
            }
        }

        public string Geburtsdatum
        {
            get
            {
                return this.geburtsdatumField;
            }
            set
            {
                this.geburtsdatumField = value;
            }
        }

        public string Staatsangehoerigkeit
        {
            get
            {
                return this.staatsangehoerigkeitField;
            }
            set
            {
                this.staatsangehoerigkeitField = value;
            }
        }

        public string AktenzeichenRechtsanwalt
        {
            get
            {
                return this.aktenzeichenRechtsanwaltField;
            }
            set
            {
                this.aktenzeichenRechtsanwaltField = value;
            }
        }

        public string StatusVRZAnfrage
        {
            get
            {
                return this.statusVRZAnfrageField;
            }
            set
            {
                this.statusVRZAnfrageField = value;
            }
        }

        public string StatusAnhoerung
        {
            get
            {
                return this.statusAnhoerungField;
            }
            set
            {
                this.statusAnhoerungField = value;
            }
        }
    }
}
