using System;
using Tplus.VUSerial;
using TachoPlus.Parser;
using TachoPlus.Parser.Nodes.TREP;
using GaltaFen.DataContract.Settings;

namespace Tplus.Reader
{
    public partial class SerialAdapter
    {
        /// <summary>
        /// Reads the overview block of the given generation into the main buffer, where it heads the
        /// VU file, and takes the vehicle and the downloadable activity range from it into
        /// OverviewData, which is then reported by OnOverviewAvailable. linkError holds the cause when
        /// the unit gives no overview.
        /// </summary>
        private bool GetOverview(out LinkError linkError, Trtp overviewTrtp)
        {
            if (!getTrtp(overviewTrtp, _mainBuffer, out linkError))
            {
                return false;
            }
            // The overview alone is not a complete VU file, so missing blocks are no error here.
            ParserSettings pset = new ParserSettings();
            pset.CutFileOnError = false;
            pset.ThrowExceptionIfRequiredNodesAreMissing = false;
            DataParser parser = new DataParser(_mainBuffer.ToArray(), pset);
            parser.ProcessData(out bool bufferWasCut);
            ITrepX1 overview = parser.GetTreeRoot()?.VuNode?.TrepX1;
            if (overview == null)
            {
                return false;
            }
            OverviewData = new OverviewEventArgs(overview.VehicleIdentificationNumber?.Trim(),
                overview.VuDownloadablePeriod.MinDownloadableTime.DateValue.Date,
                overview.VuDownloadablePeriod.MaxDownloadableTime.DateValue.Date,
                overview.VuDownloadActivityData.DownloadingTime,
                overview);
            this._log.Info2("Overview of {0}: activities {1:yyyy-MM-dd} to {2:yyyy-MM-dd}", OverviewData.VehicleId, OverviewData.MinActivityDate, OverviewData.MaxActivityDate);
            OnOverviewAvailable?.Invoke(this, OverviewData);
            return true;
        }
    }
}
