/*
 * Reads stored tachograph reference files from the database and prepares them for export, either
 * as a list or packed into a zip. GetReferenceFiles loads the chosen rows, optionally cuts vehicle
 * activity data to a date range, and parses each file to get its export name and folder; any
 * failure becomes an error text entry. GetReferenceZip then gives duplicate names a new time part
 * through DoFileNameRenaming and ReplaceFile. It adds each file to a new archive, optionally under
 * per-entity folders.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Ionic.Zlib;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Tplus.Reader;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Settings;

namespace TPlus.Wrapper.Export
{
    public class ExportWrapper
    {
        /// <summary>
        /// Data store that hands out a SQL connection for each call; it is built once in the
        /// constructor.
        /// </summary>
        private DataStoreService _dss;
        public ExportWrapper(string connectionString)
        {
            _dss = new DataStoreService(connectionString, true);
        }

        /// <summary>
        /// Returns a list of ExportFile objects with the reference files.
        /// </summary>
        public List<ExportFile> GetReferenceFiles(IEnumerable<long> ixReferences, bool limitVehicleData, bool withoutSpeedControl, DateTime startDate, DateTime endDate, CountrySpec countrySpec)
        {
            var result = new List<ExportFile>();

            if (!ixReferences.Any())
            {
                return result;
            }

            using (SqlConnection conn = _dss.GetSqlConnection())
            {
                // The query itself leaves out rows with null or zero-length data.
                string filter = " t_references.[data] IS NOT NULL AND datalength(t_references.[data]) > 0 ";
                // Reference ids are joined straight into the SQL IN list. An empty sequence
                // returns no files before this point.
                filter += " AND t_references.[ix_reference] IN (" + string.Join(", ", ixReferences.Select(r => $"{r}")) + ") " + Environment.NewLine;

                // One Scanner is reused to cut and parse every row.
                Scanner reader = new Scanner();
                // Rows come sorted by source id and, within a source, with the newest last time
                // first. The result keeps that order, which later decides which of two duplicate
                // names stays unchanged.
                var reftbl = new ReferencesTbl(conn, filter, " t_references.[source_id], t_references.[lastdtime] desc ", true);

                foreach (ReferenceRow rr in reftbl)
                {
                    if (rr.Data != null)
                    {
                        // Each row is handled on its own: any exception becomes an error entry
                        // carrying the message, and the loop goes on with the next row.
                        try
                        {
                            var reference = new ReferenceData(rr.Ix_reference);
                            reference.Type = (ReferenceTypes)(byte)rr.Reftype;
                            reference.FirstDateTime = rr.Firstdtime;
                            reference.LastDateTime = rr.Lastdtime;
                            reference.CollectionDateTime = rr.Collection_dtime;
                            reference.ValidationDateTime = rr.Validation_dtime;
                            reference.ValidationState = (ValidationStates)(ushort)rr.Validation_state;

                            reference.ParseState = (DBParsedStates)(ushort)rr.Parse_state;

                            reference.Source = Encoding.ASCII.GetBytes(rr.Source_id);

                            reference.Techdata = rr.Techdata;
                            reference.Initial_group = rr.Initial_group;
                            reference.Generation = (DataStructureVersion)(int)rr.Generation;
                            // Vehicle activity data is cut when either flag is set. The end is
                            // exclusive at the day after endDate, so 3 May to 5 May covers 3 May
                            // 00:00 up to 6 May 00:00.
                            if (reference.Type == ReferenceTypes.VEHICLE_ACTIVITIES && (limitVehicleData | withoutSpeedControl))
                            {
                                // Overwrites the row's data, so both the parsed data and the
                                // exported bytes are the cut version.
                                rr.Data = reader.CutVehicleActivities(rr.Data, startDate.Date, endDate.Date.AddDays(1), withoutSpeedControl);
                            }

                            var parserSettings = new ParserSettings();
                            // Missing required nodes do not make the parser throw here.
                            parserSettings.ThrowExceptionIfRequiredNodesAreMissing = false;
                            var scanData = reader.ParseData(rr.Data, parserSettings, reference.CollectionDateTime);
                            scanData.ReferenceData = reference;

                            result.Add(new ExportFile
                            {
                                Data = rr.Data,
                                FileName = scanData.GetExportName((TachoPlus.Parser.ScanData.CountrySpec)countrySpec),
                                Prefix = reference.ValidationState < ValidationStates.Valid ? "NoSig_" : "",
                                IsNoSig = reference.ValidationState < ValidationStates.Valid,
                                FileFolder = scanData.GetEntityName(),
                                IxReference = rr.Ix_reference,
                                RefType = rr.Reftype,
                                ParseState = rr.Parse_state,
                                ValidationState = rr.Validation_state,
                                Generation = rr.Generation
                            });
                        }
                        catch (Exception ex)
                        {
                            // The error entry's data is the exception message in ASCII, named
                            // after the reference id and placed under the ErrorExport folder.
                            result.Add(new ExportFile
                            {
                                IsError = true,
                                Data     = Encoding.ASCII.GetBytes(ex.Message),
                                FileName = $"ErrorExport_Ref_{rr.Ix_reference}.TXT",
                                FileFolder = "ErrorExport",
                                IxReference = rr.Ix_reference,
                                RefType = rr.Reftype,
                                ParseState = rr.Parse_state,
                                ValidationState = rr.Validation_state,
                                Generation = rr.Generation
                            });
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The returned ZipFile is not disposed here; the caller owns it and disposes it after
        /// use.
        /// </summary>
        public Tuple<ZipFile, List<ExportFile>> GetReferenceZip(IEnumerable<long> ixReferences, bool limitVehicleData, bool withoutSpeedControl, DateTime startDate, DateTime endDate, bool createSubfolders, CountrySpec countrySpec)
        {
            var results = GetReferenceFiles(ixReferences, limitVehicleData, withoutSpeedControl, startDate, endDate, countrySpec);
            // The renamed list holds the same ExportFile objects as results, so the folders can
            // still be read from results.
            var renamedResultList = DoFileNameRenaming(results, countrySpec);

            var folders = results.Select(x => x.FileFolder).Distinct().ToList();

            ZipFile zipFile = new ZipFile();
            zipFile.CompressionLevel = CompressionLevel.BestCompression;
            zipFile.AlternateEncoding = Encoding.UTF8;
            // Entry names use UTF-8 only when the default encoding cannot store them.
            zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;

            if (createSubfolders)
            {
                // Adds one explicit directory entry per distinct entity folder, including
                // ErrorExport when any row failed.
                folders.ForEach(folder => { zipFile.AddDirectoryByName(folder); });
            }

            renamedResultList?.ForEach(file =>
            {
                // FileName is rewritten to the full entry path (folder, backslash, prefix, name),
                // so the returned list reports the names used inside the zip.
                file.FileName = (createSubfolders ? file.FileFolder + "\\" : "") + file.Prefix + file.FileName;
                zipFile.AddEntry(file.FileName, file.Data);
            });

            return new Tuple<ZipFile, List<ExportFile>>(zipFile, renamedResultList) ;
        }

        /// <summary>
        /// Walks the files in order and keeps the first of each prefixed name as it is. A later
        /// file whose prefixed name is already taken gets a new time part from ReplaceFile and is
        /// marked IsRenamed.
        /// </summary>
        private static List<ExportFile> DoFileNameRenaming(IEnumerable<ExportFile> results, CountrySpec countrySpec)
        {
            var result = new List<ExportFile>();
            results?.ToList().ForEach(item =>
            {
                if (result.Where(x => x.Prefix + x.FileName == item.Prefix + item.FileName).ToList().Count == 1)
                {
                    item.FileName = ReplaceFile(item.FileName, item.Prefix, result, (ReferenceTypes)item.RefType, countrySpec);
                    item.IsRenamed = true;
                }
                result.Add(item);
            });

            return result;
        }

        /// <summary>
        /// Rebuilds the name with its four-digit HHmm time moved on by one minute, and by one more
        /// each time the result, with the prefix, still clashes with a file already kept. For
        /// example, 1030 becomes 1031, or 1032 if 1031 is taken, and 2359 wraps to 0000.
        /// </summary>
        private static string ReplaceFile(string fileName, string prefix, List<ExportFile> files, ReferenceTypes type, CountrySpec countrySpec)
        {
            // By default, characters 11 to 14 become the placeholder, and the time is read from
            // the four characters after the first underscore found from position 4 on.
            var tmpFileNameTemplate = fileName.Substring(0, 11) + "time" + fileName.Substring(15); //(time placeholder)
            var endTime = fileName.Substring(fileName.IndexOf('_', 4) + 1, 4);
            // For vehicle unit types, and for any non-driver-activity file in the Belarus,
            // Lithuania or Kazakhstan formats, the time is the four characters after the last
            // underscore. The template then keeps everything up to that underscore plus the
            // extension.
            if (type == ReferenceTypes.VEHICLE_UNIT_ACT || type == ReferenceTypes.VehicleUnit
                || countrySpec == CountrySpec.Belarus || countrySpec ==  CountrySpec.Lithuania
                || countrySpec == CountrySpec.Kazakhstan)
            {
                // for version 1 + lithuania + kazakhstan format for renaming vu/slav
                if (type != ReferenceTypes.DRIVER_ACT)
                {
                    tmpFileNameTemplate = fileName.Substring(0, fileName.LastIndexOf('_') + 1) + "time" + fileName.Substring(fileName.LastIndexOf('.'));
                    endTime = fileName.Substring(fileName.LastIndexOf('_') + 1, 4);
                }
            }

            // The time characters must be digits and the name long enough; otherwise Substring or
            // int.Parse throws.
            var hours = int.Parse(endTime.Substring(0, 2));
            var mins = int.Parse(endTime.Substring(2, 2));

            // The fixed date lets DateTime add minutes and format HHmm; the day part is never
            // used.
            var timeString = new DateTime(2000, 1, 1, hours, mins, 0);
            timeString = timeString.AddMinutes(1);
            var newTime = $"{timeString:HHmm}";

            var replacedTemplateName = tmpFileNameTemplate.Replace("time", newTime);

            while (files.Exists(x => x.Prefix + x.FileName == prefix + replacedTemplateName))
            {
                timeString = timeString.AddMinutes(1);
                newTime = $"{timeString:HHmm}";
                replacedTemplateName = tmpFileNameTemplate.Replace("time", newTime);
            }

            return replacedTemplateName;
        }
    }
}
