/*
 * Loads a vehicle's company registration and control download events from SQL Server and prints
 * them as two report sections, possibly across several pages. ReloadList fills a time-ordered
 * event collection. DrawList is then called once per page, walking that collection first for
 * company change events and then again for download events. The position in the collection and the
 * active pass are kept in fields between calls. A true result means the caller must supply a fresh
 * page and call again; false means the list is finished and the paging state has been reset.
 */
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using Illustrator = TachoPlus.Personal.Illustrator;
using GaltaFen.DataContract.Calendar;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Text;

using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Resources;
using ValidationStates = GaltaFen.DataContract.ValidationStates;
using DradeVik.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;

namespace DradeVik.Tplus.Data
{
    internal class ControlCompanyList
    {
        private EventsCollection _events;
        /// <summary>
        /// Index of the next event DrawList examines. Both passes use it, and it is kept across
        /// page breaks.
        /// </summary>
        int _eventPos = 0;
        /// <summary>
        /// False while the company change pass runs, and true once DrawList has moved on to the
        /// download pass.
        /// </summary>
        bool _downloadSection = false;
        private string _vehiclePlate = "";

        internal ControlCompanyList(EntityFilter vehiclesFilter, PrinterStatusDialog2 p)
        {
            ReloadList(vehiclesFilter,p);
        }


        /// <summary>
        /// Resets the paging state and replaces the event list. A null filter leaves the list
        /// empty, so DrawList then prints the no-data message.
        /// </summary>
        internal void ReloadList(EntityFilter vehiclesFilter, PrinterStatusDialog2 p)
        {

            _eventPos = 0;
            _downloadSection = false;

            this._vehiclePlate = "";

            this._events = new EventsCollection();


            if (vehiclesFilter == null)
            {
                return;
            }

            // The filter's Value is only used as the plate text in the headings; its Key is the
            // vehicle id bound to @vehicle.
            this._vehiclePlate = vehiclesFilter.Value;


            SqlConnection _cnn = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();
            // Events reach the vehicle through their event source identification. Rows are ordered
            // by event time, so both printed sections come out chronologically.
            string sqlstmt = @"SELECT t_events.ix_event,t_events.etype,t_events.evalue,t_events.edatetime,t_events.comment,t_events.validstate,t_vehicles.label,t_events.esubtype 
                                        FROM  t_events INNER JOIN t_evntsources_ids ON t_events.eventsourceid = t_evntsources_ids.ix_identification 
                                        LEFT OUTER JOIN t_vehicles ON t_evntsources_ids.eventsource = t_vehicles.ix_vehicle
                                        WHERE (t_events.esubtype = 18177 OR t_events.esubtype = 18178 OR t_events.esubtype = 18433) and ix_vehicle = @vehicle
                                        ORDER BY t_events.edatetime";

            SqlCommand command = new SqlCommand(sqlstmt, _cnn);
            command.Parameters.AddWithValue("@vehicle", vehiclesFilter.Key);

            SqlDataReader rdr = command.ExecuteReader(CommandBehavior.SingleResult);

            Event evv = null;

            bool next = true;

            // Reading columns after Read has returned false throws, so the catch is what ends the
            // loop at the end of the results. Any other read error also stops it.
            while (next)
            {
                try
                {
                    next = rdr.Read();

                    evv = (new Event(rdr.GetInt64(rdr.GetOrdinal("ix_event"))));
                    evv.ValidationState = (ValidationStates)rdr.GetInt16(rdr.GetOrdinal("validstate"));
                    evv.Value = (rdr.GetString(rdr.GetOrdinal("evalue")));
                    evv.DateTime = (rdr.GetDateTime(rdr.GetOrdinal("edatetime")));
                    evv.EventSubType = (EventSubtypes)rdr.GetInt16(rdr.GetOrdinal("esubtype"));

                    this._events.Add(evv);

                    // Called once for each row added to the list.
                    p.updatePrinterSiteStatus();

                }
                catch
                {
                    next = false;
                }

            }

            rdr.Close();
        }


        /// <summary>
        /// Draws rows from the saved position until fewer than ten line heights remain above maxY.
        /// On completion it writes the final Y back into zf so the caller can continue below the
        /// list.
        /// </summary>
        internal bool DrawList(Graphics graph, ref Rectangle zf, int maxY, Illustrator _illustrator)
        {
            int margin = 2;

            int col100 = 800;

            int w = 150;
            Event e = null;
            using Brush brBlack = new SolidBrush(Color.Black);

            using Font ffBold = new Font("Arial", 10f, FontStyle.Bold);
            using Font ff = new Font("Arial", 10f, FontStyle.Regular);
            RectangleF brPosF = new RectangleF(zf.Location, zf.Size);

            Illustrator _illu = new Illustrator((uint)graph.DpiX, null, null, null, null, GaltaFen.DataContract.DayGraphics.ViewModes.NoInfo, null);

            _illu.pos = new Rectangle(zf.Location, zf.Size);

            _illu.pos.X = zf.X + margin;

            _illu.pos.Y += 10;
            // Every row step below uses this line height, which is the font height plus 5.
            _illu.pos.Height = (int)ff.GetHeight() + 5;

            char[] splitter = { ';' };


            // With no events at all, only the no-data message is drawn and the method returns
            // false.
            if (this._events.Count == 0)
            {
                _illu.pos.Width = w;
                _illu.DrawClipCenter(graph, TextResources.GetText(2427, "Keine Kontroll- oder Unternehmensdaten verfügbar", new object[0]), ffBold, brBlack, 0, col100);
                _illu.pos.Y += (int)(_illu.pos.Height * 1.5);
                _illu.pos.X = zf.X + margin;


            }

            else
            {


                _illu.pos.Width = w;


                // The company heading is drawn only when the list starts from its first event, not
                // on continuation pages.
                if (_eventPos == 0)
                {
                    _illu.DrawClipCenter(graph, TextResources.GetText(2363, "Unternehmens- An- und Abmeldungen für Fahrzeug", new object[0]) + " " + this._vehiclePlate, ffBold, brBlack, 0, 600);
                    _illu.pos.Y += (int)(_illu.pos.Height * 1.5);
                    _illu.pos.X = zf.X + margin;
                }



                // Once the download pass has begun, a resumed call skips this loop entirely.
                while (!_downloadSection && _eventPos < this._events.Count)
                {

                    e = this._events.GetEvent(_eventPos);
                    // Value is split on ';'. Company rows print parts 0 to 2, and download rows
                    // print only part 1.
                    string[] val = e.Value.Split(splitter);

                    if (e.EventSubType == EventSubtypes.COM_CompanyChange_In || e.EventSubType == EventSubtypes.COM_CompanyChange_Out)
                    {
                        // Example with zf.X = 0: the date goes at X 2, the label at 152 after
                        // posAdw, and part 0 at 302 with width 300. Parts 1 and 2 are then stacked
                        // on two lines at X 602 (2 + 2*150 + 300).
                        _illu.DrawClipCenter(graph, e.DateTime.ToLocalTime().ToShortDateString() + " " + e.DateTime.ToLocalTime().ToShortTimeString(), ff, brBlack, 0, w);
                        posAdw(ref _illu.pos, w);

                        if (e.EventSubType == EventSubtypes.COM_CompanyChange_In)
                        {
                            _illu.DrawClipCenter(graph, TextResources.GetText(766, "Anmeldung", new object[0]) + ":", ffBold, brBlack, 0, w);
                        }
                        else
                        {
                            _illu.DrawClipCenter(graph, TextResources.GetText(2364, "Abmeldung", new object[0]) + ":", ffBold, brBlack, 0, w);
                        }

                        posAdw(ref _illu.pos, w);
                        //Name
                        _illu.DrawClipCenter(graph, val[0], ff, brBlack, 0, 300);
                        _illu.pos.X = zf.X + margin + 2 * w + 300;

                        _illu.DrawClipCenter(graph, val[1], ff, brBlack, 0, 400);

                        _illu.pos.Y += _illu.pos.Height;
                        _illu.pos.X = zf.X + margin + 2 * w + 300;

                        _illu.DrawClipCenter(graph, val[2], ff, brBlack, 0, 400);

                        _illu.pos.Y += _illu.pos.Height;
                        _illu.pos.X = zf.X + margin;
                    }

                    // Events of other subtypes still advance the index and pass this check. The
                    // index moves on before returning, so the next page resumes at the following
                    // event.
                    if (_illu.pos.Y + 10 * _illu.pos.Height > maxY)
                    {
                        _eventPos += 1;
                        //Add Page
                        return true;
                    }

                    _eventPos += 1;

                }

                // When the first pass finishes, the whole list is scanned again from index 0 for
                // download events.
                if (!_downloadSection)
                {
                    _eventPos = 0;
                    _downloadSection = true;
                }
                _illu.pos.Y += _illu.pos.Height;
                _illu.pos.Width = w;

                // _eventPos is set to 0 just above when the download section starts, so this
                // heading is drawn on entering it. That includes a call that resumes a page break
                // inside the company section.
                if (_eventPos == 0)
                {
                    _illu.DrawClipCenter(graph, TextResources.GetText(2365, "Kontroll - Downloads für Fahrzeug", new object[0]) + " " + this._vehiclePlate, ffBold, brBlack, 0, 600);
                    _illu.pos.Y += (int)(_illu.pos.Height * 1.5);
                    _illu.pos.X = zf.X + margin;
                }

                while (_eventPos < this._events.Count)
                {

                    e = this._events.GetEvent(_eventPos);
                    string[] val = e.Value.Split(splitter);

                    // A download row shows the date, the label, and then part 1 at X+300 with
                    // width 500 on one line.
                    if (e.EventSubType == EventSubtypes.COM_Download)
                    {
                        _illu.DrawClipCenter(graph, e.DateTime.ToLocalTime().ToShortDateString() + " " + e.DateTime.ToLocalTime().ToShortTimeString(), ff, brBlack, 0, w);
                        posAdw(ref _illu.pos, w);

                        _illu.DrawClipCenter(graph, TextResources.GetText(2366, "Kontoll-Download", new object[0]) + ":", ffBold, brBlack, 0, w);
                        posAdw(ref _illu.pos, w);
                        //Name
                        _illu.DrawClipCenter(graph, val[1], ff, brBlack, 0, 500);
                        

                        _illu.pos.Y += _illu.pos.Height;
                        _illu.pos.X = zf.X + margin;


                        
                    }
                    
                    // _eventPos is shared by both sections. A call resuming after a break here
                    // skips the first loop through _downloadSection and continues in this loop
                    // at the following index.
                    if (_illu.pos.Y + 10 * _illu.pos.Height > maxY)
                    {
                        _eventPos += 1;
                        //Add Page

                        return true;
                    }

                    _eventPos += 1;

                }


            }

            // Clearing the state here means a later call on the same data starts again at the
            // company section.
            zf.Y = _illu.pos.Y;
            _eventPos = 0;
            _downloadSection = false;

            return false;

        }

        /// <summary>
        /// Moves the rectangle to sit just right of its current cell. For example, X 2 and width
        /// 150 become X 152 with the given next width.
        /// </summary>
        private void posAdw(ref Rectangle r, int nextwidth)
        {
            r.X += r.Width;
            r.Width = nextwidth;
        }

        /// <summary>
        /// Formats minutes as h:mm. For example, 125 gives "2:05". For -75, -m is negated before
        /// dividing, so it gives "-1:15". Null gives "-".
        /// </summary>
        private string toHm(int? m)
        {
            if (m.HasValue)
            {
                if (m >= 0 && m.HasValue)
                {
                    return string.Format("{0:0}:{1:00}", m / 60, m % 60);
                }
                else
                {
                    return string.Format("-{0:0}:{1:00}", -m / 60, -m % 60);
                }
            }

            return "-";
        }

        /// <summary>
        /// Returns the short date only for values strictly between 1 January 1990 and 1 January
        /// 2200. Null or out-of-range values give "-".
        /// </summary>
        private string ToValidDate(DateTime? dt)
        {
            if (dt.HasValue)
            {
                if (dt > new DateTime(1990, 1, 1) && dt < new DateTime(2200, 1, 1))
                {

                    return dt.Value.ToShortDateString();

                }
            }

            return "-";

        }
    }

    /// <summary>
    /// Holds a name, a path and the related Vehicle, each assigned once by the constructor.
    /// </summary>
    internal class ControlCompanyListItem
    {
        public string Fullname;
        public string Fullpath;
        public Vehicle Vehicle;

        public ControlCompanyListItem(string fullname, string fullpath, Vehicle vehicle)
        {
            this.Fullname = fullname;
            this.Fullpath = fullpath;
            this.Vehicle = vehicle;

        }
    }

}
