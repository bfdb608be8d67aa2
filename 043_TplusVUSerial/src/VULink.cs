/*
 * Drives a serial link to a vehicle unit with ISO 14230 style frames made of a format byte, target
 * and source addresses, a length byte, the SID and data, and a one-byte additive checksum. Connect
 * opens the port at 9600 baud, sends the start-communication packet, negotiates the fastest baud
 * rate the VU accepts and starts a diagnostic session. SendCommand goes through ConnectedValid,
 * which reconnects when the link is closed, open or idle longer than T3MAX. SendRawCommand writes
 * a frame after the inter-packet delay and parses the reply into SID plus data, waiting out
 * response-pending replies and trying three times before aborting. Status changes, error changes
 * and throttled byte counts are reported through OnProgress.
 */
using System;
using System.IO.Ports;
using System.Threading;
using DradeVik.Tplus.Logger;

namespace Tplus.VUSerial
{
    /// <summary>
    /// Invoked synchronously from inside the link's own calls, with arguments built from its
    /// counters.
    /// </summary>
    public delegate void progressEventHandler(object sender, ProgressEventArgs e);

    internal interface IVULink
    {
        LinkError LastError { get; }

        event progressEventHandler OnProgress;
    }

    /// <summary>
    ///     Flags for 1. keybyte request start
    /// </summary>
    [Flags]
    internal enum KeyByte1 : byte
    {
        /// <summary>
        /// Bit flags of the first key byte; OneByteHeader and NoOneByteHeader are zero, so
        /// combining them changes nothing.
        /// </summary>
        LengthInFormatByte = 1,
        AddLengthByte = 2,
        NoTgtSrcInHeader = 4,
        TgtSrcInHeader = 8,
        ExtentedTiming = 16,
        NormalTiming = 32,
        OneByteHeader = 0x00,
        NoOneByteHeader = 0x00,
        Start = 0xE9,
        Default = 0xEA
    }

    /// <summary>
    ///     cf. ISO 14230-2
    /// </summary>
    internal enum Fmt : byte
    {
        /// <summary>
        /// The low six bits of a format byte hold the data length; zero there means a separate
        /// length byte follows the addresses.
        /// </summary>
        LenMask = 0x3F,
        NoAdr = 0x00,
        CARB = 0x40, //cf. Chapter 3.2.3
        Adr = 0x80, //cf. Chapter 3.2.4 
        AdrSID = 0x81, //cf. Chapter 3.2.2 
        /// <summary>
        /// Also used as a mask for the top two bits when parsing replies: 0x00 has no addresses,
        /// 0x80 and 0xC0 carry addresses, and 0x40 is rejected.
        /// </summary>
        LogAdr = 0xC0 //cf. Chapter 3.2.5 
    }

    /// <summary>
    ///     cf. ISO 14230-3.
    /// </summary>
    internal enum Sid : byte
    {
        /// <summary>
        /// Each positive response SID is its request SID plus 0x40, for example 0x35 gives 0x75;
        /// VerifyHeader compares the first reply byte with these values.
        /// </summary>
        StartCommunicationRequest = 0x81,
        PositiveResponseStartCommunication = 0xC1,

        StartDiagnosticSessionRequest = 0x10,
        PositiveResponseStartDiagnostic = 0x50,

        LinkControlService = 0x87,
        LinkControlPositiveResponse = 0xC7,

        RequestUpload = 0x35,
        PositiveResponseRequestUpload = 0x75,

        TransferDataRequest = 0x36,
        PositiveResponseTransferData = 0x76,

        RequestTransferExit = 0x37,
        PositiveResponseRequestTransferExit = 0x77,

        StopCommunicationRequest = 0x82,
        PositiveResponseStopCommunication = 0xC2,

        AcknowledgeSubMessage = 0x83,

        /// <summary>
        /// Replies with this SID carry the NRC at data index 2, which VerifyHeader casts to
        /// LinkError.
        /// </summary>
        NegativeResponse = 0x7F
    }

    /// <summary>
    ///     Type of requestable Data
    /// </summary>
    /// <remarks>
    ///     cf. Tachograph - Vehicle Unit Test Suite RAS 540-04a Chapter 2.3.6 and Chapter 3.2.3.1 - Transfer Request
    /// </remarks>
    public enum Trtp : byte
    {
        /// <summary>
        /// Cast to a byte and sent as the first data byte of TransferDataRequest; VUDataTransfer
        /// checks that each TransferData reply echoes it.
        /// </summary>
        DownloadInterfaceVersion = 0x00,
        Overview = 0x01,
        /// <summary>
        /// Read(Stream, DateTime) sends Activities, ActivitiesGen2 or ActivitiesGen2V2 depending on
        /// VUDataTransfer.Gen.
        /// </summary>
        Activities = 0x02,
        EventFaults = 0x03,
        DetailedSpeed = 0x04,
        TechnicalData = 0x05,
        CardDownload = 0x06,

        OverviewGen2 = 0x21,
        ActivitiesGen2 = 0x22,
        EventFaultsGen2 = 0x23,
        DetailedSpeedGen2 = 0x24,
        TechnicalDataGen2 = 0x25,

        OverviewGen2V2 = 0x31,
        ActivitiesGen2V2 = 0x32,
        EventFaultsGen2V2 = 0x33,
        TechnicalDataGen2V2 = 0x35,

        STrep11 = 0x11,
        STrep12 = 0x12,
        STrep13 = 0x13,
        STrep14 = 0x14,
        STrep15 = 0x15,
        STrep16 = 0x16,
        STrep17 = 0x17,
        STrep18 = 0x18,
        STrep19 = 0x19,
        STrep1A = 0x1A,
        STrep1B = 0x1B,
        STrep1C = 0x1C,
        // Codes the reader (038 SerialAdapter) lists among those it never downloads; no TRTP of the
        // regulation stands for them: values of their own, never sent by the reader.
        IdReq = 0x40,
        OperationalDataRequestI = 0x41,
        OperationalPhase1DataRequest = 0x42,
        OperationalPhase2DataRequest = 0x43,
        OperationalPhase3DataRequest = 0x44,
        VuVersionReq = 0x45,
        UserDataRequestI = 0x46,
        GNSSPlaceFileRecord = 0x47,
        DevicePairedCard = 0x48,
        GNSSPlaceCardRecord = 0x49,
        DevicePairingInfoFilesV2Card = 0x4A,
        Gen2V2Request = 0x4B
    }

    public enum VULinkStatus
    {
        /// <summary>
        /// Declaration order matters: Close, Disconnect and IsPortOpen compare statuses with &lt;
        /// and &gt;, so Connected and ReadPending rank above Open.
        /// </summary>
        Closed = 0,
        Open = 1,
        Connected = 2,
        ReadPending = 3
    }

    /// <summary>
    ///     NRC, cf. Tachograph - Vehicle Unit Test Suite RAS 540-04a Appendix D
    /// </summary>
    public enum LinkError : byte
    {
        //No response
        NoError = 0x01,
        /// <summary>
        /// setError logs values up to Info as info and up to Warn as warnings; the implicit members
        /// continue the count, so ReadTimeout is 0x04, SerialPortError 0x08, CommandCollision 0x09,
        /// ResponseHeaderError 0x0A and CRCError 0x0B.
        /// </summary>
        Info = 0x03,
        ReadTimeout,
        Warn = 0x07,
        SerialPortError,

        CommandCollision, //concurrent connection trials
        ResponseHeaderError,
        CRCError,

        Internal = 0x0F,

        /// <summary>
        /// From here on the values match NRC bytes, so casting the byte from a negative response
        /// lands on these names.
        /// </summary>
        NrGeneralReject = 0x10,
        NrServiceNotSupported = 0x11,
        NrSubfunctionNotSupported = 0x12,
        NrIncorrectMessageLength = 0x13,
        NrConditionsOrSequenceError = 0x22,
        NrRequestOutofRange = 0x31,
        NrUploadNotAccepted = 0x50,
        /// <summary>
        /// Not a failure for the reader: innerReadCommandResponse keeps waiting with
        /// pendingReadTimeout when this NRC arrives.
        /// </summary>
        NrResponsePending = 0x78,
        NrDataNotAvailable = 0xFA,
        // Errors the reader (038 SerialAdapter) tells apart with no counterpart above; VULink sets none of
        // them. Values of their own, above Warn (logged as errors), outside the NRCs the test suite names.
        Unexpected = 0xE0,
        InvalidMessagesCountInBuffer = 0xE1,
        Break = 0xE2,
        DataTransmitFailed = 0xE3,
        OtherAnswer = 0xE4,
        SecondWriteFeedbackFailed = 0xE5,
        Error = 0xE6,
        NoData = 0xE7
    }

    public class VULink : IVULink
    {
        //protocol constants
        private const int DATA_BITS = 8;
        private const Parity PARITY = Parity.Even;
        private const StopBits STOPP_BITS = StopBits.One;
        /// <summary>
        /// Requests carry VUADR as target and IDEADR as source, and innerReadCommandResponse
        /// rejects any reply that does not have the two swapped.
        /// </summary>
        private const byte IDEADR = 0xF0; //IDE Tester
        private const byte VUADR = 0xEE; //Vehicle Unit

        private const int MAX_RETRIES = 3;

        private const int MAX_DATA_SIZE = 255;
        /// <summary>
        /// 260 bytes: the longest reply has four header bytes (format, two addresses, extra length
        /// byte), 255 data bytes and the checksum.
        /// </summary>
        private const int BUFFER_SIZE = 4 + MAX_DATA_SIZE + 1; // Format + Addr + MAX_DATA_SIZE + CRC

        private const int BAUDRATE = 9600;

        //ISO 14230-2 Table 77 — Timing parameters values.
        private const int T2MAX = 5000; // t2 ECU should answer within 5ms after recognized end of request
        private const int T3MIN = 10; //t3  at least 10ms wait before send
        private const int T3MAX = 5000; //t3 idle timeout, revert to 'not connected'

        private const int T4MIN = 5; //t4 minimal delay within request. not used

        /// <summary>
        /// Sent raw by Connect; its last byte fits the same additive checksum as the other frames,
        /// since 0x81+0xEE+0xF0+0x81 = 736 and 736 &amp; 0xFF = 0xE0.
        /// </summary>
        private readonly byte[] StartComPacket = { 0x81, VUADR, IDEADR, 0x81, 0xE0 };

        /// <summary>
        /// Sent at the old rate after the VU accepts a new one, and the port is reopened at the new
        /// rate only after this frame has drained.
        /// </summary>
        private readonly byte[] TransitionBaudRate =
            { 0x80, VUADR, IDEADR, 0x03, (byte)Sid.LinkControlService, 0x02, 0x03, 0xED };

        /// <summary>
        /// Negotiation sends the index, not the rate; index 0 is never offered because the loop
        /// stops at 1, which is also 9600.
        /// </summary>
        private readonly int[] VUBaudRates =
            { 9600 /*Default*/, 9600, 19200, 38400, 57600, 115200 /*Max Speed*/ }; //cf. RAS 540-04a Appendix A

        private readonly Log log;

        private readonly string port;
        /// <summary>
        /// Per-byte pause in ms; Open sets it to 0, so frames are written in a single call.
        /// </summary>
        private int byteDelay;
        private int inBytes;
        /// <summary>
        /// Tick count of the last OnProgress call, which throttles setProgressInfo to one event per
        /// 500 ms.
        /// </summary>
        private int lastInfo;
        /// <summary>
        /// Tick count of the last read attempt; it feeds the idle check in ConnectedValid and the
        /// inter-packet wait in WriteDelayed.
        /// </summary>
        private int lastPacketAt;
        private int outBytes;

        private int packetDelay;

        /// <summary>
        /// Read timeout used after a response-pending NRC; Open resets it to T3MAX and
        /// VUDataTransfer raises it after connecting.
        /// </summary>
        private int pendingReadTimeout;
        private VULinkStatus status;

        //transfer progress
        private int startTime;
        public SerialPort Com { get; private set; }

        public LinkError LastError { get; private set; }

        internal int PendingReadTimeout
        {
            get => pendingReadTimeout;
            set => pendingReadTimeout = value;
        }

        public event progressEventHandler OnProgress;

        internal VULink(string port)
        {
            log = new Log(this);
            log.Debug3("Instantiating port: {0}", port);

            this.port = port;
            resetProgressInfo();
            lastPacketAt = Environment.TickCount;
            setStatus(VULinkStatus.Closed);
        }

        internal void Abort()
        {
            // Setting Closed first makes Close skip the Disconnect exchange and just close the
            // port, even while a read is pending.
            setStatus(VULinkStatus.Closed);
            Close();
        }

        /// <summary>
        /// A Connected or ReadPending link is disconnected first; a pending read makes Disconnect
        /// fail, so Close then returns false and leaves the port open.
        /// </summary>
        internal bool Close()
        {
            // Disconnect if communication is active
            if (status > VULinkStatus.Open && !Disconnect())
                return false;

            if (Com != null && Com.IsOpen)
                Com.Close();

            setStatus(VULinkStatus.Closed);
            return true;
        }

        internal bool Disconnect()
        {
            // A reply is still awaited, so a stop request would collide with it.
            if (status == VULinkStatus.ReadPending)
                return false;

            if (status < VULinkStatus.Connected)
                return true;

            // Sent without ConnectedValid, so no reconnect happens just to disconnect; success
            // leaves the port open without a session.
            var response = SendUnconnectedCommand(Sid.StopCommunicationRequest);
            if (!VerifyHeader(response, Sid.PositiveResponseStopCommunication, out _))
                return false;
            setStatus(VULinkStatus.Open);
            return true;
        }


        internal void resetProgressInfo()
        {
            startTime = Environment.TickCount;
            inBytes = 0;
            outBytes = 0;
            LastError = LinkError.NoError;
            // Raises an event with zero elapsed seconds whenever subscribers exist, bypassing the
            // 500 ms throttle.
            OnProgress?.Invoke(this, new ProgressEventArgs(0, inBytes, outBytes, status, LastError));
        }

        /// <summary>
        /// An open port whose status says Closed counts as not open.
        /// </summary>
        public bool IsPortOpen => Com != null && Com.IsOpen && status >= VULinkStatus.Open;

        internal bool Open()
        {
            // Return success, if already connected
            if (IsPortOpen)
                return true;

            // Reset communication parameters tp T3MIN
            byteDelay = 0;
            // Minimum gap in ms between the last received packet and the next write.
            packetDelay = T3MIN;

            pendingReadTimeout = T3MAX; // Response collision avoidance.

            log.Debug3("opening comport");

            // Open serial port.
            try
            {
                // A stale port object is closed and replaced by a new one at 9600 baud, so a rate
                // chosen during an earlier negotiation does not carry over.
                if (Com != null && Com.IsOpen)
                    Com.Close();
                Com = new SerialPort(port, BAUDRATE, PARITY, DATA_BITS, STOPP_BITS);
                Com.WriteTimeout = T3MAX;
                Com.ReadTimeout = pendingReadTimeout;
                Com.Open();
                setStatus(VULinkStatus.Open);
            }
            catch (Exception ex)
            {
                setStatus(VULinkStatus.Closed);
                // Any exception while creating or opening the port becomes SerialPortError, with
                // the exception text in the log.
                setError(LinkError.SerialPortError, $"Port: {ex}");
                return false;
            }

            return true;
        }

        internal bool Connect()
        {
            // Return success, if already connected
            if (IsPortOpen && status == VULinkStatus.Connected)
                return true;

            // Open serial port; a port left open without a session is opened again at 9600 baud.
            if (status == VULinkStatus.Open)
                Com.Close();
            // Closing an Open port without a session first keeps Open from returning early, so the
            // handshake always starts on a freshly opened 9600 baud port.
            if (!Open())
                return false;

            // Send connection initiation
            // Port access negotiation 1 - start port
            var response = SendRawCommand(StartComPacket);
            // The raw send sets Connected on any reply, so a rejected reply is rolled back to Open
            // here; the bytes after the SID are compared literally.
            if (!VerifyHeader(response, Sid.PositiveResponseStartCommunication, out _, 0xEA, 0x8F))
            {
                if (status == VULinkStatus.Connected)
                    setStatus(VULinkStatus.Open);
                return false;
            }

            // The result is not checked: if the VU accepts no rate, the link stays at 9600.
            negotiateLinkParameter();

            // Port access negotiation 2 - diagnostic session
            response = SendUnconnectedCommandWithData(Sid.StartDiagnosticSessionRequest, 0x81);
            // Sent at whatever rate the negotiation left the port on.
            if (!VerifyHeader(response, Sid.PositiveResponseStartDiagnostic, out _, 0x81))
            {
                if (status == VULinkStatus.Connected)
                    setStatus(VULinkStatus.Open);
                return false;
            }

            // Link setup finished successfully.
            setStatus(VULinkStatus.Connected);
            setError(LinkError.NoError, "Connection to VU ready,");
            return true;
        }

        /// <summary>
        /// Both overloads pass ConnectedValid first, which may reconnect; when it fails they return
        /// null and VerifyHeader then reports Internal.
        /// </summary>
        internal byte[] SendCommand(Sid sid)
        {
            if (!ConnectedValid())
                return null;
            return SendUnconnectedCommand(sid);
        }

        internal byte[] SendCommand(Sid sid, params byte[] wdata)
        {
            if (!ConnectedValid())
                return null;
            return SendUnconnectedCommandWithData(sid, wdata);
        }

        /// <returns>
        ///     true if the response carries the expected SID and data,
        ///     false otherwise.
        /// </returns>
        /// <remarks>
        ///     cf. Tachograph - Vehicle Unit Test Suite RAS 540-04a
        ///     Chapter 3.1.3 - Communication to the VU (Byte, Timing & Error Handling)
        ///     Chapter 3.2 Application Layer Structures
        /// </remarks>
        internal bool VerifyHeader(byte[] response, Sid expectedSid, out LinkError errorCode, params byte[] expectedData)
        {
            errorCode = LinkError.NoError;

            if (response == null || response.Length == 0)
            {
                errorCode = LinkError.Internal;
                return false;
            }


            // response holds the SID and data without header or checksum, as
            // innerReadCommandResponse returns them; with a matching SID, each given expected byte
            // must equal the byte after it and any extra response bytes are ignored.
            if (response[0] == (byte)expectedSid)
            {
                // Chapter 3.23  - CERT-ID 1ST-IDE-1056
                if (expectedData == null)
                    return true;

                // Example: expectedData {0x81} against response {0x50, 0x81} compares only
                // response[1] and returns true; a one-byte response would return false.
                if (response.Length >= expectedData.Length + 1)
                {
                    for (var i = 0; i < expectedData.Length; i++)
                        if (response[i + 1] != expectedData[i])
                            return false;

                    return true;
                }

                return false;
            }


            // The NRC at index 2 becomes errorCode, but only codes other than the two listed are
            // stored in LastError; the result is false in every case.
            if (response[0] == (byte)Sid.NegativeResponse)
                switch (errorCode = (LinkError)response[2])
                {
                    // Expected NRC
                    case LinkError.NrSubfunctionNotSupported:
                        log.Info($"{errorCode}");
                        break;
                    case LinkError.NrResponsePending:
                        log.Warning($"{errorCode} {(Sid)response[3]}");
                        break;
                    default:
                        log.Error(
                            $"Error : {errorCode} response {BitConverter.ToString(response)}");
                        setError(errorCode, "Negative response:");
                        break;
                }
            else
            {
                // Any other SID is a header error, and the stored message shows at most the first
                // ten bytes.
                log.Error("Unexpected Command response: {0}", BitConverter.ToString(response));
                errorCode = LinkError.ResponseHeaderError;

                if (response.Length > 10)
                    setError(errorCode, "Unknown response " + BitConverter.ToString(response, 0, 10) + "..");
                else
                    setError(errorCode, "Unknown response " + BitConverter.ToString(response));
            }

            return false;
        }

        private bool ConnectedValid()
        {
            // Closed and Open need a full Connect, Connected is reused unless idle longer than
            // T3MAX, and ReadPending means another command is still waiting for its reply.
            switch (status)
            {
                case VULinkStatus.Closed:
                    if (!Connect())
                        return false;
                    break;
                case VULinkStatus.Open:
                    if (!Connect())
                        return false;
                    break;

                case VULinkStatus.Connected:
                    // Re-connect if idle timeout passed.
                    if (ticsSinceLastPacket() > T3MAX)
                    {
                        // Dropping to Open makes Connect skip its early return and close and
                        // reopen the port.
                        setStatus(VULinkStatus.Open);
                        log.Info("Connection Idle Timeout {0} trying reconnect", ticsSinceLastPacket());

                        if (!Connect())
                            return false;
                    }

                    break;
                case VULinkStatus.ReadPending:
                    setError(LinkError.CommandCollision, "");
                    return false;
            }

            return true;
        }


        //VU-Test-Utilities-3.2.0.0 ; RAS-540-04ad.doc ; 22.09.2016
        private void negotiateLinkParameter()
        {
            byte[] response;
            // Tries indexes 5 down to 1, that is 115200 down to 9600 baud, and stops at the first
            // one accepted; an acceptance must be exactly two bytes, LinkControlPositiveResponse
            // and then 0x01.
            for (var j = (byte)(VUBaudRates.Length - 1); j > 0; j--)
            {
                response = SendUnconnectedCommandWithData(Sid.LinkControlService, 0x01, 0x01, j);

                if (response != null &&
                    response.Length == 2 && response[0] == (byte)Sid.LinkControlPositiveResponse &&
                    response[1] == 0x01)
                {
                    log.Debug("Start Switching to baud rate {0}", VUBaudRates[j]);
                    WriteDelayed(TransitionBaudRate);
                    // Waits for the transmit buffer to empty so the transition frame leaves at the
                    // old rate.
                    while (Com.BytesToWrite > 0)
                    {
                        log.Debug3("wait for write done");
                        Thread.Sleep(T3MIN);
                    }

                    // IOSyncCOMDriver spec: Write does not block until all bytes are written to the transmit buffer - probably empty after write. Additional dealy necessary.
                    try
                    {
                        Thread.Sleep(100);
                        Com.Close();
                        // The new rate is set while the port is closed and takes effect on
                        // reopening; an exception is only logged, leaving the port however it
                        // stood.
                        Com.BaudRate = VUBaudRates[j];
                        log.Info("Baudrate {0}", VUBaudRates[j]);
                        Com.Open();
                        Thread.Sleep(100);
                    }
                    catch (Exception ex)
                    {
                        log.Warning("Error on change baudrate: {0}", ex.ToString());
                    }

                    break;
                }
            }
        }

        internal byte[] SendUnconnectedCommand(Sid sid)
        {
            // Format 0x80 has zero length bits, so the length sits in the fourth byte, here 1 for
            // the SID alone. Example for StopCommunicationRequest: 0x80+0xEE+0xF0+0x01+0x82 = 737,
            // and 737 & 0xFF gives a checksum of 0xE1.
            var data = new byte[] { (byte)Fmt.Adr, VUADR, IDEADR, 0x01, (byte)sid, 0x00 };
            SetChecksum(data, 5);
            return SendRawCommand(data);
        }

        internal byte[] SendUnconnectedCommandWithData(Sid sid, params byte[] wdata)
        {
            // Six framing bytes surround the data: format, two addresses, length, SID and
            // checksum. Example: three data bytes give a 9-byte frame with length 4 and the
            // checksum at index 8.
            var dat = new byte[wdata.Length + 6];
            dat[0] = (byte)Fmt.Adr;
            dat[1] = VUADR;
            dat[2] = IDEADR;
            dat[3] = (byte)(wdata.Length + 1);
            dat[4] = (byte)sid;
            wdata.CopyTo(dat, 5);
            SetChecksum(dat, wdata.Length + 5);
            return SendRawCommand(dat);
        }

        /// <remarks>
        ///     Handles VU send - VU/IDE/Client receive chain.
        /// </remarks>
        private byte[] SendRawCommand(byte[] buffer)
        {
            // ReadPending makes ConnectedValid reject other commands until this one has its reply.
            setStatus(VULinkStatus.ReadPending);

            for (var i = 0; i < MAX_RETRIES; i++)
            {
                try
                {
                    // Input is discarded before each attempt so that bytes left from an earlier
                    // attempt are not parsed as this reply.
                    Com.DiscardInBuffer();
                }
                catch (Exception ex2)
                {
                    setError(LinkError.SerialPortError, ex2.Message);
                    setStatus(VULinkStatus.Closed);
                    return null;
                }

                WriteDelayed(buffer);

                // Any parsed reply, positive or negative, counts as success; a null from a
                // timeout, a bad header or a bad checksum resends the same frame.
                var response = ReadCommandResponse();
                if (response != null)
                {
                    setStatus(VULinkStatus.Connected);
                    return response;
                }
            }

            // After three failed attempts the port is closed and null is returned.
            Abort();
            return null;
        }

        private byte[] ReadCommandResponse()
        {
            var response = innerReadCommandResponse();
            // Stamped after each read attempt, failed ones included, so the idle time and the
            // write delay count from the last receive activity.
            lastPacketAt = Environment.TickCount;
            log.Debug3("Set lastPacketAt: {0}", lastPacketAt);

            return response;
        }

        private byte[] innerReadCommandResponse()
        {
            var dat = new byte[BUFFER_SIZE];
            int dataSize, pos;
            // The first reply must begin within T2MAX ms; after a response-pending NRC the loop
            // switches to pendingReadTimeout.
            Com.ReadTimeout = T2MAX; // Response collision avoidance.
            while (true)
            {
                log.Debug3("{0} reading", Environment.TickCount);
                try
                {
                    if (!Read(dat, 0, 1))
                        return null; // Discard in buffer.
                }
                catch (Exception ex)
                {
                    setError(LinkError.SerialPortError, ex.Message);
                    return null;
                }

                //FMT must be NoAdr, Adr or LogAdr
                pos = 1;

                switch (dat[0] & (byte)Fmt.LogAdr)
                {
                    // NO ADDRESS => Length byte in 6 Bit format
                    case (byte)Fmt.NoAdr:
                        break;

                    case (byte)Fmt.Adr:
                    case (byte)Fmt.LogAdr:
                        if (!Read(dat, 1, 2))
                            return null;

                        // The reply must be addressed to the tester and come from the VU.
                        if (dat[1] != IDEADR || dat[2] != VUADR)
                        {
                            setError(LinkError.ResponseHeaderError,
                                string.Format(
                                    $"TGT expected: {IDEADR:X} is {dat[1]:X},  SRC expected: {VUADR:X} is: {dat[2]:X}"));
                            return null;
                        }

                        pos += 2;

                        break;
                    default:
                        if (dat.Length > 4)
                            setError(LinkError.ResponseHeaderError,
                                string.Format($"Format not supported: {BitConverter.ToString(dat, 0, 4)}..."));
                        else
                            setError(LinkError.ResponseHeaderError,
                                string.Format($"Format not supported: {BitConverter.ToString(dat)}"));
                        return null;
                }


                // Example: format 0x83 is an addressed frame with 3 data bytes at pos 3, so 4 more
                // bytes are read and the checksum at index 6 covers bytes 0 to 5; with format 0x80
                // the length comes from dat[3] and the data starts at 4.
                dataSize = dat[0] & (byte)Fmt.LenMask;
                if (dataSize == 0)
                {
                    if (!Read(dat, pos, 1))
                        return null;
                    dataSize = dat[pos];
                    pos++; // Length in first extra byte
                }

                // Reads the data plus the trailing checksum byte.
                if (!Read(dat, pos, dataSize + 1))
                    return null;

                if (!VerifyCrc(dat, pos + dataSize))
                    return null;

                log.Debug3("{1} raw read: {0}, ", BitConverter.ToString(dat, 0, pos + dataSize + 1),
                    Environment.TickCount);

                // Response pending - keep waiting for the answer with the longer pending read timeout.
                if (dat[pos] != (byte)Sid.NegativeResponse || dat[pos + 2] != (byte)LinkError.NrResponsePending)
                    break;

                // Only a negative response carrying NrResponsePending loops; that frame is dropped
                // and the next one is read into the same buffer from index 0.
                Com.ReadTimeout = pendingReadTimeout;
            }

            // Header and checksum are stripped, so callers index the result from the SID.
            var data = new byte[dataSize];
            Array.Copy(dat, pos, data, 0, dataSize);
            return data;
        }

        private bool Read(byte[] response, int offset, int count)
        {
            try
            {
                // SerialPort.Read may return fewer bytes than asked, so it is repeated until count
                // is reached; a timeout during any part fails the whole frame.
                while (count > 0)
                {
                    var cnt = Com.Read(response, offset, count);
                    offset += cnt;
                    count -= cnt;
                    inBytes += cnt;
                }
            }
            catch (TimeoutException)
            {
                setError(LinkError.ReadTimeout, "");
                return false;
            }
            catch (Exception ex2)
            {
                setError(LinkError.SerialPortError, ex2.Message);
                return false;
            }

            setProgressInfo();
            return true;
        }


        /// <returns>
        ///     ticks since last packet
        /// </returns>
        private int ticsSinceLastPacket()
        {
            // Milliseconds since lastPacketAt, allowing for Environment.TickCount wrapping from
            // int.MaxValue to int.MinValue. Example: lastPacketAt = int.MaxValue - 10 and now
            // int.MinValue + 5 give 10 + 5 = 15.
            return Environment.TickCount >= lastPacketAt
                ? Environment.TickCount - lastPacketAt        // Nomal case
                : int.MaxValue - lastPacketAt + (Environment.TickCount - int.MinValue); // Overflow
        }

        private void WriteDelayed(byte[] wdata)
        {
            WriteDelayed(wdata, 0, wdata.Length);
        }

        private void WriteDelayed(byte[] wdata, int offset, int count)
        {
            // Sleeps for what is left of packetDelay since the last received packet. Example: with
            // packetDelay 10, 4 ms elapsed gives a 6 ms sleep and 12 ms elapsed gives none.
            var w = Math.Max(packetDelay - ticsSinceLastPacket(), 0);
            log.Debug3("{1} write: {0}, waiting {2}", BitConverter.ToString(wdata, offset, count),
                Environment.TickCount, w);
            Thread.Sleep(w);
            log.Debug3("{0}write start", Environment.TickCount);
            try
            {
                // With a byte delay the first byte goes out at once and each later byte follows a
                // pause.
                if (byteDelay > 0 && count > 1)
                {
                    Com.Write(wdata, offset, 1);
                    for (var i = offset + 1; i < count; i++)
                    {
                        Thread.Sleep(byteDelay);
                        Com.Write(wdata, i, 1);
                    }
                }
                else
                {
                    Com.Write(wdata, offset, count);
                }

                log.Debug3("{0}write done", Environment.TickCount);
            }
            catch (Exception ex)
            {
                // A failed write marks the link Closed and returns without counting the bytes.
                setError(LinkError.SerialPortError, ex.Message);
                setStatus(VULinkStatus.Closed);
                return;
            }

            outBytes += count;
            setProgressInfo();
        }

        private void SetChecksum(byte[] data, int pos)
        {
            data[pos] = checksum(data, pos);
        }

        private bool VerifyCrc(byte[] data, int pos)
        {
            if (data[pos] == checksum(data, pos))
                return true;

            setError(LinkError.CRCError, "");
            return false;
        }

        /// <summary>
        /// Additive checksum: the low byte of the sum of all bytes before pos; SetChecksum stores
        /// it at pos and VerifyCrc compares it with the byte at pos.
        /// </summary>
        private byte checksum(byte[] data, int pos)
        {
            var sum = 0;
            for (var i = 0; i < pos; i++)
                sum += data[i];
            return (byte)(sum & 0xFF);
        }

        private void setStatus(VULinkStatus status)
        {
            // Only an actual change raises OnProgress, so setting the same status again stays
            // silent.
            if (this.status != status)
            {
                this.status = status;
                if (OnProgress != null)
                {
                    OnProgress(this, new ProgressEventArgs((Environment.TickCount - startTime) / 1000, inBytes,
                        outBytes, status, LastError));
                    lastInfo = Environment.TickCount;
                }
            }
        }

        private void setError(LinkError lastError, string msg)
        {
            // The log level follows the LinkError value: up to Info is info, up to Warn a warning
            // and anything higher an error, so NoError is logged at info.
            if (lastError <= LinkError.Info)
                log.Info($"{msg} {lastError}");
            else if (lastError <= LinkError.Warn)
                log.Warning($"{msg} {lastError}");
            else
                log.Error($"{msg} {lastError}");

            // The event fires only when the error changes, so a repeated error is logged each time
            // but reported once.
            if (this.LastError != lastError)
            {
                this.LastError = lastError;
                if (OnProgress != null)
                {
                    OnProgress(this, new ProgressEventArgs((Environment.TickCount - startTime) / 1000, inBytes,
                        outBytes, status,
                        LastError));
                    lastInfo = Environment.TickCount;
                }
            }
        }

        private void setProgressInfo()
        {
            // Byte traffic raises at most one event per 500 ms; status and error events bypass
            // this check and restart the interval.
            if (OnProgress != null && Environment.TickCount - lastInfo > 500)
            {
                OnProgress(this, new ProgressEventArgs((Environment.TickCount - startTime) / 1000, inBytes, outBytes, status,
                    LastError));
                lastInfo = Environment.TickCount;
            }
        }
    } //IVU.driver.Link Class
}
