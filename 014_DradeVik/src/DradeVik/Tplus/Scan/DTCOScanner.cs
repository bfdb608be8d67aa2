using System;
using System.IO;
using DradeVik.Tplus.Scans;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Referencedata;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Reader;
using DradeVik.Tplus.Stats;
using System.Text.RegularExpressions;

namespace DradeVik.Tplus.Scan
{
	public class DTCOScanner : Scanner
	{
		public event DataScanned OnDataScanned;

		/// <summary>
		/// The collection time comes from the file name and write time, not from the moment of
		/// reading.
		/// </summary>
		public void ReadFile(Parser parser, string pathToFile)
		{
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(pathToFile);
			DateTime fileCollected = ParseFileCollectionDate(fileInfo);

			FileStream fs = new FileStream(pathToFile, FileMode.Open, FileAccess.Read);
			try {
				ReadStream(parser, fs, fileCollected);
			}
			finally {
				fs.Close();
			}
			}


		public void ReadStream(Parser parser, System.IO.Stream fs) {
			ReadStream(parser, fs, DateTime.UtcNow);
		}

		/// <summary>
		/// Tries four file-name patterns in a fixed order, and the first one that yields a date
		/// between 1970 and now wins. With no match it falls back to the current time. The result
		/// is always capped at the file's last write time (UTC).
		/// </summary>
		public DateTime ParseFileCollectionDate(System.IO.FileInfo fi) {

			DateTime collectTime = DateTime.UtcNow;
			if (!DtParse(fi.Name, @"^C_.+_C([12][0-9][0-9][0-9])([01][0-9])([0-3][0-9])_F[0-9]+_R.+$", "$1$2$3", "yyyyMMdd", ref collectTime)) {
				// VU Files: --  yymmddhhmm.C1B
				if (!DtParse(fi.Name, @"^.+([0-9][0-9])([01][0-9])([0-3][0-9])([0-2][0-9])([0-5][0-9])\.C1B$", "$1$2$3$4$5", "yyMMddHHmm", ref collectTime)) {
					if (!DtParse(fi.Name, @"^C_.+_([12][0-9][0-9][0-9])([01][0-9])([0-3][0-9])_([0-2][0-9])([0-5][0-9])\.TGD$", "$1$2$3$4$5", "yyyyMMddHHmm", ref collectTime)) {
						// most common: c_yyyymmdd_hhmm_xyz
						if (!DtParse(fi.Name, @"^C_([12][0-9][0-9][0-9])([01][0-9])([0-3][0-9])_([0-2][0-9])([0-5][0-9])_.*$", "$1$2$3$4$5", "yyyyMMddHHmm", ref collectTime)) {
							//  filename doesn't contain a valid date or time
							collectTime = DateTime.UtcNow;
						}
					}
				}
			}


			// our own internal application clock might be out of sync with the computer's time that
			// wrote the file
			if (collectTime > fi.LastWriteTimeUtc) {
				collectTime = fi.LastWriteTimeUtc;
			}
			return collectTime;
		}

		/// <summary>
		/// Regex.Replace returns the input unchanged when the pattern does not match, so an equal
		/// string means no match. On a parse error or an out-of-range date, collectTime is left
		/// untouched and false lets the caller try the next pattern.
		/// </summary>
		private bool DtParse(string filename, string regex, string replex, string dtformat, ref DateTime collectTime) {
			string x = Regex.Replace(filename, regex, replex, RegexOptions.IgnoreCase);
			if (x == filename) // No changes => Nothing to do here
				return false;
			try {
				DateTime dt = DateTime.ParseExact(x, dtformat, null);
				if ((dt < new DateTime(1970, 1, 1)) || (dt > DateTime.Now)) {
					return false;
				}
				collectTime = dt;
			}
			catch (Exception) {
				return false;
			}
			return true;
		}


		/// <summary>
		/// Throws UnknownDataFormat when the parser cannot read the stream. DDD data keeps its own
		/// collection time. The given time is applied only when it is not before the day of
		/// DateLast.
		/// </summary>
		public void ReadStream(Parser parser, System.IO.Stream fs, DateTime fDateTime) {
			if (parser.read(fs)) {
				ScanData scanData = GetScanData(parser.GetDBBuffer());
				if (scanData.ReferenceData.Type != ReferenceTypes.DDD) { // DDD have this data already
					if (fDateTime >= scanData.DateLast.Date){
                        // File time is younger than current timestamp, update it
					    scanData.ReferenceData.CollectionDateTime = fDateTime;
					}
				}
				if ((OnDataScanned != null) && (OnDataScanned.GetInvocationList().Length > 0)) {
					// if the event has subscribers then trigger the event
					OnDataScanned(scanData);
				}
			}
			else {
				throw new UnknownDataFormat();
			}

		}
	}
}
