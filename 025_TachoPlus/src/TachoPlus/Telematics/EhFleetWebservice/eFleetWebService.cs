using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TachoPlus.Telematics.EhFleetWebservice
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Pattern_Response : object, System.ComponentModel.INotifyPropertyChanged
    {

        private bool isSuccessfulField;

        private string messageField;

        private int messageIDField;

        private int indexField;

        private int vorlageIDField;

        private string vorlageKurzbezeichnungField;

        private int aufgabeReihenfolgeField;

        private int aufgabeIDField;

        private string aufgabeKurzbezeichnungField;

        private string aufgabeBeschreibungField;

        private string aufgabePrioritätField;

        private bool aufgabePflichtField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessfulField;
            }
            set
            {
                this.isSuccessfulField = value;
                this.RaisePropertyChanged("IsSuccessful");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int MessageID
        {
            get
            {
                return this.messageIDField;
            }
            set
            {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public int Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
                this.RaisePropertyChanged("Index");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public int VorlageID
        {
            get
            {
                return this.vorlageIDField;
            }
            set
            {
                this.vorlageIDField = value;
                this.RaisePropertyChanged("VorlageID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string VorlageKurzbezeichnung
        {
            get
            {
                return this.vorlageKurzbezeichnungField;
            }
            set
            {
                this.vorlageKurzbezeichnungField = value;
                this.RaisePropertyChanged("VorlageKurzbezeichnung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public int AufgabeReihenfolge
        {
            get
            {
                return this.aufgabeReihenfolgeField;
            }
            set
            {
                this.aufgabeReihenfolgeField = value;
                this.RaisePropertyChanged("AufgabeReihenfolge");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public int AufgabeID
        {
            get
            {
                return this.aufgabeIDField;
            }
            set
            {
                this.aufgabeIDField = value;
                this.RaisePropertyChanged("AufgabeID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string AufgabeKurzbezeichnung
        {
            get
            {
                return this.aufgabeKurzbezeichnungField;
            }
            set
            {
                this.aufgabeKurzbezeichnungField = value;
                this.RaisePropertyChanged("AufgabeKurzbezeichnung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string AufgabeBeschreibung
        {
            get
            {
                return this.aufgabeBeschreibungField;
            }
            set
            {
                this.aufgabeBeschreibungField = value;
                this.RaisePropertyChanged("AufgabeBeschreibung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string AufgabePriorität
        {
            get
            {
                return this.aufgabePrioritätField;
            }
            set
            {
                this.aufgabePrioritätField = value;
                this.RaisePropertyChanged("AufgabePriorität");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool AufgabePflicht
        {
            get
            {
                return this.aufgabePflichtField;
            }
            set
            {
                this.aufgabePflichtField = value;
                this.RaisePropertyChanged("AufgabePflicht");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Position_Response : object, System.ComponentModel.INotifyPropertyChanged
    {

        private bool isSuccessfulField;

        private string messageField;

        private int messageIDField;

        private int indexField;

        private long positionIDField;

        private int abfahrtskontrolleIDField;

        private int aufgabeIDField;

        private string aufgabeKurzbezeichnungField;

        private string aufgabeBeschreibungField;

        private string aufgabePrioritätField;

        private bool aufgabePflichtField;

        private bool erledigtField;

        private System.DateTime erledigtDatumField;

        private bool ergebnisField;

        private string zusatzangabeField;

        private int mangelIDField;

        private string bemerkungField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessfulField;
            }
            set
            {
                this.isSuccessfulField = value;
                this.RaisePropertyChanged("IsSuccessful");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int MessageID
        {
            get
            {
                return this.messageIDField;
            }
            set
            {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public int Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
                this.RaisePropertyChanged("Index");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public long PositionID
        {
            get
            {
                return this.positionIDField;
            }
            set
            {
                this.positionIDField = value;
                this.RaisePropertyChanged("PositionID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public int AbfahrtskontrolleID
        {
            get
            {
                return this.abfahrtskontrolleIDField;
            }
            set
            {
                this.abfahrtskontrolleIDField = value;
                this.RaisePropertyChanged("AbfahrtskontrolleID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public int AufgabeID
        {
            get
            {
                return this.aufgabeIDField;
            }
            set
            {
                this.aufgabeIDField = value;
                this.RaisePropertyChanged("AufgabeID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string AufgabeKurzbezeichnung
        {
            get
            {
                return this.aufgabeKurzbezeichnungField;
            }
            set
            {
                this.aufgabeKurzbezeichnungField = value;
                this.RaisePropertyChanged("AufgabeKurzbezeichnung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string AufgabeBeschreibung
        {
            get
            {
                return this.aufgabeBeschreibungField;
            }
            set
            {
                this.aufgabeBeschreibungField = value;
                this.RaisePropertyChanged("AufgabeBeschreibung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string AufgabePriorität
        {
            get
            {
                return this.aufgabePrioritätField;
            }
            set
            {
                this.aufgabePrioritätField = value;
                this.RaisePropertyChanged("AufgabePriorität");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public bool AufgabePflicht
        {
            get
            {
                return this.aufgabePflichtField;
            }
            set
            {
                this.aufgabePflichtField = value;
                this.RaisePropertyChanged("AufgabePflicht");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool Erledigt
        {
            get
            {
                return this.erledigtField;
            }
            set
            {
                this.erledigtField = value;
                this.RaisePropertyChanged("Erledigt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public System.DateTime ErledigtDatum
        {
            get
            {
                return this.erledigtDatumField;
            }
            set
            {
                this.erledigtDatumField = value;
                this.RaisePropertyChanged("ErledigtDatum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public bool Ergebnis
        {
            get
            {
                return this.ergebnisField;
            }
            set
            {
                this.ergebnisField = value;
                this.RaisePropertyChanged("Ergebnis");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public string Zusatzangabe
        {
            get
            {
                return this.zusatzangabeField;
            }
            set
            {
                this.zusatzangabeField = value;
                this.RaisePropertyChanged("Zusatzangabe");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public int MangelID
        {
            get
            {
                return this.mangelIDField;
            }
            set
            {
                this.mangelIDField = value;
                this.RaisePropertyChanged("MangelID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public string Bemerkung
        {
            get
            {
                return this.bemerkungField;
            }
            set
            {
                this.bemerkungField = value;
                this.RaisePropertyChanged("Bemerkung");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class DepartureControl_Response : object, System.ComponentModel.INotifyPropertyChanged
    {

        private bool isSuccessfulField;

        private string messageField;

        private int messageIDField;

        private int indexField;

        private int abfahrtskontrolleIDField;

        private int personalIDField;

        private string fahrerNrField;

        private string fahrerNameField;

        private int kFZNrField;

        private string kennzeichenField;

        private int kilometerstandField;

        private int lauflEinheitField;

        private int fahrleistungField;

        private string lauflFormatField;

        private System.DateTime kontrolldatumField;

        private string kontrollortField;

        private double longitudeField;

        private double latitudeField;

        private string kurzbezeichnungField;

        private bool erledigtField;

        private System.DateTime erledigtDatumField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessfulField;
            }
            set
            {
                this.isSuccessfulField = value;
                this.RaisePropertyChanged("IsSuccessful");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int MessageID
        {
            get
            {
                return this.messageIDField;
            }
            set
            {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public int Index
        {
            get
            {
                return this.indexField;
            }
            set
            {
                this.indexField = value;
                this.RaisePropertyChanged("Index");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public int AbfahrtskontrolleID
        {
            get
            {
                return this.abfahrtskontrolleIDField;
            }
            set
            {
                this.abfahrtskontrolleIDField = value;
                this.RaisePropertyChanged("AbfahrtskontrolleID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public int PersonalID
        {
            get
            {
                return this.personalIDField;
            }
            set
            {
                this.personalIDField = value;
                this.RaisePropertyChanged("PersonalID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string FahrerNr
        {
            get
            {
                return this.fahrerNrField;
            }
            set
            {
                this.fahrerNrField = value;
                this.RaisePropertyChanged("FahrerNr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string FahrerName
        {
            get
            {
                return this.fahrerNameField;
            }
            set
            {
                this.fahrerNameField = value;
                this.RaisePropertyChanged("FahrerName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public int KFZNr
        {
            get
            {
                return this.kFZNrField;
            }
            set
            {
                this.kFZNrField = value;
                this.RaisePropertyChanged("KFZNr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string Kennzeichen
        {
            get
            {
                return this.kennzeichenField;
            }
            set
            {
                this.kennzeichenField = value;
                this.RaisePropertyChanged("Kennzeichen");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public int Kilometerstand
        {
            get
            {
                return this.kilometerstandField;
            }
            set
            {
                this.kilometerstandField = value;
                this.RaisePropertyChanged("Kilometerstand");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public int LauflEinheit
        {
            get
            {
                return this.lauflEinheitField;
            }
            set
            {
                this.lauflEinheitField = value;
                this.RaisePropertyChanged("LauflEinheit");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public int Fahrleistung
        {
            get
            {
                return this.fahrleistungField;
            }
            set
            {
                this.fahrleistungField = value;
                this.RaisePropertyChanged("Fahrleistung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public string LauflFormat
        {
            get
            {
                return this.lauflFormatField;
            }
            set
            {
                this.lauflFormatField = value;
                this.RaisePropertyChanged("LauflFormat");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public System.DateTime Kontrolldatum
        {
            get
            {
                return this.kontrolldatumField;
            }
            set
            {
                this.kontrolldatumField = value;
                this.RaisePropertyChanged("Kontrolldatum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public string Kontrollort
        {
            get
            {
                return this.kontrollortField;
            }
            set
            {
                this.kontrollortField = value;
                this.RaisePropertyChanged("Kontrollort");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public double Longitude
        {
            get
            {
                return this.longitudeField;
            }
            set
            {
                this.longitudeField = value;
                this.RaisePropertyChanged("Longitude");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public double Latitude
        {
            get
            {
                return this.latitudeField;
            }
            set
            {
                this.latitudeField = value;
                this.RaisePropertyChanged("Latitude");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public string Kurzbezeichnung
        {
            get
            {
                return this.kurzbezeichnungField;
            }
            set
            {
                this.kurzbezeichnungField = value;
                this.RaisePropertyChanged("Kurzbezeichnung");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 19)]
        public bool Erledigt
        {
            get
            {
                return this.erledigtField;
            }
            set
            {
                this.erledigtField = value;
                this.RaisePropertyChanged("Erledigt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
        public System.DateTime ErledigtDatum
        {
            get
            {
                return this.erledigtDatumField;
            }
            set
            {
                this.erledigtDatumField = value;
                this.RaisePropertyChanged("ErledigtDatum");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class General_Response : object, System.ComponentModel.INotifyPropertyChanged
    {

        private bool isSuccessfulField;

        private string messageField;

        private int messageIDField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessfulField;
            }
            set
            {
                this.isSuccessfulField = value;
                this.RaisePropertyChanged("IsSuccessful");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int MessageID
        {
            get
            {
                return this.messageIDField;
            }
            set
            {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Insert_Response : object, System.ComponentModel.INotifyPropertyChanged
    {

        private bool isSuccessfulField;

        private string messageField;

        private int messageIDField;

        private int identityField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessfulField;
            }
            set
            {
                this.isSuccessfulField = value;
                this.RaisePropertyChanged("IsSuccessful");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("Message");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public int MessageID
        {
            get
            {
                return this.messageIDField;
            }
            set
            {
                this.messageIDField = value;
                this.RaisePropertyChanged("MessageID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public int Identity
        {
            get
            {
                return this.identityField;
            }
            set
            {
                this.identityField = value;
                this.RaisePropertyChanged("Identity");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
