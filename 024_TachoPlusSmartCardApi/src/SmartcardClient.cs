/*
 * Drives file-level access to the inserted card by building ISO 7816 command APDUs and sending
 * them through SmartcardServer.Cmd. A read selects a file by FID, optionally asks the card to hash
 * it, and reads the file in blocks into a scratch stream. It then writes a record of FID, type
 * byte, 16-bit length and data to the destination, followed by a signature record when one is
 * computed. By default the destination is the shared Buffer, so successive reads accumulate
 * records in call order. A write selects the file and sends UPDATE BINARY in chunks of at most 255
 * bytes.
 */
using DradeVik.Tplus.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TachoPlus.SmartCardApi
{
    public class SmartcardClient
    {
        /// <summary>
        /// ReadFileSigned lowers any larger maxsize to this value.
        /// </summary>
        internal const int MAXFIDSIZE = 65790; // maximum: data 0xffff + signature (up to 0xff)
        private Log log;
        private SmartcardServer server;
        /// <summary>
        /// Built once from ScCmds.Card_ISOAPDU and passed with every APDU. The server only writes
        /// it to its log.
        /// </summary>
        private string apdu;

        /// <summary>
        /// When set, a file that still yields data past maxsize is logged and kept. When clear,
        /// ReadEF throws.
        /// </summary>
        internal bool AllowTruncate { get; set; }

        /// <summary>
        /// Collects the records of every read that targets it, either as destination or through
        /// writeToInternalBuffer. Nothing in this class ever clears it.
        /// </summary>
        public MemoryStream Buffer { get; }

        public SmartcardClient(SmartcardServer server)
        {
            log = new Log(this);
            this.server = server;
            apdu = server.MakeCmd(ScCmds.Card_ISOAPDU);
            Buffer = new MemoryStream();
        }

        public byte[] GetUID()
        {
            try
            {
                // Sends the PC/SC GET DATA pseudo-APDU FF CA 00 00 00, which the reader answers
                // with the card UID. Any exception or non-OK status gives null.
                ScCmdRet ret = server.Cmd(apdu, new byte[] { 0xff, 0xca, 0x00, 0x00, 0x00 });
                if (ret.IsOk)
                {
                    return ret.GetData();
                }
            }
            catch { }
            return null;
        }

        public bool SelectAID(byte[] aid)
        {
            // ISO 7816-4 SELECT: P1 04 selects by application identifier and P2 0C asks for no
            // response data, so only the status matters. Example: a 6-byte AID gives the 11-byte
            // command 00 A4 04 0C 06 followed by the AID.
            var cmdHeader = new byte[] { 0x00, 0xA4, 0x04, 0x0C };

            var cmd = new byte[cmdHeader.Length + 1 + aid.Length];
            cmdHeader.CopyTo(cmd, 0);
            cmd[4] = (byte)aid.Length;
            aid.CopyTo(cmd, cmdHeader.Length + 1);
            return server.Cmd(apdu, cmd).IsOk;
        }

        public bool SelectFID(ushort fid)
        {
            // Selects an elementary file with a big-endian 2-byte FID; for example, FID 0x0501
            // becomes 00 A4 02 0C 02 05 01. The READ BINARY and UPDATE BINARY commands that follow
            // act on this file, so every read and write starts here.
            return server.Cmd(apdu, new byte[] { 0, 0xa4, 0x02, 0x0c, 2, (byte)(fid >> 8), (byte)(fid & 0xff) }).IsOk;
        }

        internal int ReadFiles(ushort fidstart, ushort fidend, bool isGen2)
        {
            int n = 0;
            // The range is inclusive, and each FID that yields data is appended to Buffer. A FID
            // that cannot be selected returns -1 and is not counted, while a read error in a
            // selected file throws and ends the loop.
            for (ushort fid = fidstart; fid <= fidend; fid++)
                if (ReadFile(fid, isGen2) > 0)
                    n++;
            return n;
        }

        /// <summary>
        /// The internal ReadFile overloads skip signatures and the public ReadFileSigned overloads
        /// request them. All of them write to Buffer; a single size serves as both minimum and
        /// maximum, and with no size the range is 0 to MAXFIDSIZE.
        /// </summary>
        internal int ReadFile(ushort fid, bool isGen2) => ReadFileSigned(fid, Buffer, 0, MAXFIDSIZE, true, isGen2, 0, true);
        public int ReadFileSigned(ushort fid, bool isGen2) => ReadFileSigned(fid, Buffer, 0, MAXFIDSIZE, false, isGen2, 0, true);

        internal int ReadFile(ushort fid, int size, bool isGen2) => ReadFileSigned(fid, Buffer, size, size, true, isGen2, 0, true);
        public int ReadFileSigned(ushort fid, int size, bool isGen2) => ReadFileSigned(fid, Buffer, size, size, false, isGen2, 0, true);

        internal int ReadFile(ushort fid, int minsize, int maxsize, bool isGen2) => ReadFileSigned(fid, Buffer, minsize, maxsize, true, isGen2, 0, true);
        public int ReadFileSigned(ushort fid, int minsize, int maxsize, bool isGen2) => ReadFileSigned(fid, Buffer, minsize, maxsize, false, isGen2, 0, true);

        public int ReadFileSigned(ushort fid, MemoryStream destinationStream, int minsize, int maxsize, bool? skipSignatureComputation, bool isGen2, SecureHashAlgorythmType shaType = SecureHashAlgorythmType.SHA1, bool writeToInternalBuffer = true, MemoryStream rawDataStream = null)
        {
            if (maxsize > MAXFIDSIZE)
                maxsize = MAXFIDSIZE;

            if (minsize > maxsize)
            {
                string msg = string.Format("SCardFileRead Parameter Error min FID size{0} > max FID size {1}", minsize, maxsize);
                log.Error(msg);
                throw new ApplicationException(msg);
            }

            if (!SelectFID(fid))
                return -1;

            // skipSignatureComputation has three states. True skips hashing and signing, false
            // requires both and throws on failure, and null tries both but carries on without them
            // when the card refuses.
            if (!(skipSignatureComputation ?? false))
            { // signature computation required
                log.Debug("performing hash");
                // Card-specific command that the log labels as hashing. It is sent right after the
                // SELECT and before any data is read.
                ScCmdRet ret = server.Cmd(apdu, new byte[] { 0x80, 0x2A, 0x90, 0x00 });
                if (!ret.IsOk && skipSignatureComputation != null)
                {
                    string msg = "SCardFileRead perform security hash error";
                    log.Error(msg);
                    throw new ApplicationException(msg);
                }
            }

            log.Debug("reading FID: {0,4:X}", fid);
            // A null destination gets a throwaway stream, so only the copy into Buffer below keeps
            // the records.
            destinationStream = destinationStream ?? new MemoryStream();
            long originalOffset = destinationStream.Position;
            int count;
            try
            {
                // A caller-supplied rawDataStream also receives the raw file bytes. It is appended
                // to, not reset, and its whole content becomes the data record body.
                if (rawDataStream == null)
                    rawDataStream = new MemoryStream();
                count = ReadEF(minsize, maxsize, rawDataStream);
                // The record is written only after the whole file has been read, because its
                // length field needs the final data size.
                WriteFidHeaderAndDataToBuffer(destinationStream, rawDataStream, fid, isGen2);
            }
            catch
            {
                // Rewinds the destination to where this file's record started and rethrows, so the
                // next write begins at that offset again.
                destinationStream.Position = originalOffset;
                throw;
            }

            if (!(skipSignatureComputation ?? false))
            { // signature computation required
                log.Debug("computing signature");
                byte length;
                // Le for the signature request is the expected signature length in bytes: 128 for
                // SHA1, SHA512 and NONE (no ECC key length: the RSA 1024 key of a Gen1 card, as
                // 038 reads Gen1 cards), 64 for SHA256 and 96 for SHA384. Any other type throws
                // after the data record has already been written.
                switch (shaType)
                {
                    case SecureHashAlgorythmType.NONE:
                    case SecureHashAlgorythmType.SHA1: length = 0x80; break;
                    case SecureHashAlgorythmType.SHA256: length = 0x40; break;
                    case SecureHashAlgorythmType.SHA384: length = 0x60; break;
                    case SecureHashAlgorythmType.SHA512: length = 0x80; break;
                    default: throw new ArgumentOutOfRangeException(nameof(shaType), shaType, null);
                }
                // ISO 7816-8 PERFORM SECURITY OPERATION, COMPUTE DIGITAL SIGNATURE (P1P2 9E 9A).
                // The reply body is stored as a separate signature record after the data record.
                ScCmdRet ret = server.Cmd(apdu, new byte[] { 0x00, 0x2A, 0x9E, 0x9A, length });
                if (!ret.IsOk)
                {
                    if (skipSignatureComputation != null && !(bool)skipSignatureComputation)
                    {
                        string msg = string.Format("SCardFileRead get Signature error SW1:{0:X} SW2:{1:X}", ret.SW1, ret.SW2);
                        log.Error(msg);
                        destinationStream.SetLength(originalOffset);
                        throw new ApplicationException(msg);
                    }
                }
                else
                {
                    WriteFidSignatureToBuffer(destinationStream, fid, ret.GetData(), isGen2);
                }
            }

            // Copies to Buffer only when the destination is a different stream. Only the bytes
            // written by this call are appended to Buffer.
            if (writeToInternalBuffer && this.Buffer != destinationStream)
            {
                // perform the same on buffer stream
                byte[] buffer = destinationStream.ToArray();
                this.Buffer.Write(buffer, (int)originalOffset, (int)(destinationStream.Position - originalOffset));
            }

            // The count covers the file's data bytes only, without record headers or the
            // signature.
            return count;
        }

        public static void WriteFidHeaderAndDataToBuffer(MemoryStream destinationStream, MemoryStream dataToWrite, ushort fid, bool isGen2, int? lengthToWrite = null)
        {
            // Record layout: FID high, FID low, type (0 for first generation, 2 for second),
            // length high, length low, then the data. Example: FID 0x0520, first generation, with
            // 0x1F bytes gives 05 20 00 00 1F followed by the data. Only the low 16 bits of the
            // length are written. With lengthToWrite, that many bytes are taken from the start of
            // the stream's underlying buffer whatever its position.
            destinationStream.WriteByte((byte)(fid >> 8));
            destinationStream.WriteByte((byte)(fid & 0xff)); // big endian
            destinationStream.WriteByte(isGen2 ? (byte)2 : (byte)0); // add file record type
            long length = lengthToWrite ?? dataToWrite.Length;
            destinationStream.WriteByte((byte)(length >> 8)); // big endian
            destinationStream.WriteByte((byte)(length & 0xff));
            if (lengthToWrite != null)
            {
                destinationStream.Write(dataToWrite.GetBuffer(), 0, lengthToWrite.Value);
            }
            else
            {
                dataToWrite.WriteTo(destinationStream);
            }
        }

        public static void WriteFidSignatureToBuffer(MemoryStream destinationStream, ushort fid, byte[] data, bool isGen2)
        {
            // Uses the same five-byte header as the data record, with type 1 for first generation
            // or 3 for second, followed by the signature bytes.
            destinationStream.WriteByte((byte)(fid >> 8));
            destinationStream.WriteByte((byte)(fid & 0xff)); // big endian
            destinationStream.WriteByte(isGen2 ? (byte)3 : (byte)1); // add file signature type
            // as signature size is always less than 255, writing upper byte is redundant
            int length = data.Length;
            destinationStream.WriteByte((byte)(length >> 8)); // big endian
            destinationStream.WriteByte((byte)(length & 255));
            destinationStream.Write(data, 0, length);
        }

        private int ReadEF(int minsize, int maxsize, MemoryStream destinationArray)
        {
            // Reads in three phases and returns the bytes stored. Phase one must deliver minsize
            // bytes in 255-byte steps plus a remainder, and any error throws; minsize 600 gives
            // reads at 0 and 255, then 90 bytes at 510. Phase two keeps taking 255-byte steps up
            // to maxsize and stops at the first refusal. Phase three tries 128, 64 and so on down
            // to 1 byte, once each, to pick up a shorter tail.
            ushort p = 0x0;
            byte size = 0xff; // read 0xff (i.e. 255 bytes max in one read step) at maximum
            ScCmdRet ret;

            while (p + size <= minsize)
            {
                ReadAndStore(ref p, ref size, out ret, destinationArray);
            }
            if (p < minsize)
            {
                // p has to have correct value to ensure reading the remaining minimum, if any
                size = (byte)(minsize - p);
                ReadAndStore(ref p, ref size, out ret, destinationArray);
            }

            size = 0xff;
            while (p + size <= maxsize)
            {
                if (!ReadAndStore(ref p, ref size, out ret, destinationArray, false)) break;
            }

            size = 0x80;
            while (size > 0)
            {
                if (p + size <= maxsize)
                {
                    ReadAndStore(ref p, ref size, out ret, destinationArray, false);
                    // After this branch, halving continues from whatever value size now holds. The
                    // large-offset read path may also have replaced it with the returned length.
                    if (ret.IsNormalProcessingWarning)
                    {
                        // Data object(s) cut off. The last byte of SW2 tells how much data is available at least.
                        size = (byte)(ret.SW2 + 2);
                        ReadAndStore(ref p, ref size, out ret, destinationArray, false);
                    }
                }
                size /= 2;
            }
            log.Debug(" read {0} bytes from file", p);

            // try to read a byte more => should generate EOF exception WARNING_EOF_BEFORE_NEC_BYTE_RD
            size = 1;
            // A successful one-byte read at p means the file holds more than maxsize bytes.
            if (ReadEFblockCmd(p, ref size).IsOk)
            {
                if (AllowTruncate)
                {
                    log.Warning("truncated read at max size {0}", p);
                }
                else
                {
                    string msg = string.Format("aborted read at max size {0}", p);
                    log.Error(msg);
                    throw new ApplicationException(msg);
                }
            }

            return p;
        }

        private bool ReadAndStore(ref ushort pos, ref byte step, out ScCmdRet cmdRet, MemoryStream destinationArray, bool throwExceptionIfError = true)
        {
            cmdRet = ReadEFblockCmd(pos, ref step);
            if (cmdRet.IsOk)
            {
                // The position advances by the bytes actually received, not by the size requested.
                // A short answer accepted as 6282 therefore shifts all later offsets.
                pos += StoreReadData(cmdRet, destinationArray, step);
                return true;
            }
            if (throwExceptionIfError)
            {
                string msg = string.Format("SCardFileRead Error SW1:{0:X} SW2:{1:X}", cmdRet.SW1, cmdRet.SW2);
                log.Error(msg);
                throw new ApplicationException(msg);
            }
            return false;
        }

        private ushort StoreReadData(ScCmdRet ret, MemoryStream destinationArray, int expected)
        {
            byte[] data = ret.GetData();
            // A size mismatch is only logged; whatever arrived is stored and its length returned.
            if (data.Length != expected)
            {
                log.Warning("readEF expected size: {0} received: {1}", expected, data.Length);
            }
            destinationArray.Write(data, 0, data.Length);
            return (ushort)data.Length;
        }

        private ScCmdRet ReadEFblockCmd(ushort offset, ref byte size)
        {
            // READ BINARY with INS B0 carries the offset in P1P2, where the top bit of P1 must
            // stay clear, so it reaches only offsets below 0x8000. A request that would end beyond
            // that boundary uses the odd-INS variant instead.
            if (offset + size > 0x8000)
                return ReadEFblockBigSizeCmd(offset, ref size);

            var o = new byte[]
            {
                0x00, 0xb0, // READ BINARY
                (byte) (offset >> 8), (byte) (offset & 0xff), // offset
                size // size
            };
            return server.Cmd(apdu, o);
        }

        private ScCmdRet ReadEFblockBigSizeCmd(ushort offset, ref byte size)
        {
            // Reached only when offset+size exceeds 0x8000 with size at most 255, so in practice
            // the offset is above 0xFF and takes two bytes. Example: offset 0x8000 gives 00 B1 00
            // 00 04 54 02 80 00 00.
            byte offsetSize = (offset > 0xff) ? (byte)2 : (byte)1;
            byte lengthTlvSize = (byte)(offsetSize + 2);

            var command = new byte[6 + lengthTlvSize];
            command[0] = 0x00; // CLA
            command[1] = 0xB1; // INS
            command[2] = 0x00; // P1
            command[3] = 0x00; // P2
            command[4] = lengthTlvSize;

            int i = 5;
            command[i++] = 0x54;        // CDOS tag: offset TLV
            command[i++] = offsetSize;    // length of the offset TLV
            if (offsetSize == 1)
            {
                command[i++] = (byte)offset;
            }
            else
            {
                command[i++] = (byte)((offset & 0xFF00) >> 8);
                command[i++] = (byte)(offset & 0xFF);
            }

            // Le 0 asks for as many bytes as the card will send, so the requested size is never
            // transmitted. The reply is parsed as a data object, and size is replaced with its
            // payload length.
            command[i] = 0; // LE

            ScCmdRet cmdRet = server.Cmd(apdu, command, true);
            size = (cmdRet.IsResponseDataObject) ? cmdRet.DataObjectSize : size;
            return cmdRet;

        }

        public bool WriteFile(ushort fid, byte[] data)
        {
            // Returns false when the file cannot be selected or a block write is refused; other
            // exception types still propagate. Blocks written before a refusal stay on the card.
            if (!SelectFID(fid))
            {
                string msg = string.Format("SCardFileWrite Error, FID ({0}) does not exist", fid);
                log.Error(msg);
                return false;
            }
            try
            {
                WriteEF(data);
            }
            catch (ApplicationException)
            {
                return false;
            }
            return true;
        }

        private void WriteEF(byte[] data)
        {
            // Writes 255-byte blocks, then one shorter block for the rest; 600 bytes go out as 255
            // at 0, 255 at 255 and 90 at 510. Empty data sends no command.
            ushort pos = 0x0;
            byte size = 0xff;

            while (pos + size <= data.Length)
            {
                WriteEFblock(pos, size, pos, data);
                pos += size;
            }
            if (pos < data.Length)
            {
                size = (byte)(data.Length - pos);
                WriteEFblock(pos, size, pos, data);
                pos += size;
            }
            log.Debug2(" written {0} bytes to FID", pos);
        }

        private void WriteEFblock(ushort pos, byte size, ushort datapos, byte[] data)
        {
            ScCmdRet ret = WriteEFblockCmd(pos, size, datapos, data);
            if (!ret.IsOk)
            {
                string msg = string.Format("SCardFileWrite Error SW1:{0:X} SW2:{1:X}", ret.SW1, ret.SW2);
                log.Error(msg);
                throw new ApplicationException(msg);
            }
        }

        private ScCmdRet WriteEFblockCmd(ushort pos, byte size, ushort datapos, byte[] data)
        {
            // UPDATE BINARY: 00 D6, the offset in P1P2, Lc equal to size, then size bytes copied
            // from data starting at datapos.
            var o = new byte[size + 5];
            o[0] = 0x00;
            o[1] = 0xD6;
            o[2] = (byte)(pos >> 8);
            o[3] = (byte)(pos & 0xff);
            o[4] = size;
            Array.Copy(data, datapos, o, 5, size);
            return server.Cmd(apdu, o);
        }
    }
}
