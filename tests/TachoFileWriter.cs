using System;
using System.IO;
using System.Text;

namespace TachoPlus.Tests
{
    /// <summary>
    /// Writes small tachograph downloads from known values, laid out as in the data dictionary
    /// (Annex 1B appendix 1 and 2 for Gen1, Annex 1C for Gen2; appendix 7 for the VU blocks).
    /// Big-endian numbers, TimeReal as seconds since 1970 UTC, names as code page byte + text.
    /// Signatures and certificates are zero bytes of the right size: no key material is made up.
    /// </summary>
    internal class TachoFileWriter
    {
        private readonly MemoryStream stream = new MemoryStream();

        public byte[] ToArray() => stream.ToArray();

        public TachoFileWriter U8(int v) { stream.WriteByte((byte)v); return this; }
        public TachoFileWriter U16(int v) => U8(v >> 8).U8(v);
        public TachoFileWriter U24(int v) => U8(v >> 16).U16(v);
        public TachoFileWriter U32(long v) => U16((int)(v >> 16)).U16((int)v);
        public TachoFileWriter Zeros(int n) { stream.Write(new byte[n], 0, n); return this; }
        public TachoFileWriter Bytes(byte[] b) { stream.Write(b, 0, b.Length); return this; }

        /// <summary>IA5 text padded with spaces to its size.</summary>
        public TachoFileWriter Text(string s, int size) => Bytes(Encoding.ASCII.GetBytes(s.PadRight(size).Substring(0, size)));

        /// <summary>Name: code page 1 (ISO 8859-1) and 35 characters.</summary>
        public TachoFileWriter Name(string s) => U8(1).Bytes(Encoding.GetEncoding("ISO-8859-1").GetBytes(s.PadRight(35)));

        public TachoFileWriter Time(DateTime utc) => U32((long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);

        /// <summary>Datef: yyyy mm dd as BCD.</summary>
        public TachoFileWriter Datef(DateTime d) => U16(Bcd(d.Year / 100) << 8 | Bcd(d.Year % 100)).U8(Bcd(d.Month)).U8(Bcd(d.Day));

        /// <summary>VehicleRegistrationIdentification: nation, code page and 13 characters.</summary>
        public TachoFileWriter Registration(int nation, string number) => U8(nation).U8(1).Text(number, 13);

        /// <summary>ActivityChangeInfo 'scpaattttttttttt': driver slot, single, card inserted.</summary>
        public TachoFileWriter Activity(int activity, int minute) => U16(activity << 11 | minute);

        private static int Bcd(int v) => (v / 10) << 4 | v % 10;

        /// <summary>
        /// An elementary file: header (FID, tag, size) and body; a signed file is followed by its
        /// signature file (tag + 1) of 128 bytes (Gen1) or 64 bytes (Gen2, brainpoolP256r1).
        /// </summary>
        public TachoFileWriter Ef(int fid, int tag, Action<TachoFileWriter> body, bool signed = true)
        {
            var content = new TachoFileWriter();
            body(content);
            byte[] data = content.ToArray();
            U16(fid).U8(tag).U16(data.Length).Bytes(data);
            if (signed)
            {
                int size = tag == 0 ? 128 : 64;
                U16(fid).U8(tag + 1).U16(size).Zeros(size);
            }
            return this;
        }

        public const int Germany = 0x0D;

        /// <summary>
        /// A driver card download with one vehicle, one place, one day of activities: rest from
        /// 00:00 and the given activity from the given minute of that day. Gen1: the files of the
        /// Tachograph application (tag 00, 128-byte signatures). Gen2 (Gen2v1): the files of the
        /// Tachograph_G2 application (tag 02), with their Gen2 sizes, and no certificate files.
        /// A restMinute ends the activity with a break/rest from that minute. cardSize: the record counts
        /// of the smallest driver card (as a card in a reader holds its files), not one or two records each.
        /// </summary>
        public static byte[] DriverCard(bool gen2, string cardNumber, string surname, string firstNames,
            DateTime day, int activity, int minute, string registration, int restMinute = -1, bool cardSize = false)
        {
            var w = new TachoFileWriter();
            int tag = gen2 ? 2 : 0;
            int events = cardSize ? 6 : 1, faults = cardSize ? 12 : 1, activityLength = cardSize ? 5544 : 200,
                vehicles = cardSize ? 84 : 2, places = cardSize ? 84 : 2;
            w.Ef(0x0002, 0, f => f.U8(0).U32(1234).U16(0x0120).U8(1).U8(0x40).Text("e1-0001", 8).U8(0x11).Zeros(5).Zeros(2), false);
            w.Ef(0x0005, 0, f => f.U32(0x01020304).U32(0x05060708), false);
            w.Ef(0x0501, tag, f =>
            {
                f.U8(1).U16(gen2 ? 0x0100 : 0x0000).U8(events).U8(faults).U16(activityLength).U16(vehicles);
                if (gen2) f.U16(places).U16(1).U16(1).U16(1); else f.U8(places);
            });
            if (!gen2)
            {
                w.Ef(0xC100, 0, f => f.Zeros(194), false);
                w.Ef(0xC108, 0, f => f.Zeros(194), false);
            }
            w.Ef(0x0520, tag, f => f.U8(Germany).Text(cardNumber, 16).Name("KBA").Time(day.AddYears(-1))
                .Time(day.AddYears(-1)).Time(day.AddYears(4))
                .Name(surname).Name(firstNames).Datef(new DateTime(1980, 5, 17)).Text("de", 2));
            w.Ef(0x050E, tag, f => f.Time(day.AddDays(1)));
            w.Ef(0x0521, tag, f => f.Name("Landratsamt").U8(Germany).Text("B072RRE2I55", 16));
            w.Ef(0x0502, tag, f => f.Zeros((gen2 ? 11 : 6) * events * 24));
            w.Ef(0x0503, tag, f => f.Zeros(2 * faults * 24));
            w.Ef(0x0504, tag, f =>
            {
                // oldest and newest record at 0: one daily record of rest at 00:00 and the activity at minute
                int length = 12 + 2 * (restMinute < 0 ? 2 : 3);
                f.U16(0).U16(0).U16(0).U16(length).Time(day).U16(0x0001).U16(120)
                    .Activity(0, 0).Activity(activity, minute);
                if (restMinute >= 0) f.Activity(0, restMinute);
                f.Zeros(activityLength - length);
            });
            int vehicleSize = gen2 ? 31 + 17 : 31, placeSize = gen2 ? 21 : 10;
            w.Ef(0x0505, tag, f =>
            {
                f.U16(0).U24(100000).U24(100120).Time(day.AddHours(6)).Time(day.AddHours(16))
                    .Registration(Germany, registration).U16(1);
                if (gen2) f.Text("WDB9066331S123456", 17);
                f.Zeros((vehicles - 1) * vehicleSize);
            });
            w.Ef(0x0506, tag, f =>
            {
                if (gen2) f.U16(0); else f.U8(0);
                f.Time(day.AddHours(6)).U8(0).U8(Germany).U8(0).U24(100000);
                if (gen2) f.Time(day.AddHours(6)).U8(1).U24(0x7FFFFF).U24(0x7FFFFF);
                f.Zeros((places - 1) * placeSize);
            });
            w.Ef(0x0507, tag, f => f.Time(day.AddHours(6)).Registration(Germany, registration));
            w.Ef(0x0508, tag, f => f.Zeros(46));
            w.Ef(0x0522, tag, f => (gen2 ? f.U16(0) : f).Zeros(56 * 5));
            if (gen2)
            {
                w.Ef(0x0523, tag, f => f.U16(0).Zeros(10));
                w.Ef(0x0524, tag, f => f.U16(0).Zeros(18));
            }
            return w.ToArray();
        }

        /// <summary>
        /// A Gen1 VU download: TREP 01 (overview with the vehicle registration), 02 (one day of the
        /// given activity), 03 (no events), 04 (no speed blocks), 05 (identification, no calibration).
        /// </summary>
        public static byte[] Gen1VuDownload(string vin, string registration, DateTime day, int activity, int minute)
        {
            var w = new TachoFileWriter();
            w.U8(0x76).U8(0x01).Zeros(194).Zeros(194).Text(vin, 17).Registration(Germany, registration)
                .Time(day.AddDays(1)).Time(day).Time(day.AddDays(1)).U8(0)
                .Time(day.AddDays(1)).Zeros(18).Name("")          // last download: time, card, company
                .U8(0).U8(0).Zeros(128);                           // no company locks, no controls, signature
            w.U8(0x76).U8(0x02).Time(day).U24(100000).U16(0)      // no card insertions
                .U16(2).Activity(0, 0).Activity(activity, minute)
                .U8(0).U16(0).Zeros(128);
            w.U8(0x76).U8(0x03).U8(0).U8(0).Time(day).Time(day).U8(0).U8(0).U8(0).Zeros(128);
            w.U8(0x76).U8(0x04).U16(0).Zeros(128);
            w.U8(0x76).U8(0x05)
                .Name("Maker").Name("Street 1").Text("PART-0001", 16).U32(4711).U16(0x0120).U8(1).U8(0x40)
                .Text("SW01", 4).Time(day.AddYears(-2)).Time(day.AddYears(-2)).Text("e1-VU", 8)
                .U32(4712).U16(0x0120).U8(1).U8(0x40).Text("e1-S", 8).Time(day.AddYears(-2))
                .U8(0).Zeros(128);                                 // no calibrations, signature
            return w.ToArray();
        }
    }
}
