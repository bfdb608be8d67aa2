/*
 * Loads a whole file into memory and checks the first four bytes of a six-byte header against a
 * fixed signature; unmatched files come back unchanged with no events. For matched files, an AES
 * stream context is picked from the file extension, header bytes 4–5 give a count of fixed-size
 * event records that are decrypted and parsed, and then the rest of the file is decrypted and
 * returned. The same context object is used for every record and then for the body, in file order.
 * GetBytesFromEvent builds the same fixed-width text layout that GetEventFromBytes parses, without
 * encrypting it.
 */
using System;
using System.Text;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Exceptions;
using System.IO;
using DradeVik.Crypto;

namespace DradeVik.TPlus.Wrapper.Parser
{
    public class DddFileEncryption
    {
        /// <summary>
        /// Size of one encrypted event record in bytes, which is 192 UTF-16 characters.
        /// </summary>
        private const int EventByteLength = 384;
        private static readonly byte[] FileHeader = new byte[] { 0x00, 0x00, 0x09, 0x08, 0x00, 0x00 };
        /// <summary>
        /// Chooses which key GetEncryptionKey builds: DSE for files ending in ".dse" (any case),
        /// DDD for every other file.
        /// </summary>
        private enum KeySort
        {
            DDD,
            DSE
        }

        public static byte[] GetFileContent(string filepath, out EventsCollection correctionEvents)
        {
            using (var memStream = new MemoryStream())
            {
                ReadFile(memStream, filepath);
                
                var startfile = new byte[FileHeader.Length];
                
                // ReadFile has already rewound the stream and made sure it holds at least six
                // bytes, so this read fills the whole header.
                memStream.Read(startfile, 0, FileHeader.Length);

                if (IsFileHeaderSupported(startfile))
                {
                    StreamCtx ctx = GetStreamCtx(filepath);
                    // Event records follow the header directly, so they must be read before the
                    // body; the stream position then sits at the start of the body.
                    correctionEvents = CreateCorrectionEvents(ctx, memStream, startfile);

                    // Example: for a 1000-byte file with a count of 2, the header takes 6 bytes
                    // and the records take 768, which leaves 226 body bytes.
                    var file = new byte[memStream.Length - memStream.Position];
                    memStream.Read(file, 0, file.Length);
                    return StreamCipher.Encode(ctx, file, StreamCipher.DECRYPT);
                }   
                
                correctionEvents = null;
                // ToArray ignores the stream position, so the six header bytes are returned along
                // with the rest of the file.
                return memStream.ToArray();
            }
        }

        private static EventsCollection CreateCorrectionEvents(StreamCtx ctx, MemoryStream memStream, byte[] fileHeader)
        {
            // The count is big-endian: byte 4 is the high byte and byte 5 the low byte, so 0x01,
            // 0x02 gives 258 records.
            int eventCount = fileHeader[5] + (fileHeader[4] << 8);

            byte[] data = new byte[EventByteLength];
            EventsCollection events = new EventsCollection(0);
            for (int ii = 0; ii < eventCount; ii++)
            {
                memStream.Read(data, 0, EventByteLength);
                byte[] data2 = StreamCipher.Encode(ctx, data, StreamCipher.DECRYPT);
                Event e = GetEventFromBytes(data2);
                // Records that fail to parse come back as null and are skipped, so the collection
                // can hold fewer events than the header count.
                if (e != null)
                {
                    events.Add(e);
                }
            }

            return events;
        }

        private static void ReadFile(MemoryStream memStream, string filepath)
        {
            using (var file = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                var buffer = new byte[file.Length];
                file.Read(buffer, 0, (int)file.Length);
                memStream.Write(buffer, 0, (int)file.Length);
                // The stream is rewound so that callers read from the first byte.
                memStream.Position = 0;
            }

            if (memStream.Length < FileHeader.Length)
            {
                throw new UnknownDataFormat(TextResources.GetText(3188, "Zu wenig Daten in Datei: {0}", filepath));
            }
        }

        private static StreamCtx GetStreamCtx(string filePath)
        {
            StreamCtx ctx;
            if (filePath.EndsWith(".dse", StringComparison.OrdinalIgnoreCase))
            {
                ctx = GetEncryptionKey(KeySort.DSE);
            }
            else
            {
                ctx = GetEncryptionKey(KeySort.DDD);
            }

            return ctx;
        }

        private static StreamCtx GetEncryptionKey(KeySort kid)
        {
            IBlockCipher cipher = new Aes();
            // The switch below writes indices 0 to 15, so the first key size the cipher reports
            // must be at least 16 bytes.
            byte[] key = new byte[cipher.KeySizesInBytes()[0]];
            switch (kid)
            {
                case KeySort.DDD:
                    key[0] = 0x00;
                    key[1] = 0x00;
                    key[2] = 0x00;
                    key[3] = 0x00;
                    key[4] = 0x00;
                    key[5] = 0x00;
                    key[6] = 0x00;
                    key[7] = 0x00;
                    key[8] = 0x00;
                    key[9] = 0x00;
                    key[10] = 0x00;
                    key[11] = 0x00;
                    key[12] = 0x00;
                    key[13] = 0x00;
                    key[14] = 0x00;
                    key[15] = 0x00;
                    break;
                case KeySort.DSE:
                    key[0] = 0x00;
                    key[1] = 0x00;
                    key[2] = 0x00;
                    key[3] = 0x00;
                    key[4] = 0x00;
                    key[5] = 0x00;
                    key[6] = 0x00;
                    key[7] = 0x00;
                    key[8] = 0x00;
                    key[9] = 0x00;
                    key[10] = 0x00;
                    key[11] = 0x00;
                    key[12] = 0x00;
                    key[13] = 0x00;
                    key[14] = 0x00;
                    key[15] = 0x00;
                    break;
            }

            // The IV is a new array one cipher block long.
            byte[] iv = new byte[cipher.BlockSizeInBytes()];
            return StreamCipher.MakeStreamCtx(cipher, key, iv);
        }

        private static bool IsFileHeaderSupported(byte[] startfile)
        {
            var headerOK = true;
            // Only bytes 0 to 3 are compared, because bytes 4 and 5 hold the record count and
            // differ from file to file.
            for (var ii = 0; ii < 4; ii++)
            {
                if (startfile[ii] != FileHeader[ii])
                {
                    headerOK = false;
                    break;
                }
            }

            return headerOK;
        }

        private static Event GetEventFromBytes(byte[] data)
        {
            try
            {
                string s = Encoding.Unicode.GetString(data, 0, data.Length);

                Event eve = Event.CreateDeep();
                // Fixed-width fields, in characters: type 0–2, subtype 3–7, date 8–23, source name
                // 24–43, identification 44–63, value 64–83, comment 84–183. Any exception here,
                // such as non-numeric digits or an unparsable date, makes the method return null.
                eve.EventType = (EventTypes)(ushort)Convert.ToInt32(s.Substring(0, 3));
                eve.EventSubType = (GaltaFen.DataContract.TachoGroups.EventSubtypes)(ushort)Convert.ToInt32(s.Substring(3, 5));
                string datestr = s.Substring(8, 16);
                eve.DateTime = DateTime.Parse(datestr);// Zeit aus Event muss immer lokal sein da, wenn mit UTC, dann muss vom Server in die Lokalzeit umgerechnet werden und das kommt ja erst später
                eve.EventsourceIdentity.EventSource.Name = s.Substring(24, 20).TrimEnd();
                eve.EventsourceIdentity.Identification = Encoding.ASCII.GetBytes(s.Substring(44, 20).TrimEnd());
                eve.Value = s.Substring(64, 20).TrimEnd();
                eve.Comment = s.Substring(84, 100).TrimEnd();

                return eve;
            }
            catch
            {
                return null;
            }
        }

        public static byte[] GetBytesFromEvent(Event eve)
        {

            // Example: type 12, subtype 345 and a date at 08:30 give "01200345" followed by
            // "yyyy-MM-dd 08:30", which is 24 characters in total.
            string s = string.Format("{0:000}{1:00000}{2:yyyy-MM-dd HH:mm}",
                                        (int)eve.EventType,
                                        (int)eve.EventSubType,
                                        eve.DateTime);

            if (eve.EventSource != null)
            {
                // Each text field is padded with spaces and then cut to its fixed width, so longer
                // values are truncated. A null name or value becomes plain spaces because null
                // concatenates as an empty string.
                s += (eve.EventSource.Name + "                          ").Substring(0, 20);
                s += (eve.EventSource.MatricStr + "                          ").Substring(0, 20);
            }
            else
            {
                // With no event source, both the name field and the identification field are
                // filled with spaces, which keeps later fields at their offsets.
                s += "                          ".Substring(0, 20);
                s += "                          ".Substring(0, 20);
            }

            s += (eve.Value + "                          ").Substring(0, 20);
            s += (eve.Comment + "                                                                                                     ").Substring(0, 100);

            return Encoding.Unicode.GetBytes(s);
        }
    }
}
