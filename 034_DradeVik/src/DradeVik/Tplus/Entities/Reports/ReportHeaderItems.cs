/*
 * Builds the lists of report headers offered for selection. Each header pairs a name obtained from
 * TextResources.GetText with a report number, a ReportType and a VehDriver value. GetReportHeaders
 * merges the single web archive entry, every analyse-view entry and the TPR entries, then orders
 * them by VehDriver. The optional CustomerSubscription flags and the withSpecialReports switch
 * decide which entries appear. The per-view and export builders can be narrowed to one number.
 * Every call creates new ReportHeader objects, so a caller can change them without affecting later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Resources;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Report.Enums;

namespace DradeVik.Tplus.Entities.Reports
{
    public static class ReportHeaderItems
    {
        /// <summary>
        /// Holds bare numbers only. One number can belong to different ReportTypes: 5 is both the
        /// web task-list archive entry and a TPR report below, and 1 is a TPR number. So this list
        /// alone cannot say which report type a number refers to.
        /// </summary>
        public static int[] ReportNumberToIncludeInDebugOnly = {1, 5, 6, 11, 21, 22, 601, 602, 603, 604, 701, 9004, 9001, 9002, 9000, 9003};

        /// <summary>
        /// A null subscription drops every subscription-gated entry. Expert and AutoReport analyse
        /// views then appear only when withSpecialReports is true, and the DlCheck and Expert TPR
        /// groups never appear.
        /// </summary>
        public static List<ReportHeader> GetReportHeaders(bool withSpecialReports = false
            , CustomerSubscription customerSubscription = null)
        {
            List<ReportHeader> reportHeaders = new List<ReportHeader>();

            reportHeaders.AddRange(GetReportHeadersArchiveViewWeb());
            // -1 requests no single view, so every ViewModes value is considered.
            reportHeaders.AddRange(GetReportHeadersAnalyseView(-1, withSpecialReports, customerSubscription));
            reportHeaders.AddRange(GetReportHeadersTPR(customerSubscription));

            // OrderBy is a stable sort, so entries with the same VehDriver keep their source
            // order: archive, then analyse view, then TPR. Example: driver entries (0) come first,
            // then vehicle entries (1) such as TPR number 5, and the web task list (VehDriver 2)
            // comes last.
            return reportHeaders.OrderBy(rpt => rpt.VehDriver).ToList();
        }

        /// <summary>
        /// Carries the same name text id and number 21 as the auto-report analyse-view entry, but
        /// returns it without any subscription or special-report check.
        /// </summary>
        public static List<ReportHeader> GetAutoReportHeaders()
        {
            return new List<ReportHeader>
            {
                new ReportHeader {Name = TextResources.GetText(8447, "AutoBericht Fahrer-Übertretungs-Zusammenfassung"), Number = 21, Type = ReportType.AnalyseView, VehDriver = 0}
            };
        }

        /// <summary>
        /// The base entries are always added. DlCheck adds 306–307, and Expert adds 200–201 and
        /// 601–606, but only when a subscription is given. The list keeps insertion order, not
        /// number order, so for example 306 and 200 come before 308.
        /// </summary>
        private static IEnumerable<ReportHeader> GetReportHeadersTPR(CustomerSubscription customerSubscription)
        {
            List<ReportHeader> reportHeaders = new List<ReportHeader>();
            var rt = ReportType.TPR;

            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(2747, "Zeiten/Spesen"), Number = 1, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3222, "Fahrerdetails"), Number = 2, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3223, "Fahrersaldi"), Number = 3, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3209, "Fahrzeugzeiten je Fahrer"), Number = 4, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3210, "Fahrerzeiten je Fahrzeug"), Number = 5, Type = rt, VehDriver = 1});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3445, "Zeiten/Spesen Details"), Number = 7, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3118, "Übertretungen"), Number = 104, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3361, "Übertretungen des Arbeitsrechts"), Number = 106, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3362, "Übertretungen, Belehrungsformular Fahrer"), Number = 108, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(4059, "Fahrzeug, Fahrten ohne Karte"), Number = 109, Type = rt, VehDriver = 1});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(4392, "Zeitbereiche mit Fahrzeug- aber ohne Fahrerdaten anzeigen"), Number = 110, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(4394, "Zeitbereiche mit Fahrer- aber ohne Fahrzeugdaten anzeigen"), Number = 111, Type = rt, VehDriver = 1});

            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3022, "Fahrerstammdaten"), Number = 300, Type = rt, VehDriver = 0});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3024, "Fahrzeugstammdaten"), Number = 301, Type = rt, VehDriver = 1});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(5736, "Unternehmens- und Kontrolldownloads, Unternehmens- An- und Abmeldungen"), Number = 302, Type = rt, VehDriver = 1});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3046, "Fahrzeug-Kalibrierungsdaten"), Number = 303, Type = rt, VehDriver = 1});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3954, "Fahrzeugereignisse und -störungen"), Number = 304, Type = rt, VehDriver = 1});
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(4013, "Fahrzeugereignisse und -störungen nach Fahrer"), Number = 305, Type = rt, VehDriver = 0});

            // Without a subscription both optional groups are skipped, and only the unconditional
            // reports are returned.
            if (customerSubscription != null)
            {
                if (customerSubscription.DlCheck)
                {
                    reportHeaders.Add(new ReportHeader { Name = TextResources.GetText(4677, "Führerscheinkontrolle"), Number = 306, Type = rt, VehDriver = 0 });
                    reportHeaders.Add(new ReportHeader { Name = TextResources.GetText(4698, "Führerscheinkontrolle Bescheinigung"), Number = 307, Type = rt, VehDriver = 0 });
                }
                if (customerSubscription.Expert)
                {
                    reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3219, "Fahrzeug Linien- / Reiseverkehr und Verbrauch"), Number = 200, Type = rt, VehDriver = 1});
                    reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(3220, "Rückerstattungsantrag Mineralölsteuer"), Number = 201, Type = rt, VehDriver = 1});
                    reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(5709, "Übertretungen Grafik Monatsstatistik"), Number = 601, Type = rt, VehDriver = 0});
                    reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(5710, "Übertretungen Grafik Rangliste"), Number = 602, Type = rt, VehDriver = 0});
                    reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(6555, "Fahrerauswertung Geschwindigkeits-Ranking Quartale"), Number = 603, Type = rt, VehDriver = 0});
                    reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(6557, "Fahrerauswertung Geschwindigkeitsverteilung Grafik"), Number = 604, Type = rt, VehDriver = 0});
                    reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(9214, "Übertretungen Unternehmen - Zusammenfassung"), Number = 606, Type = rt, VehDriver = 0});
                }
            }
            // These entries come after the optional groups and are added whatever the subscription
            // says.
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(4827, "Tätigkeitsjournal"), Number = 308, Type = rt, VehDriver = 0 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(5263, "Fähre / Zug"), Number = 309, Type = rt, VehDriver = 0 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(6161, "Fahrzeugpräsenzzeiten je Fahrer, Zusammenfassung"), Number = 311, Type = rt, VehDriver = 0 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(6382, "Mindestlohn gemäss MiLoG"), Number = 312, Type = rt, VehDriver = 0 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(6920, "Fahrerkarten-Downloads"), Number = 313, Type = rt, VehDriver = 0 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(7723, "Fahrer Landeingaben"), Number = 314, Type = rt, VehDriver = 0 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(7799, "Fahrzeug Landeingaben"), Number = 315, Type = rt, VehDriver = 1 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(9054, "Be- und Entladevorgänge der Fahrer"), Number = 320, Type = rt, VehDriver = 0 });
            reportHeaders.Add(new ReportHeader {Name = TextResources.GetText(9074, "Fahrzeug Be- und Entladevorgänge"), Number = 321, Type = rt, VehDriver = 1 });
            reportHeaders.Add(new ReportHeader { Name = TextResources.GetText(4744, "Wochendurchschnitt Gesetz"), Number = 501, Type = rt, VehDriver = 0 });

            // Runs after the whole list is built, so in demo mode every TPR entry, optional ones
            // included, gets number 0 while its name and VehDriver stay unchanged. Analyse-view
            // and archive entries built elsewhere keep their numbers.
            if (customerSubscription != null && customerSubscription.IsDemo)
                reportHeaders.ForEach(x => x.Number = 0);
            
            return reportHeaders;
        }

        /// <summary>
        /// Walks every ViewModes value, or only viewModeAnalyseView when that is positive. A value
        /// with no matching case adds nothing, including a positive number that matches no case.
        /// Number is the view value itself, except that the two special reports set 21 and 22
        /// explicitly.
        /// </summary>
        public static List<ReportHeader> GetReportHeadersAnalyseView(int viewModeAnalyseView = -1
            , bool withSpecialReports = false, CustomerSubscription customerSubscription = null)
        {
            List<ReportHeader> reportHeaders = new List<ReportHeader>();

            Array analyseViews = Enum.GetValues(typeof (ViewModes));
            // Zero and negative values both mean all views, so a view value of 0 cannot be
            // requested on its own. The archive builder below differs: there 0 already selects a
            // single view.
            if (viewModeAnalyseView > 0)
            {
                analyseViews = new[] {viewModeAnalyseView};
            }
            var rt = ReportType.AnalyseView;
            
            // Enum.GetValues returns the members sorted by the unsigned magnitude of their values,
            // so the output follows that order, not declaration order.
            foreach (int view in analyseViews)
            {
                switch (view)
                {
                    case (int)ViewModes.Driver:
                        var rpt = new ReportHeader { Name = TextResources.GetText(7047, "Tagesgrafik Fahrer"), Number = view, Type = rt, VehDriver = 0 };
                        reportHeaders.Add(rpt);
                        break;
                    case (int)ViewModes.DriverWeek:
                        rpt = new ReportHeader { Name = TextResources.GetText(1553, "Wochenübersicht Fahrer"), Number = view, Type = rt, VehDriver = 0 };
                        reportHeaders.Add(rpt);
                        break;
                    
                    case (int)ViewModes.Vehicle:
                        rpt = new ReportHeader { Name = TextResources.GetText(7048, "Tagesgrafik Fahrzeug"), Number = view, Type = rt, VehDriver = 1 };
                        reportHeaders.Add(rpt);
                        break;
                    case (int)ViewModes.VehicleWeek:
                        rpt = new ReportHeader { Name = TextResources.GetText(2413, "Wochenübersicht Fahrzeug"), Number = view, Type = rt, VehDriver = 1 };
                        reportHeaders.Add(rpt);
                        break;

                    // With a null subscription only withSpecialReports can enable the expert view.
                    // With a subscription, its Expert flag is enough.
                    case (int)ViewModes.ExpertInfringementReport:
                        if (withSpecialReports || (customerSubscription != null && customerSubscription.Expert))
                        {
                            rpt = new ReportHeader { Name = TextResources.GetText(8448, "Übertretungen Expert-Ansicht"), Number = view, Type = rt, VehDriver = 0 };
                            reportHeaders.Add(rpt);
                        }
                        break;

                    case (int)ViewModes.IxneTia_21:
                        // Works like the expert view, but gated by the subscription's AutoReport
                        // flag.
                        if (withSpecialReports || (customerSubscription != null && customerSubscription.AutoReport))
                        {
                            reportHeaders.Add(new ReportHeader { Name = TextResources.GetText(8447, "AutoBericht Fahrer-Übertretungs-Zusammenfassung"), Number = 21, Type = rt, VehDriver = 0 });
                        }
                        break;

                    case (int)ViewModes.Standard_PDF_22:
                        // Only withSpecialReports matters here; no subscription flag can add this
                        // entry.
                        if (withSpecialReports)
                        {
                            reportHeaders.Add(new ReportHeader { Name = TextResources.GetText(8449, "Standard_PDF_22"), Number = 22, Type = rt, VehDriver = 0 });
                        }
                        break;

                    default:
                        break;
                }
            }

            return reportHeaders;
        }

        /// <summary>
        /// Only negative values mean all archive views; 0 and above narrow the loop to that single
        /// number. VehDriver is 0 for driver views, 1 for vehicle views and 2 for the task list.
        /// </summary>
        public static List<ReportHeader> GetReportHeadersArchiveView(int viewModeArchive = -1, bool withSpecialReports = false)
        {
            List<ReportHeader> reportHeaders = new List<ReportHeader>();

            Array archiveViews = Enum.GetValues(typeof(ArchiveViewModes));
            if (viewModeArchive >= 0)
            {
                // A number with no matching case gives an empty list, not an error.
                archiveViews = new[] { viewModeArchive };
            }
            var rt = ReportType.ArchiveView;
            
            foreach (int view in archiveViews)
            {
                switch (view)
                {
                    case (int)ArchiveViewModes.DriverGroup:
                        var rpt = new ReportHeader { Name = TextResources.GetText(5802, "Gruppe Fahrer"), Number = view, Type = rt, VehDriver = 0 };
                        reportHeaders.Add(rpt);
                        break;
                    case (int) ArchiveViewModes.DriverListing:
                        rpt = new ReportHeader {Name = TextResources.GetText(5800, "Übersicht Fahrer"), Number = view, Type = rt, VehDriver = 0};
                        reportHeaders.Add(rpt);
                        break;
                    case (int)ArchiveViewModes.TodoList:
                        rpt = new ReportHeader { Name = TextResources.GetText(5541, "Aufgabenliste"), Number = view, Type = rt, VehDriver = 2 };
                        reportHeaders.Add(rpt);
                        break;

                    case (int) ArchiveViewModes.VehicleGroup:
                        rpt = new ReportHeader {Name = TextResources.GetText(5806, "Gruppe Fahrzeuge"), Number = view, Type = rt, VehDriver = 1};
                        reportHeaders.Add(rpt);
                        break;
                    case (int) ArchiveViewModes.VehicleListing:
                        rpt = new ReportHeader {Name = TextResources.GetText(5804, "Übersicht Fahrzeug"), Number = view, Type = rt, VehDriver = 1};
                        reportHeaders.Add(rpt);
                        break;

                    default:
                        break;
                }
            }

            return reportHeaders;
        }

        /// <summary>
        /// Always returns exactly one entry, built without consulting ArchiveViewModes: the
        /// task-list name with " Web" appended, number 5 and VehDriver 2.
        /// </summary>
        public static List<ReportHeader> GetReportHeadersArchiveViewWeb()
        {
            List<ReportHeader> reportHeaders = new List<ReportHeader>();
            var rt = ReportType.ArchiveView;
            {
                // Appending " Web" sets this entry's name apart from the ArchiveViewModes
                // task-list entry, which uses the same text id.
                var rpt = new ReportHeader { Name = TextResources.GetText(5541, "Aufgabenliste") + " Web", Number = 5, Type = rt, VehDriver = 2 };
                reportHeaders.Add(rpt);
            }
    
            return reportHeaders;
        }

        /// <summary>
        /// Only the DriversExpertView case produces an entry, and only when withSpecialExports is
        /// true, so by default the result is empty. An exportNr above 0 narrows the loop to that
        /// one number. 0 or a negative number means all ExportTypes.
        /// </summary>
        public static List<ReportHeader> GetReportHeadersExports(int exportNr
            , bool withSpecialExports = false)
        {
            List<ReportHeader> reportHeaders = new List<ReportHeader>();

            Array exports = Enum.GetValues(typeof(ExportTypes));
            if (exportNr > 0)
            {
                exports = new[] { exportNr };
            }
            var rt = (ReportType.Export);

            foreach (int export in exports)
            {
                switch (export)
                {
                    case (int)ExportTypes.DriversExpertView:
                        if (withSpecialExports)
                        {
                            // The name is a fixed string here, not a TextResources lookup like the
                            // other headers.
                            var rpt = new ReportHeader{Name = "Export Übertretungen", Number = export, Type = rt, VehDriver = 0 };
                            reportHeaders.Add(rpt);
                        }
                        break;

                    default:
                        break;
                }
            }

            return reportHeaders;
        }
    }
}
