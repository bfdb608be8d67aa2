/*
 * Downloads tachograph data blocks from a vehicle unit over a VULink and writes them into a
 * caller's stream. Each public Read connects the link, raises its pending-read timeout and opens
 * an upload with RequestUpload. It then hands a TRTP request to innerRead, which collects the
 * possibly fragmented TransferData replies, and ends with RequestTransferExit. Abort sets a flag
 * that is checked between messages and also aborts the link, so a running download stops at its
 * next step. Gen selects which activities TRTP the dated read asks for, and both reads return the
 * byte count or -1.
 */
using System;
using System.IO;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace Tplus.VUSerial
{
    internal interface IVUDataTransfer
    {
        /// <inheritdoc cref="VULink.Close" />
        bool Close();

        /// <inheritdoc cref="VULink.Abort" />
        void Abort();

        /// <inheritdoc cref="IVULink"/>
        VULink Link { get; }

        /// <summary>
        ///     Start downloading a TRTP.
        /// </summary>
        /// <param name="buffer">Stream to save the downloaded data.</param>
        /// <param name="trtp">Requested data type.</param>
        /// <param name="linkError">Last serial link error.</param>
        /// <returns>
        ///     The received data size in bytes
        ///     -1 if an error occured.
        /// </returns>
        int Read(Stream buffer, Trtp trtp, out LinkError linkError);

        /// <summary>
        ///     Start downloading a timespan of a TRTP.
        /// </summary>
        /// <param name="buffer">Stream to save the downloaded data.</param>
        /// <param name="day">first requested day, up to max value of Time Real or until Vu Data end</param>
        int Read(Stream buffer, DateTime day);
    }

    public class VUDataTransfer : IVUDataTransfer
    {
        /// <summary>
        /// Pending-read timeout in ms (180 s) handed to the link for a download, far above the
        /// link's own T3MAX of 5000 ms, so a VU answering with response pending may take up to
        /// three minutes per message.
        /// </summary>
        private const int T5MAX = 180000;
        private readonly Log log;
        private readonly string port;
        /// <summary>
        /// Set by Abort and cleared at the start of each private Read; checked after connecting,
        /// after the upload request and before each fragment.
        /// </summary>
        private bool abort;
        /// <summary>
        /// Running total of bytes written to the caller's stream for the current TRTP; innerRead
        /// returns it.
        /// </summary>
        private int inBytes;
        public VULink Link { get; }
        /// <summary>
        /// Chooses the activities TRTP in Read(Stream, DateTime), so it has to be set before that
        /// call.
        /// </summary>
        public DataStructureVersion Gen { get; set; }

        public VUDataTransfer(string port)
        {
            log = new Log(this);
            log.Debug2("Instantiating VUDataTransfer for port: {0}", port);

            this.port = port;
            inBytes = 0;
            Link = new VULink(port);
        }

        public void Abort()
        {
            abort = true;
            Link.Abort();
        }

        /// <summary>
        /// Tries an orderly stop of the VU session first; if the link refuses, for example while a
        /// read is pending, the port is aborted and false is returned even though it ends up
        /// closed.
        /// </summary>
        public bool Close()
        {
            if (!Link.Disconnect())
            {
                Link.Abort();
                return false;
            }
            return Link.Close();
        }

        public int Read(Stream buffer, Trtp trtp, out LinkError linkError)
        {
            return Read(buffer, out linkError, (byte)trtp);
        }

        public int Read(Stream buffer, DateTime day)
        {
            // Request data: byte 0 holds the TRTP and the TimeReal encoding of the day fills the
            // bytes from index 1.
            var buf = new byte[5];
            if (Gen == DataStructureVersion.Gen1)
                buf[0] = (byte)Trtp.Activities;
            else if (Gen == DataStructureVersion.Gen2)
                buf[0] = (byte)Trtp.ActivitiesGen2;
            else if (Gen == DataStructureVersion.Gen2v2)
                buf[0] = (byte)Trtp.ActivitiesGen2V2;

            new TimeReal(day).Native.CopyTo(buf, 1);
            LinkError linkError;
            // The link error is dropped here, so callers of this overload only see -1 on failure.
            return Read(buffer, out linkError, buf);
        }

        /// <inheritdoc cref="IVUDataTransfer.Read(Stream,Trtp,LinkError)" />
        private int Read(Stream buffer, out LinkError linkError, params byte[] wdata)
        {
            // Cleared so that an Abort from an earlier download does not stop this one.
            abort = false;
            linkError = LinkError.NoError;

            // Connect link.
            if (!Link.Connect() || abort)
            {
                linkError = LinkError.SerialPortError;
                return -1;
            }

            // Set link timeout.
            Link.PendingReadTimeout = T5MAX;

            // Start up transfer
            var response = Link.SendCommand(Sid.RequestUpload, 0x00, 0x00, 0x00, 0x00, 0x00, 0xFF, 0xFF, 0xFF, 0xFF);
            // The timeout is raised only after Connect because opening the port resets it to
            // T3MAX. The upload counts as accepted only if the positive response carries 0x00,
            // 0xFF after the SID.
            if (abort ||
                !Link.VerifyHeader(response, Sid.PositiveResponseRequestUpload, out linkError, 0x00, 0xFF))
                return -1;

            // Comm loop
            var n = innerRead(buffer, out linkError, wdata);

            // Close down transfer
            Link.SendCommand(Sid.RequestTransferExit);

            // Transfer exit is sent even after a failed download and its reply is not checked; n
            // is then -1.
            return n;
        }

        private int innerRead(Stream buffer, out LinkError linkError, params byte[] wdata)
        {
            // wdata[0] is always the TRTP byte, which the VU echoes in each TransferData reply.
            log.Debug2("Starting download of TRTP: {0:x2}", wdata[0]);
            inBytes = 0;
            ushort sequence = 1;
            var response = Link.SendCommand(Sid.TransferDataRequest, wdata);
            if (!Link.VerifyHeader(response, Sid.PositiveResponseTransferData, out linkError, wdata[0]))
                return -1;
            // The first two reply bytes, the SID and the echoed TRTP, go into the stream once,
            // ahead of all payload.
            buffer.Write(response, 0, 2);
            inBytes += 2;
            // A 255-byte reply is a full fragment made of SID, TRTP, a two-byte sequence counter
            // and 251 payload bytes, and a shorter reply ends the transfer. Example: replies of
            // 255 and then 100 bytes give 2 + 251 + 96 = 349 bytes.
            while (response.Length == 255)
            {
                if (abort ||
                    !Link.VerifyHeader(response, Sid.PositiveResponseTransferData, out linkError, wdata[0],
                        (byte)(sequence >> 8), (byte)(sequence & 0xFF)))
                    //Unexpected sequence number
                    return -1;
                buffer.Write(response, 4, response.Length - 4);
                inBytes += response.Length - 4;
                log.Debug2("- got {0} (tot:{1}) bytes in sequence: {2}", response.Length - 4, inBytes, sequence);

                // Each fragment is acknowledged with the next sequence number, high byte first,
                // and the reply to that acknowledgement is the following fragment.
                ++sequence;
                response = Link.SendCommand(Sid.AcknowledgeSubMessage, 0x76, (byte)(sequence >> 8),
                    (byte)(sequence & 0xFF));

                // Only SID and TRTP are checked here; the sequence number is checked at the top of
                // the loop or after it.
                if (!Link.VerifyHeader(response, Sid.PositiveResponseTransferData, out linkError, wdata[0]))

                    return -1;
            }

            // A sequence still at 1 means the first reply was under 255 bytes: it carries no
            // sequence counter, so its payload starts at index 2.
            if (sequence == 1)
            {
                buffer.Write(response, 2, response.Length - 2);
                inBytes += response.Length - 2;
                log.Debug2("- got {0} bytes, unfragmented", inBytes);
            }
            else
            {
                if (!Link.VerifyHeader(response, Sid.PositiveResponseTransferData, out linkError, wdata[0],
                    (byte)(sequence >> 8), (byte)(sequence & 0xFF)))
                    return -1;

                buffer.Write(response, 4, response.Length - 4);
                inBytes += response.Length - 4;
                log.Debug2("- got {0} (tot:{1}) bytes in last sequence: {2}", response.Length - 4, inBytes, sequence);
            }

            log.Debug2("End download of TRTP: {0:x2}", wdata[0]);
            return inBytes;
        }
    }
}
