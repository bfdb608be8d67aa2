/*
 * Owns the process's one card connection and sends every APDU through it. Card insertion and
 * removal arrive as Galvira CardTerminalManager events, which acquire or drop the card handle
 * and report Active, Error or Wait through SmartcardHandler. Reader plug-in and unplug arrive
 * through WMI device-change watchers, which restart or shut down the manager. The handle in _aCard
 * is shared between these event threads and command callers. Command timing and byte counts are
 * kept for ShowStatistics.
 */
using Galvira.SmartCard;
using System.Runtime.InteropServices;
using DradeVik.Tplus.Logger;
using System;
using System.Management;
using System.Collections.Generic;

namespace TachoPlus.SmartCardApi {
    public delegate void SCardProgressEventHandler(object sender, DradeVik.Tplus.ProgressEventArgs e);

    public class SmartcardServer {
        /// <summary>
        /// Null while no card is acquired. It is volatile because event threads replace it while
        /// other threads send commands.
        /// </summary>
        private volatile CardHandle _aCard = null;

        private Log _log = null;
        private static SmartcardServer _theOneSmartcardServer = null;
        private int _startTime;
        private int _cmdTime;
        private int _cmdBytes;
        private int _totalTime;
        private int _totalBytes;
        /// <summary>
        /// Starts false even when a reader is attached at startup, so the first device arrival with
        /// a reader present restarts the manager.
        /// </summary>
        private bool _isDevicePresent = false;

        public event Action CardRemoved;

        /// <summary>
        /// Any exception in this constructor makes getInstance return null.
        /// </summary>
        private SmartcardServer() {
            _log = new Log(this);
            ResetStatistics();
            CardTerminalManager.Singleton.CardInsertedEvent += new CardTerminalEventHandler(InsertedEvent);
            CardTerminalManager.Singleton.CardRemovedEvent += new CardTerminalEventHandler(RemovedEvent);

            try
            {
                StartupCardTerminalManager();
            }
            catch
            {
                // getInstance drops this instance: it must not stay on the manager's card events.
                CardTerminalManager.Singleton.CardInsertedEvent -= new CardTerminalEventHandler(InsertedEvent);
                CardTerminalManager.Singleton.CardRemovedEvent -= new CardTerminalEventHandler(RemovedEvent);
                throw;
            }
            var slotCount = CardTerminalManager.Singleton.SlotCount;
            try
            {
                InitCardTerminalWatch();
            }
            catch (NotImplementedException)
            {
                // No WMI (Mono): the readers present at the start are used; a reader plugged in later is not seen.
                _log.Warning("no reader plug watch (WMI)");
            }
        }

        private void InitCardTerminalWatch() // http://stackoverflow.com/questions/201349/c-sharp-event-handler-for-when-a-usb-device-is-inserted
        {
            // WMI EventType 2 is device arrival and 3 is removal. Both fire for any device, so the
            // handlers re-query the device list each time.
            var insertWatcher = new ManagementEventWatcher(
                new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 2"));
            insertWatcher.EventArrived += DeviceInsertedEvent;
            insertWatcher.Start();

            //For removal of USB               
            var removeWatcher = new ManagementEventWatcher(
                new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent WHERE EventType = 3"));
            removeWatcher.EventArrived += DeviceRemovedEvent;
            removeWatcher.Start();
        }

        private void DeviceInsertedEvent(object sender, EventArrivedEventArgs e)
        {
            var usbSmartCardReaders = GetUsbSmartCardReaders();
            // Restarts the manager only on the change from no matching device to at least one, so
            // unrelated devices arriving later do nothing.
            if (!_isDevicePresent && usbSmartCardReaders.Count > 0)
            {
                _isDevicePresent = true;
                StartupCardTerminalManager();
            }
        }

        private void DeviceRemovedEvent(object sender, EventArrivedEventArgs e)
        {
            var usbSmartCardReaders = GetUsbSmartCardReaders();
            // Shuts the manager down only when the last matching device has gone.
            if (_isDevicePresent && usbSmartCardReaders.Count == 0)
            {
                _isDevicePresent = false;
                if (CardTerminalManager.Singleton.StartedUp)
                {
                    CardTerminalManager.Singleton.Shutdown();
                }
            }
        }

        public static IList<ManagementBaseObject> GetUsbSmartCardReaders()
        {
            return GetUsbDevices("50dd5230-ba8a-11d1-bf5d-0000f805f530");
        }

        public static IList<ManagementBaseObject> GetUsbDevices(string classId)
        {
            var devices = new List<ManagementBaseObject>();
            // Enumerating the results can itself raise ManagementException. On that error the
            // manager is shut down and the devices gathered so far are returned.
            ManagementObjectCollection searcher = QueryMi("Select * from Win32_PnPEntity where ClassGuid = '{" + classId + "}'");
            try
            {
                foreach (ManagementBaseObject quObj in searcher)
                {
                    devices.Add(quObj);
                }
            }
            catch (ManagementException)
            {
                if (CardTerminalManager.Singleton.StartedUp)
                {
                    CardTerminalManager.Singleton.Shutdown();
                }
            }
            return devices;
        }

        public static ManagementObjectCollection QueryMi(string query)
        {
            ManagementObjectSearcher scanSearch = new ManagementObjectSearcher(query);
            ManagementObjectCollection mCollection = scanSearch.Get();
            scanSearch.Dispose();
            return mCollection;
        }
        public bool StartupCardTerminalManager()
        {
            try
            {
                // A running manager is always shut down first, so calling this also restarts it.
                // Returns true only when Startup reports a positive count.
                if (CardTerminalManager.Singleton.StartedUp)
                {
                    CardTerminalManager.Singleton.Shutdown();
                }
                if (CardTerminalManager.Singleton.Startup(true) > 0)
                    return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        public int CardTerminalSlotCount
        {
            get { return CardTerminalManager.Singleton.SlotCount; }
        }

        public string CurrentCardTerminalName
        {
            get { return _aCard?.Slot?.CardTerminalName ?? ""; }
        }

        public bool HasValidCard()
        {
           return _aCard != null && !_aCard.IsInvalid;
        }

        public void InsertedEvent(Object aSender, CardTerminalEventArgs aEventArgs) {
            // Ignored while a valid card is already held, so a card in another slot is not taken
            // over.
            if (HasValidCard())
               return;
            CardActivationResult aResult = CardActivationResult.CommunicationError;

            // may be called multiple times, because of management system latency
            for (int i = 0; i < 20; i++) // 20 * 100 = 2000 mSec
            {
                try
                {
                    // Each failed try, whether a non-Success result or a swallowed COMException,
                    // is followed by a 100 ms sleep.
                    _aCard = aEventArgs.Slot.AcquireCard(CardTypes.ProcessorCard, out aResult);
                    if (aResult == CardActivationResult.Success) break;
                    Console.WriteLine(" AquireCard failed ({0}): {1}", i, aResult.ToString());
                }
                catch (COMException) { } // PC/SC Error 0x80100016
                System.Threading.Thread.Sleep(100);
            }
            // With no handle after all the tries, nothing is reported.
            if (_aCard == null) return;

            SmartcardHandler.getInstance().Notify(this, new SmartcardEventArgs(this, aEventArgs.Slot.SlotNumber, ScStatus.Active));
        }

        public void RemovedEvent(Object aSender, CardTerminalEventArgs aEventArgs) {
            // Removals in other slots are ignored while the held card is still valid; an invalid
            // card is released whichever slot reports.
            if (_aCard == null || (!_aCard.IsInvalid && _aCard.Slot != aEventArgs.Slot)) return;

            SmartcardHandler handler = SmartcardHandler.getInstance();
            // An invalid card gets an Error notification before the usual Wait, so subscribers see
            // Error, then Wait.
            if (_aCard.IsInvalid) {
               handler.Notify(this, new SmartcardEventArgs(this, aEventArgs.Slot.SlotNumber, ScStatus.Error));
            }
            _aCard.Disconnect();
            _aCard.Dispose();  // Need to cleanup!
            _aCard = null;
            handler.Notify(this, new SmartcardEventArgs(this, aEventArgs.Slot.SlotNumber, ScStatus.Wait));
            // CardRemoved fires after the handle has been cleared.
            if(CardRemoved != null)
            {
                CardRemoved();
            }
        }


        public static SmartcardServer getInstance() {
            // If construction throws, null is returned and the next call tries again.
            if (_theOneSmartcardServer == null) {
                try {
                    _theOneSmartcardServer = new SmartcardServer();
                } catch { return null; }
            }
            return _theOneSmartcardServer;
        }

        public void ResetStatistics() {
            // Resets only the start time and the totals; the last-command figures stay until the
            // next command.
            _startTime = Environment.TickCount;
            _totalTime = 0;
            _totalBytes = 0;
        }

        public bool ResetCard()
        {
            // Returns false when there is no card or when Reset throws; the exception is logged,
            // not rethrown.
            if (_aCard == null)
                return false;
            try
            {
               return _aCard.Reset();
            }
            catch (Exception e)
            {
               _log.Error("SCard Reset failed: {0}", e.Message);
               return false;
            }
        }

        public void DisconnectCard()
        {
            // Disconnects but keeps the handle in _aCard; failures are only logged.
            if (_aCard == null)
                return;
            try
            {
                _aCard.Disconnect();
            }
            catch (Exception e)
            {
                _log.Error("SCard Disconnect failed: {0}", e.Message);
            }
        }

        public string ShowStatistics()
        {
            // Rates are bytes per second, computed as bytes*1000/ms, and 0 when no time was
            // measured. Example: 5000 bytes in 250 ms gives 20000.
            return String.Format("Total: Time(ms) {0} TransferTime {1} Bytes:{2} Rate(/s): {3} | Last: Time(ms): {4} Bytes:{5} Rate: {6}",
                Environment.TickCount - _startTime, _totalTime, _totalBytes, (_totalTime > 0) ? (long)_totalBytes * 1000 / _totalTime : 0,
                _cmdTime, _cmdBytes, (_cmdTime > 0) ? _cmdBytes * 1000 / _cmdTime : 0);
        }

        internal void RegisterWnd(IntPtr handle, int msgid)
        {
            // Sends a command string with no APDU bytes; the handle and message id travel as text
            // arguments.
            Cmd(MakeCmd(ScCmds.System_AddHWndMsg, handle.ToString(), msgid.ToString()));
        }

        internal void ReleaseWnd(IntPtr handle)
        {
            Cmd(MakeCmd(ScCmds.System_DelHWnd, handle.ToString()));
        }

        public string MakeCmd(ScCmds scmd, params String[] args)
        {
            // Turns the enum name into a comma-separated command and appends each argument after a
            // comma. Example: System_DelHWnd with "1234" gives "System,DelHWnd,1234".
            String ret = scmd.ToString().Replace("_", ",");
            foreach (string s in args)
            {
                ret += "," + s;
            }
            return ret;
        }

        public ScCmdRet Cmd(String cmd)
        {
            return Cmd(IntPtr.Zero, cmd, null, false);
        }

        public ScCmdRet Cmd(IntPtr handle, String cmd)
        {
            return Cmd(handle, cmd, null, false);
        }

        public ScCmdRet Cmd(String cmd, byte[] datain, bool isResponseDataObject = false)
        {
            return Cmd(IntPtr.Zero, cmd, datain, isResponseDataObject);
        }

        public ScCmdRet Cmd(IntPtr handle, String cmd, byte[] datain, bool isResponseDataObject = false)
        {
            ScCmdRet ret = UnthrowCmd(handle, cmd, datain, isResponseDataObject);
            // A non-zero Retval, which UnthrowCmd leaves at -1 when there is no usable card,
            // becomes an ApplicationException. The message appends the text returned by a second
            // call that sends System,ConvertErrCode and the code along the same path.
            if (ret.Retval != 0)
            {
                String msg = UnthrowCmd(handle, "System,ConvertErrCode," + ret.Retval, null, isResponseDataObject).ToString();
                msg = "SCardComand Error " + ret.Retval + ": " + msg;
                _log.Error(msg);
                throw new ApplicationException(msg);
            }
            return ret;
        }

        private ScCmdRet UnthrowCmd(IntPtr handle, String cmd, byte[] datain, bool isResponseDataObject)
        {
            // Retval starts at -1 and becomes 0 only after the card has answered, so every early
            // return reports failure, except for a command without APDU bytes. The cmd string and
            // handle are only logged; the APDU comes from datain alone.
            ScCmdRet ret = new ScCmdRet { Retval = -1, IsResponseDataObject = isResponseDataObject };
            _log.Debug2("SCardComand: {0} {1}", handle.ToString(), cmd);
            if (datain != null && datain.Length > 0)
            {
                _log.Debug3(" SCardComand Data: {0}", System.Text.Encoding.Default.GetString(datain));
                _log.Debug3(" SCardComand HexData: {0}", BitConverter.ToString(datain));
            }
            int startCmdTime = Environment.TickCount;
            // A command text without APDU bytes (RegisterWnd, ReleaseWnd, the LED command) has
            // nothing for the card and reaches no reader function.
            if (datain == null || datain.Length == 0)
            {
                ret.Retval = 0;
                return ret;
            }
            if (_aCard == null)
                return ret;
            CardResponseAPDU responseApdu;
            if (_aCard.IsInvalid)
            {
                // A handle that has gone invalid is disconnected, disposed and cleared here too.
                // Later calls then return -1 until a new card is acquired.
                _aCard.Disconnect();
                _aCard.Dispose();  // Need to cleanup!
                _aCard = null;
                return ret;
            }

            responseApdu = _aCard.SendCommand(CardCommandAPDU.ParseBytes(datain));
            ret.Retval = 0;
            ret.SW1 = responseApdu.SW1;
            ret.SW2 = responseApdu.SW2;
            ret.RawData = responseApdu.GetData();

            _cmdTime = Environment.TickCount - startCmdTime;
            // Byte counts use DataLength, so a data object's header is not counted.
            _cmdBytes = ret.DataLength;
            _totalTime += _cmdTime;
            _totalBytes += _cmdBytes;
            _log.Debug2(" SCardComand return value: {0} Time(ms): {1} Rate(/s): {2} Data: {3} ",
                ret.Retval.ToString(), _cmdTime, (_cmdTime > 0) ? _cmdBytes * 1000 / _cmdTime : 0, ret.ToString());
            if (ret.DataLength > 0)
                _log.Debug3(" SCardComand return HexData: {0}", BitConverter.ToString(ret.RawData));
            return ret;
        }
    }
}
