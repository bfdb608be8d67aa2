/*
 * Converts identifiers between text and bytes and formats them for display. Raw bytes are shown
 * either as a vehicle registration label or as plain text, and numbered ids are derived from a
 * base string.
 */
using System;
using System.Text;
using DradeVik.Tplus.TachographBaseTypes;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Utils
{
    public static class EventSourceIdentificationUtils
    {
        public static byte[] Convert(string vehicleUnitId)
        {
            // Null or empty input yields an empty array rather than null.
            if (!String.IsNullOrEmpty(vehicleUnitId))
            {
                // this encoding also supports charset codes > 127
                return Encoding.GetEncoding("latin1").GetBytes(vehicleUnitId);
            }
            return new byte[0];
        }

        public static string IdToText(string idString, int dbCodepage)
        {
            // Re-encodes the stored string with the database code page, so the byte overload sees
            // the original byte values.
            return IdToText(Encoding.GetEncoding(dbCodepage).GetBytes(idString));
        }

        public static string IdToText(byte[] id, bool includeNation=true)
        {
            if (id == null || id.Length == 0)
                return "";

            try
            {
                // The first byte is read as a NationNumeric value. When its text sorts after "9",
                // as a member name beginning with a letter does, the bytes go to the
                // registration-label decoder; any exception there falls back to plain text below.
                if (((NationNumeric)id[0]).ToString().CompareTo("9") > 0)
                {
                    return VehicleRegistrationIdentification.GetLabelFromRegistrationIdentification(id, includeNation);
                }
            }
            catch (Exception)
            {
                // ignore conversion error
            }

            return Encoding.Default.GetString(id);
        }
        
        public static string BuildNextIdOfMatric(string matric, string topId)
        {
            if (topId == null)
                return null;

            // A topId equal to matric counts as index 1; otherwise the two digits after the
            // separator are parsed. E.g. matric "AB" and topId "AB.07" give "AB.08", topId "AB"
            // gives "AB.02", and "AB.99" stays "AB.99".
            int idx = topId.Length == matric.Length ? 1 : int.Parse(topId.Substring(matric.Length + 1, 2));
            if (idx < 99)
                idx++;
            return String.Format("{0}.{1:00}", matric, idx);
        }
    }
}
