/*
 * Turns each driver's booking timestamps into manual-stamp records and writes them without a
 * header. AddStamps fills Records through the inherited Add, and ToFile then writes one ToString
 * line per record. The constructor defaults of StructurePresentoPro provide the booking code.
 */
using System.Collections.Generic;
using System;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Queries;
using System.IO;

namespace ExportCommons.ExportStructures
{
    public class StructureSetPresentotoPro : StructureSetBase
    {
        /// <summary>
        /// Runs synchronously, so callers observe when it finishes and can catch its exceptions.
        /// </summary>
        public void AddStamps(List<DriverDayActivityDetailsLoader> activities)
        {
            // A null or empty list adds nothing.
            if (activities?.Count > 0)
            {
                foreach (DriverDayActivityDetailsLoader act in activities)
                {
                    // Drivers need at least one activity, a personnel number and bookings. A null
                    // ActivityDetails is skipped.
                    if (act.ActivityDetails != null && act.ActivityDetails.Count != 0 && !string.IsNullOrEmpty(act.PersonalId) && act.Bookings != null)
                    {
                        // Each timestamp becomes one record. Amount is left unset, and with a
                        // manual stamp the record prints the time taken from Begin in its place.
                        foreach (DateTime dateTime in act.Bookings)
                        {
                            // Duplicate timestamps for one driver are added as separate records,
                            // because the base Add does not filter.
                            Add(new StructurePresentoPro()
                            {
                                Begin = dateTime,
                                PersonnelNumber = act.PersonalId,
                                TransactionType = TransactionType.Add,
                                Type = BookingTypePresento.ManuelleStempelung
                            });
                        }
                    }
                }
            }
        }

        public void ToFile()
        {
            // No header line is written, and File.CreateText replaces any existing file.
            using (TextWriter sw = File.CreateText(DestinationFilePath.FullName))
            {
                foreach (StructureBase structure in Records)
                {
                    sw.WriteLine(structure);
                }
            }
        }
    }
}
