/*
 * Shows the GNSS place of a driver's event (Event.GnssPlaces): time and position, and the
 * position of the previous GNSS event when there is one. With EnablePositionLink the positions
 * are links that open the place on a map in the browser. The simple view leaves out the details
 * (accuracy, odometer, country, authentication).
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.TachoGroups;
using TPlus.Wrapper.EventRules;

namespace TachoPlus.Personal
{
    public class GpsLocationControl : UserControl
    {
        private readonly Label lb_caption = new Label();
        private readonly LinkLabel ll_position = new LinkLabel();
        private readonly LinkLabel ll_previous = new LinkLabel();
        private readonly Label lb_details = new Label();
        private readonly EventGnssPlaces _place;
        private readonly EventGnssPlaces _previousPlace;
        private bool _enablePositionLink;

        /// <param name="gnssEvent">the event whose place is shown</param>
        /// <param name="previousGnssEvent">the GNSS event before it, or null</param>
        /// <param name="caption">heading; null gives the default heading</param>
        public GpsLocationControl(Event gnssEvent, Event previousGnssEvent, string caption)
        {
            _place = gnssEvent.GnssPlaces;
            _previousPlace = previousGnssEvent?.GnssPlaces;

            BackColor = Color.Ivory;
            BorderStyle = BorderStyle.FixedSingle;
            Width = 320;

            lb_caption.Font = new Font(Font, FontStyle.Bold);
            lb_caption.Text = caption ?? TextResources.GetText("GpsLocationControl.Caption", "GNSS-Position");
            lb_caption.SetBounds(5, 5, 310, 18);

            ll_position.Text = string.Format("{0:g}  {1}", gnssEvent.DateTime.ToLocalTime(), FormatPlace(_place));
            ll_position.SetBounds(5, 25, 310, 18);
            ll_position.LinkClicked += (s, e) => OpenMap(_place);

            ll_previous.Text = _previousPlace == null ? "" : string.Format("{0}: {1:g}  {2}",
                TextResources.GetText("GpsLocationControl.Previous", "Vorher"), previousGnssEvent.DateTime.ToLocalTime(), FormatPlace(_previousPlace));
            ll_previous.Visible = _previousPlace != null;
            ll_previous.SetBounds(5, 45, 310, 18);
            ll_previous.LinkClicked += (s, e) => OpenMap(_previousPlace);

            lb_details.Text = FormatDetails(_place);
            lb_details.SetBounds(5, 65, 310, 60);

            Controls.AddRange(new Control[] { lb_caption, ll_position, ll_previous, lb_details });
            EnablePositionLink = false;
            SetSimpleView(false);
        }

        /// <summary>Whether the positions are links that open a map.</summary>
        public bool EnablePositionLink
        {
            get { return _enablePositionLink; }
            set
            {
                _enablePositionLink = value;
                // An unknown position gives nothing to show on a map.
                SetLink(ll_position, value && HasPosition(_place));
                SetLink(ll_previous, value && HasPosition(_previousPlace));
            }
        }

        /// <summary>The simple view shows only time and position, the full one the details too.</summary>
        public void SetSimpleView(bool simple)
        {
            lb_details.Visible = !simple;
            Height = simple ? (_previousPlace == null ? 48 : 68) : 130;
        }

        private static void SetLink(LinkLabel label, bool enabled)
        {
            label.LinkArea = enabled ? new LinkArea(0, label.Text.Length) : new LinkArea(0, 0);
        }

        private static bool HasPosition(EventGnssPlaces place) => place != null && !place.IsUnknownPosition;

        private static string FormatPlace(EventGnssPlaces place) =>
            place == null ? "???, ???" : EventGnssPlacesRules.GetString(place);

        private static string FormatDetails(EventGnssPlaces place)
        {
            if (place == null)
            {
                return "";
            }
            return string.Format("{0}: {1}\r\n{2}: {3}\r\n{4}: {5}  {6}: {7}",
                TextResources.GetText("GpsLocationControl.Country", "Land"), place.MapsCountriesId ?? "",
                TextResources.GetText("GpsLocationControl.Odometer", "Kilometerstand"), place.VehicleOdometer?.ToString() ?? "",
                TextResources.GetText("GpsLocationControl.Accuracy", "Genauigkeit"), place.GnssAccuracy,
                TextResources.GetText("GpsLocationControl.Authentication", "Authentisierung"), place.AuthenticationStatus?.ToString() ?? "");
        }

        private static void OpenMap(EventGnssPlaces place)
        {
            if (!HasPosition(place))
            {
                return;
            }
            string lat = place.Latitude.ToString("0.000000", CultureInfo.InvariantCulture);
            string lon = place.Longitude.ToString("0.000000", CultureInfo.InvariantCulture);
            Process.Start(string.Format("https://www.openstreetmap.org/?mlat={0}&mlon={1}#map=14/{0}/{1}", lat, lon));
        }
    }
}
