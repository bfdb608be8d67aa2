/*
 * Writes JSON snapshots of an infringement check's inputs and outputs into a UnitTestRefs folder
 * under the user's personal folder. PreInfri handles the sorted events and the law settings and
 * widens the check window. PostInfri handles the infringements and, when an interpreter is given,
 * its pause and rest collections. StoreRef writes each snapshot, reads it back and logs any
 * serialize/deserialize differences. TestCompare also diffs the events against a saved reference,
 * but only when a ToCompare folder exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DradeVik.Tplus.Utils.NewtonsoftJson;
using DradeVik.Tplus.Utils.KellermannCompareNetObjects;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities;

namespace TachoPlus.Infringements.DriverRules
{
    class CreateTestReferences
    {

        /// <summary>
        /// Create references to be used with unit test project TachoPlus.InfringementTests
        /// </summary>
        internal static void PreInfri(EventsCollection events, LawSettings lawSettings, 
                                        ref DateTime checkInfringementsStart, ref DateTime checkInfringementsEnd)
        {
            // Sorts the caller's collection in place. The window below reads the first and last
            // elements, so at least one event is required.
            events.Sort();
            // The window runs from 21 days before the first event to 8 days after the last, each
            // cut to midnight: a first event at 14:30 on day D gives day D-21 at 00:00.
            checkInfringementsStart = events[0].DateTime.AddDays(-21).Date;
            checkInfringementsEnd = events[(events.Count - 1)].DateTime.AddDays(8).Date;
            StoreRef(lawSettings, "LawSettings");

            string localAppData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "UnitTestRefs");
            Directory.CreateDirectory(localAppData);
            // Events are written directly, without the StoreRef round-trip check, and are then
            // compared against any saved reference.
            string fileName = System.IO.Path.Combine(localAppData, "Events");
            events.ToJson(fileName);
            TestCompare(events, "Events");
        }

        /// <summary>
        /// Create references to be used with unit test project TachoPlus.InfringementTests
        /// </summary>
        internal static void PostInfri(List<Infringement> infringements, LawInterpretation lawInterpreter = null)
        {
            // The list goes through FinesCalculation.PrepareTEBlocs before it is serialized, so
            // the snapshot reflects that step.
            FinesCalculation.PrepareTEBlocs(infringements);
            StoreRef(infringements, "Infringements");
            if (lawInterpreter == null)
                return;

            StoreRef(lawInterpreter.Pauses, "Pauses");
            StoreRef(lawInterpreter.DriversRestTimes, "Rests");
            StoreRef(lawInterpreter.FerryTrains, "FerryTrains");
            StoreRef(lawInterpreter.WeeklyRests, "WeeklyRests");
            StoreRef(lawInterpreter.DriversRestTimes, "DriversRestTimes");
        }

        private static void StoreRef<T>(T item, string name, bool check = true)
        {
            string localAppData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "UnitTestRefs");
            Directory.CreateDirectory(localAppData);
            string fileName = System.IO.Path.Combine(localAppData, name);
            item.ToJson(fileName);
            if (check)
            {
                // The file just written is read back as T and deep-compared with the in-memory
                // item; differences go to <name>_diff.txt.
                string diffFile = fileName + "_diff.txt";
                T item2 = NewtonsoftTplus.FromJson<T>(fileName);
                item.DeepDiff(item2, diffFile, string.Format("{0}  serialize deserialize test", name), CompareNetObjects.LogMode.Both, 50);
            }
        }


        private static void TestCompare<T>(T item, string name)
        {
            string localAppData = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "UnitTestRefs", "ToCompare");
            // Comparison is opt-in: without the ToCompare folder nothing is read.
            if (!Directory.Exists(localAppData))
            {
                return;
            }

            string fileName = System.IO.Path.Combine(localAppData, name);
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            string diffFile = fileName + "_diff.txt";
            T item2 = NewtonsoftTplus.FromJson<T>(fileName);
            item.DeepDiff(item2, diffFile, string.Format("{0}  serialize deserialize test", name), CompareNetObjects.LogMode.Both, 500000);
        }
    }
}
