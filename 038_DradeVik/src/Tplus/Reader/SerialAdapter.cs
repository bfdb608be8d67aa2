/*
 * Downloads data from a vehicle unit over a serial port on a thread-pool thread and hands the
 * collected bytes to subscribers through events. BeginDownload claims a single-run flag and queues
 * DownloadThread. DownloadThread runs GetData, then raises OnCompleted with the three buffers and
 * with file names chosen by GetVUFilename. GetData may read the driver card first, then probes the
 * interface version to pick the data generation and reads the overview, falling back to Gen1. It
 * then rewrites the requested TRTP list for that generation and reads each TRTP, or each day of
 * activities, into the main or S-file buffer. The buffers, the activity range and OverviewData are
 * instance state, and GetData resets them at the start of each run.
 */
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Tplus.VUSerial;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using DradeVik.Tplus.Utils;
using TachoPlus.Parser;
using TachoPlus.Parser.Nodes.TREP;
using GaltaFen.DataContract.Settings;

namespace Tplus.Reader
{
    public partial class SerialAdapter
    {
        #region public classes
        /// <summary>
        /// Carries the arguments of BeginDownload to DownloadThread as the single state object that
        /// ThreadPool.QueueUserWorkItem passes on.
        /// </summary>
        private class StartupArgs
        {
            public DateTime FromDate { get; set; }
            public DateTime ToDate { get; set; }
            public bool CompleteDownload { get; set; }
            public List<Trtp> Trtps { get; set; }
            public bool HasSTreps { get; set; }

            public StartupArgs(DateTime fromDate, DateTime toDate, List<Trtp> trtps, bool completeDownload, bool hasSTreps)
            {
                FromDate = fromDate;
                ToDate = toDate;
                Trtps = trtps;
                CompleteDownload = completeDownload;
                HasSTreps = hasSTreps;
            }
        }

        public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
        public delegate void CompletedEventHandler(object sender, CompletedEventArgs e);
        public delegate void OverviewEventHandler(object sender, OverviewEventArgs e);

        #endregion

        #region public enumeration
        /// <summary>
        /// Kind of an OnProgress event. getTrtp picks Error, Unavailable or NotAccepted from the
        /// link's last error, while GetActivities uses only Start, NoData and Success.
        /// </summary>
        public enum ProgressEventType : byte
        {
            /// <summary>
            /// Start Reading the TRTP data
            /// </summary>
            Start = 1,
            /// <summary>
            /// Raised only by GetActivities for a day the unit answers with NrDataNotAvailable;
            /// that day is skipped and the loop goes on to the next day.
            /// </summary>
            NoData = 2,
            /// <summary>
            /// Success reading TRTP
            /// </summary>
            Success = 3,
            /// <summary>
            /// Unavailable/False
            /// </summary>
            Unavailable = 4,
            /// <summary>
            /// not Accepted
            /// </summary>
            NotAccepted = 5,
            /// <summary>
            /// unspecified Error
            /// </summary>
            Error = 6,
        }

        /// <summary>
        /// Outcome passed in CompletedEventArgs. DownloadThread picks Success when GetData returns
        /// true. Otherwise it picks Partial, unless an exception was thrown with neither an
        /// overview nor a driver card obtained, which gives Failed.
        /// </summary>
        public enum CompletedResult : byte
        {
            Failed = 1,
            Partial = 2,
            Success = 3
        }
        #endregion

        #region public eventArgs
        public class ProgressEventArgs : EventArgs
        {
            public ProgressEventType type { get; private set; }
            public Trtp trtp { get; private set; }
            /// <summary>
            /// Holds the day being read for activity events and DateTime.MinValue for whole-TRTP
            /// reads from getTrtp.
            /// </summary>
            public DateTime activityDate { get; private set; }
            /// <summary>
            /// Set only on the result event of getTrtp, from the link's last error; Start events
            /// and activity events leave it at its default.
            /// </summary>
            public LinkError LastError { get; set; }
            public ProgressEventArgs(ProgressEventType type, Trtp trtp, DateTime activityDate)
            {
                this.type = type;
                this.trtp = trtp;
                this.activityDate = activityDate;
            }
        }

        /// <summary>
        /// Overview values of the unit. GetActivities uses MinActivityDate and MaxActivityDate as
        /// the bounds of any day range, and LastActivityDownloadDate as the start of an incremental
        /// range.
        /// </summary>
        public class OverviewEventArgs : EventArgs
        {
            public string VehicleId { get; private set; }
            public DateTime MinActivityDate { get; private set; }
            public DateTime MaxActivityDate { get; private set; }
            public DateTime LastActivityDownloadDate { get; private set; }
            public ITrepX1 TrepOverview { set; get; }

            public OverviewEventArgs(string vehicleId, DateTime minActivityDate, DateTime maxActivityDate, DateTime lastActivityDownloadDate, ITrepX1 trepOverview)
            {
                VehicleId = vehicleId;
                MinActivityDate = minActivityDate;
                MaxActivityDate = maxActivityDate;
                LastActivityDownloadDate = lastActivityDownloadDate;
                TrepOverview = trepOverview;
            }
        }

        /// <summary>
        /// Result of one run, passed to OnCompleted. The streams are the instances this run wrote
        /// to, handed over with their positions where the download left them, so a reader should
        /// seek to the start or use ToArray.
        /// </summary>
        public class CompletedEventArgs : EventArgs
        {
            public CompletedResult Result { get; private set; }
            public string VehicleUnitFilename { get; private set; }
            public string CardFilename { get; private set; }
            public string SFileFilename { get; private set; }
            public MemoryStream MainBuffer { get; private set; }
            public MemoryStream CardBuffer { get; private set; }
            public MemoryStream SfileBuffer { get; private set; }
            public Exception DownloadException { get; private set; }
            public Boolean DriverCardSuccessfullyDownloaded { set; get; }
            /// <summary>
            /// True when the requested list held any activity TRTP. The list is checked after
            /// RebuildTrtpList has rewritten it, which is why all three generation variants are
            /// tested.
            /// </summary>
            public Boolean HasMainBufferActivities { set; get; }

            public CompletedEventArgs(CompletedResult result, MemoryStream mainBuffer, MemoryStream cardBuffer, MemoryStream sfileBuffer, string vehicleUnitFilename, string cardFilename, string sfileName, Exception downloadException)
            {
                Result = result;
                MainBuffer = mainBuffer;
                CardBuffer = cardBuffer;
                SfileBuffer = sfileBuffer;
                VehicleUnitFilename = vehicleUnitFilename;
                CardFilename = cardFilename;
                SFileFilename = sfileName;
                DownloadException = downloadException;
            }
        }

        /// <summary>
        /// Driver name and date range of a downloaded card; GetCard fills CardDriverName from the
        /// parsed buffer name and CardDataRange from the parsed date range.
        /// </summary>
        public class DriverCardInfo
        {
            public DateTime MinActivityDate { get; private set; }
            public DateTime MaxActivityDate { get; private set; }
            public string CardDriverName { set; get; }
            public string CardDataRange { set; get; }

            public DriverCardInfo(String cardDriverName)
            {
                CardDriverName = cardDriverName;
            }
        }
        #endregion

        private Log _log;
        private MemoryStream _driverCardBuffer;
        private String _cardFilename;
        private MemoryStream _mainBuffer;
        private MemoryStream _sfileBuffer;
        /// <summary>
        /// Holds 0 when idle and 1 while a run is queued or executing; it is changed only with
        /// Interlocked.Exchange in BeginDownload and at the end of DownloadThread.
        /// </summary>
        private int _downloadRunning;
        /// <summary>
        /// First and last day read by GetActivities, set only when its day loop finishes. While
        /// either is still MinValue, the fallback main file name gets no date range.
        /// </summary>
        private DateTime _firstActivity = DateTime.MinValue;
        private DateTime _lastActivity = DateTime.MinValue;
        /// <summary>
        /// Cleared at the start of each GetData. GetVUFilename, GetActivities and the
        /// Partial/Failed choice in DownloadThread all depend on whether it is set.
        /// </summary>
        public OverviewEventArgs OverviewData { get; set; }

        public DriverCardInfo DriverCardInfoData { get; set; }


        /// <summary>
        /// Called from GetCard on the download's pool thread after the card has been parsed, before
        /// any vehicle-unit data is read.
        /// </summary>
        public Action<DriverCardInfo> OnDriverCardInfoAvailable { get; set; }

        /// <summary>
        /// Serial transfer object for the port given to the constructor; GetData sets its Gen
        /// before the overview read and closes it when done.
        /// </summary>
        public VUDataTransfer Server { get; private set; }

        #region constructor
        /// <summary>
        /// Creates the transfer object for the named port and empty buffers; GetData replaces these
        /// buffers with new ones on every run.
        /// </summary>
        public SerialAdapter(String port)
        {
            _log = new DradeVik.Tplus.Logger.Log(this);
            Server = new VUDataTransfer(port);
            _mainBuffer = new MemoryStream();
            _driverCardBuffer = new MemoryStream();
            _sfileBuffer = new MemoryStream();
            _downloadRunning = 0;
            OverviewData = null;
            DriverCardInfoData = null;
        }
        #endregion

        public bool Close()
        {
            return this.Server.Close();
        }
        public void Abort()
        {
            this.Server.Abort();
        }

        #region download
        /// <summary>
        /// Passes both dates as DateTime.MinValue and completeDownload as false, so GetActivities
        /// reads from the overview's LastActivityDownloadDate up to MaxActivityDate.
        /// </summary>
        public void BeginDownload(List<Trtp> trtps, Boolean hasSTreps)
        {
            BeginDownload(DateTime.MinValue, DateTime.MinValue, trtps, false, hasSTreps);
        }

        public void BeginDownload(DateTime fromDate, DateTime toDate, List<Trtp> trtps, bool completeDownload, Boolean hasSTreps)
        {
            // Only one download may run at a time; the flag is cleared again at the end of
            // DownloadThread, so a second BeginDownload while one is running throws here, to its
            // caller, instead of sharing the buffers.
            if (Interlocked.Exchange(ref _downloadRunning, 1) == 1)
                throw new ApplicationException("A Download is already running");
            // The list is passed by reference, so RebuildTrtpList later rewrites the caller's list
            // in place. OnProgress, OnCompleted and OnDriverCardInfoAvailable are raised on this
            // pool thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadThread), new StartupArgs(fromDate, toDate, trtps, completeDownload, hasSTreps));
        }

        /// <summary>
        /// Chooses the file name for the main or S-file buffer. It returns "noData" when there is
        /// no overview and "empty" when the chosen buffer has no bytes, checked in that order;
        /// otherwise it parses the buffer and asks the scan result for its export name.
        /// </summary>
        private string GetVUFilename(bool isSfile = false)
        {
            string name;
            if (OverviewData == null) return "noData";
            MemoryStream sourceBuffer = isSfile ? _sfileBuffer : _mainBuffer;
            if (sourceBuffer == null || sourceBuffer.Length < 1) return "empty";
            try
            {
                ParserSettings pset = new ParserSettings();
                // Turns off CutFileOnError and the exception for missing required nodes, so an
                // incomplete download can still be parsed for a name.
                pset.CutFileOnError = false;
                pset.ThrowExceptionIfRequiredNodesAreMissing = false;
                DataParser parser = new DataParser(sourceBuffer, pset);
                DTCOScanner scanner = new DTCOScanner();
                ScanData scanData = scanner.ParseData(parser);
                name = scanData.GetExportName(ScanData.CountrySpec.TachoPlus);
            }
            catch {
                // Any parse failure falls back to a name built from the current local time and the
                // vehicle id passed through FileUtils.GetSafeFilename with "_". For example, at
                // 14:05 an S-file becomes S_<yyyyMMdd>_1405_<id>.DDD.
                string pAfter = FileUtils.GetSafeFilename(OverviewData.VehicleId, "_");
                if (isSfile) name = string.Format("S_{0:yyyyMMdd_HHmm}_{1}.DDD", DateTime.Now, pAfter);
                else {
                    // M_yyyyMMdd_HHmm_<pAfter>_yyyy-MM-dd_yyyy-MM-dd.DDD (fromDate_toDate)
                    if (_firstActivity != DateTime.MinValue && _lastActivity != DateTime.MinValue)
                        pAfter += string.Format("_{0:yyyy-MM-dd}_{1:yyyy-MM-dd}", _firstActivity, _lastActivity);
                    name = string.Format("M_{0:yyyyMMdd_HHmm}_{1}.DDD", DateTime.Now, pAfter);
                }
            }
            return name;
        }

        private string GetSfileFileName()
        {
            return GetVUFilename(true);
        }

        /// <summary>
        /// Runs on a pool thread. Any exception from GetData is caught and logged here, so the run
        /// still ends with OnCompleted. The single-run flag is cleared only after the OnCompleted
        /// handlers return.
        /// </summary>
        private void DownloadThread(object args)
        {
            Boolean success, driverSuccess;
            Exception dataException = null;
            StartupArgs data = (StartupArgs)args;
            try
            {
                success = GetData(data.FromDate, data.ToDate, data.Trtps, data.CompleteDownload, data.HasSTreps, out driverSuccess);
            }
            catch (Exception e)
            {
                dataException = e;
                driverSuccess = false;
                success = false;
                this._log.Error("Exception: "+e.Message + " stackTrace " + e.StackTrace);
            }
            // The card file name set by GetCard is used only when the card read succeeded in this
            // run; otherwise the fixed name "CardError.DDD" is used.
            String name = driverSuccess ? this._cardFilename : "CardError.DDD";
            if (success)
            {
                CompletedResult result = CompletedResult.Success;
                // Both names come from parsing the buffers, with the fallback names of
                // GetVUFilename when parsing fails.
                String vuName = GetVUFilename();
                String sfileName = GetSfileFileName();
                var d = new CompletedEventArgs(result, _mainBuffer, _driverCardBuffer, _sfileBuffer, vuName, name, sfileName, null);
                d.DriverCardSuccessfullyDownloaded = driverSuccess;
                d.HasMainBufferActivities = data.Trtps.Contains(Trtp.Activities) || data.Trtps.Contains(Trtp.ActivitiesGen2) || data.Trtps.Contains(Trtp.ActivitiesGen2V2);
                OnCompleted?.Invoke(this, d);
            }
            else
            {
                CompletedResult result = CompletedResult.Failed;
                // If GetData returns false with no exception, for example because an activity read
                // failed, the result is Partial. An exception thrown before the overview was read,
                // with no card read, gives Failed. An exception thrown after a card was read still
                // gives Partial.
                if (dataException == null || OverviewData != null || driverSuccess) result = CompletedResult.Partial;
                // On failure the VU and S-file names are fixed error names, but the buffers are
                // still passed with whatever was read.
                var d = new CompletedEventArgs(result, _mainBuffer, _driverCardBuffer, _sfileBuffer, "VuError.DDD", name, "SFileError.DDD", dataException);
                d.DriverCardSuccessfullyDownloaded = driverSuccess;
                d.HasMainBufferActivities = data.Trtps.Contains(Trtp.Activities) || data.Trtps.Contains(Trtp.ActivitiesGen2) || data.Trtps.Contains(Trtp.ActivitiesGen2V2);
                OnCompleted?.Invoke(this, d);
            }
            Interlocked.Exchange(ref _downloadRunning, 0);
        }

        /// <summary>
        /// Performs one complete download and returns whether all reads other than S-file reads
        /// succeeded; driverCardDownloaded reports the card read separately.
        /// </summary>
        private bool GetData(DateTime fromDate, DateTime toDate, List<Trtp> trtps, bool completeDownload, bool hasSTreps, out Boolean driverCardDownloaded)
        {
            // Reset per run so that file names, overview state and data never carry over from an
            // earlier download; the earlier run's buffers stay with its CompletedEventArgs.
            _mainBuffer = new MemoryStream();
            _driverCardBuffer = new MemoryStream();
            _sfileBuffer = new MemoryStream();
            _firstActivity = DateTime.MinValue;
            _lastActivity = DateTime.MinValue;
            OverviewData = null;
            DriverCardInfoData = null;
            bool buffersSuccessful = true;
            driverCardDownloaded = false;


            if (trtps.Contains(Trtp.CardDownload))
            {
                // The card is read before any vehicle-unit request. A request of only CardDownload
                // ends here with the card result, without probing the unit or reading an overview.
                driverCardDownloaded = GetCard();
                if (trtps.Count == 1)
                {
                    return driverCardDownloaded;
                } 
                // continue to get the other trtps
            }
            LinkError le;

            Trtp overviewTrtp;

            // Whether the interface-version request succeeds decides the starting generation: any
            // answer means Gen2V2, no answer means Gen2.
            Boolean downloadingGen2 = GetDownloadInterfaceVersion(out LinkError linkError);
            if (downloadingGen2)
            {
                overviewTrtp = Trtp.OverviewGen2V2;
                Server.Gen = DataStructureVersion.Gen2V2;
            }
            else
            {
                overviewTrtp = Trtp.OverviewGen2;
                Server.Gen = DataStructureVersion.Gen2;
            }
            Boolean overViewSuccessfulDownloaded;
            // Tries the overview at most twice. If the Gen2 or Gen2V2 request is refused with
            // NrSubfunctionNotSupported or NrConditionsOrSequenceError, Server.Gen drops to Gen1
            // and the plain Overview is tried once. After that overviewTrtp is Overview, so any
            // further failure leaves the loop.
            do
            {
                overViewSuccessfulDownloaded = GetOverview(out le, overviewTrtp);
                if (overViewSuccessfulDownloaded) break;
                if (overviewTrtp != Trtp.Overview && (le == LinkError.NrSubfunctionNotSupported || le == LinkError.NrConditionsOrSequenceError))
                {
                    Server.Gen = DataStructureVersion.Gen1;
                    overviewTrtp = Trtp.Overview;
                    this._log.Info("Trying Gen1 Overview");
                }
                else break;
            } while (true);
            // Without an overview nothing else is read: the port is closed and false is returned,
            // while driverCardDownloaded keeps any card result.
            if (!overViewSuccessfulDownloaded)
            {
                Server.Close();
                return false;
            }

            // Server.Gen now holds the generation the overview succeeded with, so every requested
            // TRTP is switched to that generation's variant before reading.
            RebuildTrtpList(trtps, Server.Gen);
            if (hasSTreps)
            {
                // MemoryStream.WriteTo copies the whole content of _mainBuffer, which this run
                // started empty, so the S-file buffer begins with the bytes read up to and
                // including the overview step.
                _mainBuffer.WriteTo(_sfileBuffer);
            }

            // now download the configured TRTPs
            foreach (Trtp trtp in trtps)
            {
                // Activity and main TRTP reads set buffersSuccessful and stop the loop at the
                // first failure. STrep reads go to the S-file buffer, and their failures neither
                // stop the loop nor change the result. The remaining listed TRTPs are skipped
                // here.
                switch (trtp)
                {
                    case Trtp.Activities:
                    case Trtp.ActivitiesGen2:
                    case Trtp.ActivitiesGen2V2:
                        buffersSuccessful = GetActivities(fromDate, toDate, completeDownload);
                        break;
                    case Trtp.TechnicalData:
                    case Trtp.DetailedSpeed:
                    case Trtp.EventFaults:
                    case Trtp.TechnicalDataGen2:
                    case Trtp.DetailedSpeedGen2:
                    case Trtp.EventFaultsGen2:
                    case Trtp.TechnicalDataGen2V2:
                    case Trtp.EventFaultsGen2V2:
                        buffersSuccessful = getTrtp(trtp, _mainBuffer, out le);
                        break;
                    case Trtp.STrep11:
                    case Trtp.STrep12:
                    case Trtp.STrep13:
                    case Trtp.STrep14:
                    case Trtp.STrep15:
                    case Trtp.STrep16:
                    case Trtp.STrep17:
                    case Trtp.STrep18:
                    case Trtp.STrep19:
                    case Trtp.STrep1A:
                    case Trtp.STrep1B:
                    case Trtp.STrep1C:
                        getTrtp(trtp, _sfileBuffer, out le); // ignore the error
                        break;
                    case Trtp.Overview:
                    case Trtp.CardDownload:
                    case Trtp.DownloadInterfaceVersion:
                    case Trtp.IdReq:
                    case Trtp.OperationalDataRequestI:
                    case Trtp.OperationalPhase1DataRequest:
                    case Trtp.OperationalPhase2DataRequest:
                    case Trtp.OperationalPhase3DataRequest:
                    case Trtp.VuVersionReq:
                    case Trtp.UserDataRequestI:
                    case Trtp.GNSSPlaceFileRecord:
                    case Trtp.DevicePairedCard:
                    case Trtp.GNSSPlaceCardRecord:
                    case Trtp.DevicePairingInfoFilesV2Card:
                    case Trtp.OverviewGen2:
                    case Trtp.OverviewGen2V2:
                    case Trtp.Gen2V2Request:
                        break;
                }
                if (!buffersSuccessful) break;
            }
            Server.Close();
            return buffersSuccessful;
        }

        /// <summary>
        /// Reads the driver card TRTP into _driverCardBuffer and, on success, parses it with
        /// default settings to set _cardFilename and DriverCardInfoData and to notify
        /// OnDriverCardInfoAvailable. A parse exception propagates through GetData to
        /// DownloadThread, which then reports the run with no card.
        /// </summary>
        private Boolean GetCard()
        {
            bool buffersSuccessful;
            // the drivercard
            buffersSuccessful = getTrtp(Trtp.CardDownload, _driverCardBuffer,out LinkError linkError);
            if (!buffersSuccessful)
            {
                return buffersSuccessful;
            }
            this._log.Info("Parsing card data");
            DataParser parser=new DataParser(_driverCardBuffer);
            DTCOScanner scanner = new DTCOScanner();
            ScanData cardScanData = scanner.ParseData(parser);
            cardScanData.GetExportName(ScanData.CountrySpec.TachoPlus);
            this._cardFilename = cardScanData.GetExportName(ScanData.CountrySpec.TachoPlus);
            DriverCardInfoData = new DriverCardInfo(cardScanData.BufferName);
            DriverCardInfoData.CardDataRange = cardScanData.GetDateRange();
            this._log.Info("Card " + DriverCardInfoData.CardDriverName+ " Acivity Data Range: " + DriverCardInfoData.CardDataRange);

            OnDriverCardInfoAvailable?.Invoke(DriverCardInfoData);
            return buffersSuccessful;
        }

        /// <summary>
        /// Requests the download interface version into a throwaway stream; only whether any bytes
        /// came back matters, and true selects the Gen2V2 path in GetData.
        /// </summary>
        private Boolean GetDownloadInterfaceVersion(out LinkError linkError)
        {
            // test if we can get 2.1 version
            using (MemoryStream x = new MemoryStream())
            {
                bool buffersSuccessful = getTrtp(Trtp.DownloadInterfaceVersion, x, out linkError);
                if (!buffersSuccessful)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads one TRTP into buffer at its current position. It reports the read on OnProgress as
        /// a Start event followed by a result event that carries the link's last error.
        /// </summary>
        private bool getTrtp(Trtp trtp, MemoryStream buffer, out LinkError linkError)
        {
            var evntarg = new ProgressEventArgs(ProgressEventType.Start, trtp, DateTime.MinValue);
            OnProgress?.Invoke(this, evntarg);

            this._log.Info2("Reading {0} from VU", trtp);
            long s = buffer.Position;
            int a = Server.Read(buffer, trtp, out linkError);
            this._log.Info2("got {0} bytes {1} from VU", a, trtp);
            ProgressEventType type = ProgressEventType.Success;
            Boolean success = true;
            // A read that returns no bytes rewinds the stream position to where this read began,
            // so the next read writes from there. The link error picks the event type; any error
            // not listed keeps the initial type, while the method still returns false.
            if (a < 1)
            {
                success = false;
                buffer.Seek(s, SeekOrigin.Begin);
                switch (Server.Link.LastError)
                {
                    case LinkError.ReadTimeout:
                    case LinkError.NrGeneralReject:
                    case LinkError.Internal:
                    case LinkError.Unexpected:
                    case LinkError.InvalidMessagesCountInBuffer:
                    case LinkError.Break:
                    case LinkError.DataTransmitFailed:
                    case LinkError.CRCError:
                    case LinkError.OtherAnswer:
                    case LinkError.SerialPortError:
                    case LinkError.SecondWriteFeedbackFailed:
                    case LinkError.Error:
                    case LinkError.ResponseHeaderError:
                        type = ProgressEventType.Error;
                        break;
                    case LinkError.NrDataNotAvailable:
                    case LinkError.NoData:
                    case LinkError.NrSubfunctionNotSupported:
                        type = ProgressEventType.Unavailable;
                        break;

                    case LinkError.NrUploadNotAccepted:
                        type = ProgressEventType.NotAccepted;
                        break;

                    default:
                        break;
                }
            }
            var ax = new ProgressEventArgs(type, trtp, DateTime.MinValue);
            ax.LastError = Server.Link.LastError;
            OnProgress?.Invoke(this, ax);
            return success;
        }

        /// <summary>
        /// Reads activity data one day at a time into _mainBuffer. It needs OverviewData to be set,
        /// since the day range comes from it: completeDownload takes the full overview range, and
        /// both ends are then cut to whole days and clamped to the overview range.
        /// </summary>
        private bool GetActivities(DateTime fromDate, DateTime toDate, bool completeDownload)
        {
            if (completeDownload)
            {
                fromDate = OverviewData.MinActivityDate;
                toDate = OverviewData.MaxActivityDate;
            }
            // Applies only when toDate is still MinValue, as with the date-less BeginDownload
            // overload; it then reads from the last download date up to the newest activity.
            if (toDate == DateTime.MinValue)
            {
                fromDate = OverviewData.LastActivityDownloadDate;
                toDate = OverviewData.MaxActivityDate;
            }
            // Suppose the last download was on day 5 at 14:30 and MaxActivityDate is on day 10.
            // Then fromDate becomes day 5 at 00:00 and toDate day 10, so six days are read. If
            // fromDate ends after toDate, the loop reads nothing and returns true.
            fromDate = fromDate.Date;
            if (fromDate < OverviewData.MinActivityDate)
            {
                fromDate = OverviewData.MinActivityDate;
            }
            toDate = toDate.Date;
            if (toDate > OverviewData.MaxActivityDate)
            {
                toDate = OverviewData.MaxActivityDate;
            }
            for (DateTime currDate = fromDate; currDate <= toDate; currDate = currDate.AddDays(1d))
            {
                _log.Info2("Reading activity for Day {0}", currDate.ToShortDateString());
                var evntarg = new ProgressEventArgs(ProgressEventType.Start, Trtp.Activities, currDate);
                OnProgress?.Invoke(this, evntarg);
                long startPos = _mainBuffer.Position;
                int fillCount = Server.Read(_mainBuffer, currDate);
                this._log.Info("got {0} bytes Activity for {1} from VU", fillCount, currDate.ToShortDateString());
                // A day with no bytes rewinds the stream. NrDataNotAvailable only skips that day,
                // while any other link error ends the whole activity read with false and leaves
                // _firstActivity and _lastActivity unset.
                if (fillCount < 1)
                {
                    _mainBuffer.Seek(startPos, SeekOrigin.Begin);
                    if (Server.Link.LastError == LinkError.NrDataNotAvailable)
                    {
                        // signalize noData and continue
                        var noEvt = new ProgressEventArgs(ProgressEventType.NoData, Trtp.Activities, currDate);
                        OnProgress?.Invoke(this, noEvt);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    var evnt = new ProgressEventArgs(ProgressEventType.Success, Trtp.Activities, currDate);
                    OnProgress?.Invoke(this, evnt);
                }
            }
            // Recorded only after every day was handled, for use in the fallback main file name.
            _firstActivity = fromDate;
            _lastActivity = toDate;
            return true;
        }

        /// <summary>
        /// Rewrites each list entry in place to the variant for the given generation. For example,
        /// [Activities, TechnicalData] with Gen2V2 becomes [ActivitiesGen2V2, TechnicalDataGen2V2];
        /// entries without a case, such as STreps, are kept.
        /// </summary>
        private void RebuildTrtpList(List<Trtp> trtps, DataStructureVersion gen)
        {
            for (int i = 0; i < trtps.Count; i++)
            {
                Trtp source = trtps[i];
                switch (source)
                {
                    case Trtp.Overview:
                        if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.OverviewGen2;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.OverviewGen2V2;
                        }
                        break;
                    case Trtp.OverviewGen2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.Overview;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.OverviewGen2V2;
                        }
                        break;
                    case Trtp.OverviewGen2V2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.Overview;
                        }
                        else if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.OverviewGen2;
                        }
                        break;
                    case Trtp.Activities:
                        if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.ActivitiesGen2;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.ActivitiesGen2V2;
                        }
                        break;
                    case Trtp.ActivitiesGen2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.Activities;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.ActivitiesGen2V2;
                        }
                        break;
                    case Trtp.ActivitiesGen2V2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.Activities;
                        }
                        else if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.ActivitiesGen2;
                        }
                        break;
                    case Trtp.TechnicalData:
                        if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.TechnicalDataGen2;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.TechnicalDataGen2V2;
                        }
                        break;
                    case Trtp.TechnicalDataGen2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.TechnicalData;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.TechnicalDataGen2V2;
                        }
                        break;
                    case Trtp.TechnicalDataGen2V2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.TechnicalData;
                        }
                        else if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.TechnicalDataGen2;
                        }
                        break;
                    // DetailedSpeed has only two variants, so both Gen2 and Gen2V2 map to
                    // DetailedSpeedGen2.
                    case Trtp.DetailedSpeed:
                        if (gen != DataStructureVersion.Gen1)
                        {
                            source = Trtp.DetailedSpeedGen2;
                        }
                        break;
                    case Trtp.DetailedSpeedGen2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.DetailedSpeed;
                        }
                        break;
                    case Trtp.EventFaults:
                        if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.EventFaultsGen2;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.EventFaultsGen2V2;
                        }
                        break;
                    case Trtp.EventFaultsGen2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.EventFaults;
                        }
                        else if (gen == DataStructureVersion.Gen2V2)
                        {
                            source = Trtp.EventFaultsGen2V2;
                        }
                        break;
                    case Trtp.EventFaultsGen2V2:
                        if (gen == DataStructureVersion.Gen1)
                        {
                            source = Trtp.EventFaults;
                        }
                        else if (gen == DataStructureVersion.Gen2)
                        {
                            source = Trtp.EventFaultsGen2;
                        }
                        break;
                    case Trtp.CardDownload:
                        break;
                    case Trtp.Gen2V2Request:
                        break;
                }
                trtps[i] = source;
            }
        }
        #endregion

        /// <summary>
        /// Raised for each TRTP read and, for activities, for each day, from the pool thread that
        /// runs the download.
        /// </summary>
        public event ProgressEventHandler OnProgress;
        /// <summary>
        /// Raised by DownloadThread at the end of each run with Success, Partial or Failed.
        /// </summary>
        public event CompletedEventHandler OnCompleted;
        public event OverviewEventHandler OnOverviewAvailable;
    }
}
