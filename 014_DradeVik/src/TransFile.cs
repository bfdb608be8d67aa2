using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using DradeVik.Crypto;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Entities.Collections;
using Tplus.Reader;
using TachoPlus.Parser;
using GaltaFen.DataContract.Settings;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Resources;
using System.Windows.Forms;

public class TransFile
{
    #region variable definition
    private byte[] header = { 0x00, 0x00, 0x09, 0x08, 0x00, 0x00 };

    private static readonly byte[] DddKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

    private static readonly byte[] DseKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    
    /// <summary>
    /// Enum for the current crypto key
    /// selects the current key used for encrypting or decrypting
    /// </summary>
    /// 
    public enum KeySort { DDD, DSE };

    /// <summary>
    /// Delegate for the event raised when a file has been parsed
    /// </summary>
    public delegate void FileParsed(string filename, ScanData scanData, EventsCollection corrections);

    /// <summary>
    /// Object, containing the data of the driver card
    /// </summary>
    public ScanData ScanData;

    /// <summary>
    /// Object, containing all Events taken from the driver card
    /// </summary>
    public EventsCollection CorrectionEvents;

    /// <summary>
    /// Object, containing all Events taken from a workshop card
    /// </summary>
    public EventsCollection events;

    /// <summary>
    /// Object, containing reference data of the driver card.
    /// This is used for calibrating the tachograph
    /// </summary>
    public byte[] referenceData;

    /// <summary>
    /// Member for implementing the event interface
    /// </summary>
    private FileParsed fileParsedHandler;

    /// <summary>
    /// Context for encrypting/decrypting
    /// </summary>
    private StreamCtx _ctx = null;
    #endregion

    // Internal Helper methods
    #region helper methods
    //create new File using KeySort to determin which key to use
    //KeySort = DDD Key for WorkShopCards
    //KeySort = DSE Key for FleetProtect
    private StreamCtx SwitchKey(KeySort kid)
    {
        IBlockCipher cipher = new Aes();

        byte[] key = new byte[cipher.KeySizesInBytes()[0]];
        byte[] iv;
        switch (kid)
        {
            case KeySort.DDD:
                Array.Copy(DddKey, key, DddKey.Length);
                break;

            case KeySort.DSE:
                Array.Copy(DseKey, key, DseKey.Length);
                break;
        }

        iv = new byte[cipher.BlockSizeInBytes()];

        return DradeVik.Crypto.StreamCipher.MakeStreamCtx(cipher, key, iv);
    }
    #endregion

    #region constructor
    public TransFile()
    {
        this._ctx = SwitchKey(KeySort.DDD);
    
    }

    /// <summary>
    /// Constructor with given data
    /// </summary>
    /// <param name="referenceData">
    /// reference data from the card
    /// </param>
    /// <param name="events">
    /// correction events from the card
    /// </param>
    public TransFile(byte[] referenceData, EventsCollection events) :this()
    {
        this.referenceData = referenceData;
        this.events = events;
    }

    /// <summary>
    /// Constructor with given data
    /// </summary>
    /// <param name="scanData">
    /// Content of the card
    /// </param>
    public TransFile(ScanData scanData): this()
    {
        this.ScanData = scanData;
        this.events = scanData.Events;
    }

    /// <summary>
    /// Constructor with given data
    /// </summary>
    /// <param name="scanData">
    /// Content of the card
    /// </param>
    /// <param name="corrEvents">
    /// Correction events contained int card
    /// </param>
    public TransFile(ScanData scanData,EventsCollection corrEvents) : this(scanData)
    {
        this.CorrectionEvents = corrEvents;
    }
    #endregion

    /// <summary>
    /// Saves the current file to "filepath".
    /// The event AnnexVB in the events are handled specially, in
    /// order to provide additional human readable information in the
    /// file.
    /// </summary>
    /// <param name="filepath">
    /// </param>
    public bool SaveFile(string filepath)
    {
        System.IO.FileStream f = null;

        Event tmpEvent = new Event();

        try
        {
            f = new System.IO.FileStream(filepath,System.IO.FileMode.Create);
        }
        catch (Exception)
        {
            return false;
        }

        try
        {
        // switch encryption keys
        if (filepath.ToLower().EndsWith(".dse"))
            this._ctx = SwitchKey(KeySort.DSE);
        else
            this._ctx = SwitchKey(KeySort.DDD);

        // in the header, we have to store the number of
        // correction events
        int count = 0;
        if (this.events != null)
        {
            // count the events ( annex VB
            foreach (Event e in events)
            {
                if (e.EventType == EventTypes.AnnexVB)
                    count++;
            }

            header[5] = (byte)(count & 0xFF); // lower byte
            header[4] = (byte)((count >> 8) & 0xFF); // upper byte
        }
        else
        {
            header[5] = 0x00; // lower byte
            header[4] = 0x00; // upper byte
        }


        // write the header
        f.Write(this.header,0,6);

        if (this.events != null)
        {
            // store all events of type AnnexVB in the file
            foreach (Event e in this.events)
            {
                // get actuator (normally the driver card)
                if (e.Actuator != null)
                    tmpEvent = e;

                if (e.EventType == EventTypes.AnnexVB)
                {
                    // the ingoing LockIn events have no
                    // actuator and motiveValue, only the
                    // outgoing LockOut events contain this
                    //  information
                    e.ActuatorIdentity = tmpEvent.ActuatorIdentity;
                    e.EventsourceIdentity = tmpEvent.EventsourceIdentity;

                    byte[] b = this.transform(e);
                    byte[] w = DradeVik.Crypto.StreamCipher.Encode(this._ctx, b, DradeVik.Crypto.StreamCipher.ENCRYPT);

                    f.Write(w, 0, w.Length);
                    
                }
            }
        }

        // write the reference data (serial number)
        byte[] c = DradeVik.Crypto.StreamCipher.Encode(this._ctx, (this.referenceData != null) ? this.referenceData : ScanData.ReferenceData.Data, DradeVik.Crypto.StreamCipher.ENCRYPT);

        f.Write(c, 0, c.Length);
        }
        finally
        {
            f.Close();
        }
        return true;
    }


    /// <summary>
    /// Saves the current file to "filepath" in Annex1b format
    /// </summary>
    /// <param name="filepath">
    /// </param>
    public bool SaveFileAnnex1b(string filepath)
    {
        System.IO.FileStream f = null;
        bool success = false;

        try
        {
            f = new System.IO.FileStream(filepath, System.IO.FileMode.Create);

            if ((referenceData == null) && (ScanData.ReferenceData != null))
                referenceData = ScanData.ReferenceData.Data;
            if (referenceData != null)
            {
                f.Write(referenceData, 0, referenceData.Length);
                success = true;
            }
        }
        finally
        {
            if (f != null)
                f.Close();
        }

        return success;
    }

    /// <summary>
    /// Methode überprüft, ob Archiv-Ordnerstruktur existiert
    /// falls nicht, wird diese neu erstellt
    /// </summary>
    /// <returns></returns>
    private bool checkFolderStructure()
    {
        String strPath = TachoPlus.MainApp.CardArchiveDir.FullName;
        String strSubPath = System.DateTime.Today.Year.ToString();

        try
        {
            if (!(System.IO.Directory.Exists(strPath + "\\" + strSubPath)))
            {
                System.IO.Directory.CreateDirectory(strPath + "\\" + strSubPath);                    
            }

            if (!(System.IO.Directory.Exists(strPath + "\\" + strSubPath + "\\" + "drivers")))
            {
                System.IO.Directory.CreateDirectory(strPath + "\\" + strSubPath + "\\drivers");                    
            }

            if (!(System.IO.Directory.Exists(strPath + "\\" + strSubPath + "\\" + "vehicles")))
            {
                System.IO.Directory.CreateDirectory(strPath + "\\" + strSubPath + "\\vehicles");                    
            }
        }
        catch (Exception)
        {
            MessageBox.Show(TextResources.GetText(1053, "Sie haben keine Zugriffsberechtigung auf den Kartenarchiv-Ordner!\n\n" + "Bitte wenden Sie sich an Ihren EDV-Support.", new object[0]), TextResources.GetText(1203, "Speicherfehler", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }

        return true;
    }
    /// <summary>
    /// This method is the same as ParseFile, but doesn't take a DataScanned object
    /// </summary>
    /// <param name="filepath"></param>
    [Obsolete("Please use ParseFile")]
    public bool LoadFile(string filepath)
    {
        this.ParseFile(filepath, null);
        return true;
    }

    /// <summary>
    /// Implementation of the event interface
    /// </summary>
    public event FileParsed OnFileParsed
    {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
                {
                    fileParsedHandler += value;
                }
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    fileParsedHandler -= value;
                }
    }

    /// <summary>
    ///	Parses the file given as parameter. "filepath" must be as fully qualified
    ///	filename including drive, path, filename and extension
    /// </summary>
    /// <param name="filepath">
    /// </param>
    public void ParseFile(string filepath)
    {
        ParseFile(filepath, null);
    }

    /// <summary>
    /// Same as ParseFile(), but parsing with the given parser settings (null: the parser's
    /// defaults)
    /// </summary>
    /// <param name="filepath">
    /// The path of the file to read
    /// </param>
    /// <param name="parserSettings">
    /// Settings of the parser (damaged files, cutting at an error, required blocks)
    /// </param>
    public void ParseFile(string filepath, ParserSettings parserSettings)
    {
        if (filepath == "")
            return;

        Stream f = new FileStream(filepath, FileMode.Open, FileAccess.Read);

        if (filepath.ToLower().EndsWith(".dse"))
            this._ctx = SwitchKey(KeySort.DSE);
        else
            this._ctx = SwitchKey(KeySort.DDD);

        byte[] buf = new byte[6];
        int count;
        byte[] b = new byte[384];
        int r;

        this.CorrectionEvents = new EventsCollection();

        try
        {
            r = f.Read(buf, 0, 6);
        }
        catch (Exception)
        {
            f.Close();

            throw new UnknownDataFormat();
        }
        if (r != 6)
        {
            f.Close();
            throw new UnknownDataFormat();
        }

        // decide wheter file is encrypted or not
        if ((buf[0] == this.header[0])
            && (buf[1] == this.header[1])
            && (buf[2] == this.header[2])
            && (buf[3] == this.header[3])
        )
        {
            try
            {
            // read correction events
            for (count = buf[5] + (buf[4] << 8), r = 0; r < count; r++)
            {
                f.Read(b, 0, 384);

                byte[] data = DradeVik.Crypto.StreamCipher.Encode(this._ctx, b, DradeVik.Crypto.StreamCipher.DECRYPT);

                Event ev = transform(data);
                if (ev != null)
                    this.CorrectionEvents.Add(ev);
            }

            // rest of file is encrypted as well - decrypt it into a memory stream
            MemoryStream tmp = new MemoryStream();
            byte[] a = new byte[f.Length - f.Position];
            r = f.Read(a, 0, a.Length);

            b = DradeVik.Crypto.StreamCipher.Encode(this._ctx, a, DradeVik.Crypto.StreamCipher.DECRYPT);
            tmp.Write(b, 0, b.Length);
            tmp.Position = 0;

            f.Close();

            f = tmp;
            }
            catch (Exception)
            {
                f.Close();
                throw;
            }
        }
        else
            f.Position = 0; // reset stream to first position; there are no correction events


        DTCOScanner dtcos = new DTCOScanner();
        dtcos.OnDataScanned += new DataScanned(scanner_OnDataScanned);

        try
        {
            DateTime dateTime = DTCOScanner.ParseFileCollectionDate(new FileInfo(filepath));
            dtcos.ParseData(new DataParser(f, parserSettings), dateTime);
        }
        finally
        {
            f.Close();
        }

        // restore reference to events of more than ca 11 Months old
        if ((this.events == null) && (this.CorrectionEvents.Count > 0))
            this.events = new EventsCollection();

        foreach (Event ev in this.CorrectionEvents)
        {
            ev.ActuatorIdentity = ScanData.Events.GetEvent(0).ActuatorIdentity;
            try
            {
                ev.EventsourceIdentity = ScanData.Vehicles[ev.DateTime].EventSource.CurrentIdentification;
            }
            catch (Exception) { /* no Vehicle found */ }
            this.events.Add(ev);
        }

        if (fileParsedHandler != null)
            fileParsedHandler(filepath, ScanData, this.CorrectionEvents);

    }

    /// <summary>
    /// Eventhandler for saving data scanned
    /// </summary>
    /// <param name="scanData"></param>
    private void scanner_OnDataScanned(ScanData scanData)
    {
        this.ScanData = scanData;
        this.events = scanData.Events;
    }

    /// <summary>
    /// Convert event data to stream, for storing it in a file
    /// </summary>
    private byte[] transform(Event eve)
    {
        string tmp = String.Format("{0:000}{1:00000}{2:yyyy-MM-dd HH:mm}", (int)eve.EventType, (int)eve.EventSubType, eve.DateTime);

        if (eve.EventSource != null)
        {
            tmp += (eve.EventSource.Name + "                          ").Substring(0, 20);
            tmp += (eve.EventSource.MatricStr + "                          ").Substring(0, 20);
        }
        else
        {
            tmp += ("                          ").Substring(0, 20);
            tmp += ("                          ").Substring(0, 20);
        }
        tmp += (eve.Value + "                          ").Substring(0, 20);
        tmp += (eve.Comment + "                                                                                                     ").Substring(0, 100);

        // a stored event takes 384 bytes (192 characters), the size ParseFile reads per event
        return System.Text.Encoding.Unicode.GetBytes(tmp.PadRight(192));
    }


    /// <summary>
    /// Converts a byte array containing an event as stored in a
    /// correction data file into an EventsCollection object
    /// </summary>
    /// <returns>converted event</returns>
    private Event transform(byte[] data)
    {
        try
        {
            string buffer = System.Text.Encoding.Unicode.GetString(data, 0, data.Length);

            DradeVik.Tplus.Entities.Event tmp = Event.CreateDeep();

            tmp.EventType = (EventTypes)(ushort)Convert.ToInt32(buffer.Substring(0, 3));
            tmp.EventSubType = (GaltaFen.DataContract.TachoGroups.EventSubtypes)(ushort)Convert.ToInt32(buffer.Substring(3, 5));

            string dt = buffer.Substring(8, 16);
            
            tmp.DateTime = DateTime.Parse(dt);

            try
            {
                tmp.EventsourceIdentity.EventSource.Name = buffer.Substring(24, 20).TrimEnd(' ');
            }
            catch (Exception) { }

            try
            {
                tmp.EventsourceIdentity.Identification = System.Text.Encoding.ASCII.GetBytes(buffer.Substring(44, 20).TrimEnd(new char[] { ' ' }));
            }
            catch (Exception) { }

            tmp.Value = buffer.Substring(64, 20).TrimEnd(' ');
            tmp.Comment = buffer.Substring(84, 100).TrimEnd(' ');

            return tmp;
        }
        catch (Exception)
        {
            return null;
        }

    }

    public String matricString
    {
        get
        {
            if (ScanData != null)
                return ScanData.Vehicles[0].Labelling;
            return null;
        }
    }
}
