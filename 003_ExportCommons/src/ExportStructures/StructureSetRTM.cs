using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GaltaFen.DataContract.TachoGroups;

using DradeVik.Tplus.Queries;

namespace ExportCommons.ExportStructures
{
    /// <summary>
    /// RTM bookings made from tachograph activity details. Records are kept unique by personnel
    /// number and start time.
    /// </summary>
    public class StructureSetRTM : StructureSetBase
    {
        /// <summary>
        /// Runs synchronously, so callers observe when it finishes and can catch its
        /// exceptions.
        /// </summary>
        public void AddStamps(List<DriverDayActivityDetailsLoader> activities)
        {
            if (activities?.Count > 0)
            {
                foreach (DriverDayActivityDetailsLoader act in activities)
                {
                    // The null test comes before Count is read, so a null ActivityDetails is
                    // skipped.
                    if (act.ActivityDetails != null && act.ActivityDetails.Count != 0 && !string.IsNullOrEmpty(act.PersonalId))
                    {
                        foreach (DriverDayActivityDetailsRow actDetail in act.ActivityDetails)
                        {
                            BookingTypeRTM type = GetRTMType(actDetail.FlagActivity);
                            // Unmapped activity types and zero-duration activities are left out.
                            if (type != BookingTypeRTM.Unk && actDetail.MtDuration != 0)
                            {
                                Add(new StructureRTM()
                                {
                                    Index = actDetail.IdEvent,
                                    PersonnelNumber = act.PersonalId,
                                    Start = actDetail.DateTimeFull,
                                    Type = type
                                });
                            }
                        }
                    }
                }
                // Runs after all drivers are added and compares neighbours in insertion order;
                // the 02:00 rule applies only within the same driver.
                FilterEvents();
            }
        }

        /// <summary>
        /// Drops a record that repeats the previous record's event index. It also drops a record
        /// that starts at exactly 02:00 with the same type as the previous one of the same driver. The comparison is
        /// against the list as it was before any removal.
        /// </summary>
        private void FilterEvents()
        {

            List<StructureRTM> deletes = new List<StructureRTM>();
            for (int i = 0; i < Records.Count; i++)
            {
                StructureRTM act = (StructureRTM)Records[i];
                if (i > 0)
                {
                    if ((((StructureRTM)Records[i - 1]).Type == act.Type && act.Start.TimeOfDay == TimeSpan.Parse("02:00") &&
                         ((StructureRTM)Records[i - 1]).PersonnelNumber == act.PersonnelNumber) ||
                        ((StructureRTM)Records[i - 1]).Index == act.Index)
                    {
                        deletes.Add(act);
                    }
                }
            }

            foreach (StructureRTM delete in deletes)
            {
                Records.Remove(delete);
            }
        }

        /// <summary>
        /// Only the bits in the mask take part. Undefined (a bit outside the mask, so no activity
        /// bit is left) counts as a pause, and any other combination maps to Unk.
        /// </summary>
        private BookingTypeRTM GetRTMType(ActivityDetailFlags flag)
        {
            switch (flag & (ActivityDetailFlags)0x80007F)
            {
                case ActivityDetailFlags.None:
                case ActivityDetailFlags.NormalPause:
                    return BookingTypeRTM.Pause;
                case ActivityDetailFlags.Drive:
                    return BookingTypeRTM.Fahrt;
                case ActivityDetailFlags.Work:
                    return BookingTypeRTM.Arbeit;
                case ActivityDetailFlags.Standby:
                    return BookingTypeRTM.Bereitschaft;
                default:
                    return BookingTypeRTM.Unk;
            }
        }

        public void ToFile()
        {
            using (TextWriter sw = File.CreateText(DestinationFilePath.FullName))
            {
                foreach (StructureBase structure in Records)
                {
                    sw.WriteLine(structure);
                }
            }
        }

        /// <summary>
        /// A second booking with the same start time and personnel number is dropped, even if its
        /// type differs. The search is linear, so adding n records costs O(n²).
        /// </summary>
        public override void Add(StructureBase structure)
        {
            if (Records.Find(x => ((StructureRTM)x).Start == ((StructureRTM)structure).Start && ((StructureRTM)x).PersonnelNumber == ((StructureRTM)structure).PersonnelNumber) == null)
            {
                base.Add(structure);
            }
        }
    }
}
