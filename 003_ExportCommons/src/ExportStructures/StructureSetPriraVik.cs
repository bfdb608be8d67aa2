/*
 * For every shift of a driver with a personnel number, AddData finds the vehicle periods that
 * overlap the shift and adds one record per match. Each record carries the driver's names, the
 * vehicle, kilometres, drive and work totals, and the driver's activity detail rows from
 * FindActivity. ToFile writes the records to a new file in the destination's folder, with a
 * timestamp inserted into the name, so repeated runs leave separate files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract;

using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using System.IO;
using System.Windows.Forms;

namespace ExportCommons.ExportStructures
{
    public class StructureSetPriraVik : StructureSetBase
    {
        /// <summary>
        /// Runs synchronously, so callers observe when it finishes and can catch its exceptions.
        /// </summary>
        public void AddData(List<DriverDayActivitiesPostdateShifts> driversShifts, List<DriverDayActivityDetailsLoader> activities, Dictionary<long, PeriodActivityCollection> vehiclesPeriods)
        {

            // A null or empty shift list adds nothing.
            if (driversShifts?.Count > 0)
            {
                foreach (var driversShift in driversShifts)
                {
                    // Drivers without a personnel number are skipped entirely, shifts included.
                    if (!string.IsNullOrEmpty(driversShift.PersonalId))
                    {
                        // Each shift tests the periods on its own, so a period that overlaps two
                        // shifts of the same driver yields two records.
                        foreach (DriverDayActivitiesPostdateShiftRow shift in driversShift.Shifts)
                        {
                            var asd = shift;
                            // A vehicle period matches if the shift starts or ends inside it, or
                            // if the period lies fully inside the shift. The indexer throws if the
                            // driver has no entry in vehiclesPeriods.
                            foreach (var period in vehiclesPeriods[driversShift.IdDriver].Where((z) => (asd.ShiftStart >= z.Start && asd.ShiftStart <= z.End) || (asd.ShiftEnd >= z.Start && asd.ShiftEnd <= z.End) || (z.Start >= asd.ShiftStart && z.End <= asd.ShiftEnd)))
                            {
                                // FindActivity runs once per matching period and searches the
                                // whole activities list each time. It returns null when no loader
                                // matches the driver.
                                Add(new StructurePriraVik()
                                {
                                    Begin = period.Start,
                                    End = period.End,
                                    TotalDrive = period.Drive,
                                    TotalWork = period.Work,
                                    FirstName = driversShift.FirstName,
                                    Name = driversShift.Name,
                                    PersonnelNumber = driversShift.PersonalId,
                                    VehicleLabel = period.VehicleName,
                                    DrivenKm = period.Km,
                                    ActivityDetailsRows = FindActivity(activities, driversShift.IdDriver)
                                });
                            }
                        }
                    }

                }
            }
        }

        public void ToFile()
        {
            // Only IOException is caught and shown to the user; any other exception from building
            // the name or writing leaves the method.
            try
            {
                // The timestamp is appended right after the base name with no separator. For
                // example, "export.csv" becomes "export" plus yyyyMMdd_HHmmss plus ".csv".
                // DateTime.Now makes it local time.
                string filename = System.IO.Path.GetFileNameWithoutExtension(DestinationFilePath.Name)
                    + string.Format("{0:yyyyMMdd_HHmmss}", DateTime.Now) + DestinationFilePath.Extension;

                // With no directory, nothing is written and no error is raised.
                if (this.DestinationFilePath.Directory != null)
                {
                    // File.CreateText writes UTF-8 without a byte-order mark. The timestamped name
                    // means an earlier export is normally not overwritten.
                    using (TextWriter sw = File.CreateText(System.IO.Path.Combine(this.DestinationFilePath.Directory.ToString(), filename)))
                    {
                        foreach (StructureBase structure in Records)
                        {
                            sw.WriteLine(structure);
                        }
                    }
                }
            }
            catch (IOException e)
            {
                // The IOException's message is shown in a Windows Forms message box and the method
                // returns normally.
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Returns the activity details of the first loader whose IdDriver equals driverId, or null
        /// when there is none.
        /// </summary>
        private static SortedSet<DriverDayActivityDetailsRow> FindActivity(List<DriverDayActivityDetailsLoader> activities, long driverId)
        {
            SortedSet<DriverDayActivityDetailsRow> result = null;
            DriverDayActivityDetailsLoader loader = null;
            // List.Find returns the first match, or null for this reference type when nothing
            // matches.
            loader = activities.Find((act) => act.IdDriver == driverId);
            if (loader != null)
            {
                result = loader.ActivityDetails;
            }
            return result;
        }
    }
}
