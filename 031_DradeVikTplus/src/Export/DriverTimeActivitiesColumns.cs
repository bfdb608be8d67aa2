/*
 * Builds the export columns for driver activity times, mapping each fixed key to a column with a
 * translated heading and, for dates, a format string. A flag swaps the activity-time headings for
 * their shift-time variants. An optional list of report columns appends one column per visible
 * entry. Every call creates new dictionary and column objects, so callers may change what is
 * returned without affecting later calls.
 */
using System.Collections.Generic;
using DradeVik.Resources;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Export;

namespace DradeVik.Tplus.Export
{
    public static class DriverTimeActivitiesColumns
    {
        /// <summary>
        /// Both parameters are optional: with the defaults only the fixed columns come back, with
        /// the plain activity headings.
        /// </summary>
        public static Dictionary<string, ExportColumn> GetColumnsForExport(bool columnsShiftTimeRelated = false, List<TariffDataReportColumn> reportColumnList = null)
        {
            var exportColumns = new Dictionary<string, ExportColumn>();
            exportColumns.Add("PersonalNumber", new ExportColumn { TranslatedName = TextResources.GetText(1268, "Personalnummer") });
            exportColumns.Add("Name", new ExportColumn { TranslatedName = TextResources.GetText(1812, "Name") });
            exportColumns.Add("FirstName", new ExportColumn { TranslatedName = TextResources.GetText(369, "Vorname") });
            exportColumns.Add("FullName", new ExportColumn { TranslatedName = TextResources.GetText(1269, "Vorname Nachname") });
            exportColumns.Add("CountryCode", new ExportColumn { TranslatedName = TextResources.GetText(7290, "Ländercode") });
            exportColumns.Add("Date", new ExportColumn { TranslatedName = TextResources.GetText(76, "Datum"), Format = "dd.MM.yyyy" });
            // Heading and format each hold a semicolon that pairs a date part with a time part, so
            // under semicolon-separated output one period value fills two fields, date then time,
            // each with its own heading.
            exportColumns.Add("PeriodStart", new ExportColumn { TranslatedName = TextResources.GetText(7017, "Anfang Periode") + ";" + TextResources.GetText(2837, "Zeit"), Format = "dd.MM.yyyy;HH:mm" });
            exportColumns.Add("PeriodEnd", new ExportColumn { TranslatedName = TextResources.GetText(7018, "Ende Periode") + ";" + TextResources.GetText(2837, "Zeit"), Format = "dd.MM.yyyy;HH:mm" });

            // Only the activity-time columns from here through PauseTime depend on
            // columnsShiftTimeRelated; every other heading is the same either way.
            var translation = columnsShiftTimeRelated ? TextResources.GetText(7019, "Präsenzzeit in Schichtzeit") : TextResources.GetText(2610, "Präsenzzeit");
            exportColumns.Add("PresenceTime", new ExportColumn { TranslatedName = translation });
            translation = columnsShiftTimeRelated ? TextResources.GetText(7020, "Lenkzeit in Schichtzeit") : TextResources.GetText(1642, "Lenkzeit");
            exportColumns.Add("DriveTime", new ExportColumn { TranslatedName = translation });
            translation = columnsShiftTimeRelated ? TextResources.GetText(7021, "Arbeitszeit in Schichtzeit") : TextResources.GetText(1710, "Arbeitszeit");
            exportColumns.Add("WorkTime", new ExportColumn { TranslatedName = translation });
            translation = columnsShiftTimeRelated ? TextResources.GetText(7022, "Bereitschaftszeit in Schichtzeit") : TextResources.GetText(2608, "Bereitschaftszeit");
            exportColumns.Add("StandbyTime", new ExportColumn { TranslatedName = translation });
            translation = columnsShiftTimeRelated ? TextResources.GetText(7114, "Fahrt + Arbeit in Schichtzeit") : TextResources.GetText(7115, "Fahrt + Arbeit");
            exportColumns.Add("ActivityWorkTime", new ExportColumn { TranslatedName = translation });
            translation = columnsShiftTimeRelated ? TextResources.GetText(0, "Fahrt + Arbeit + Bereitschaftszeit in Schichtzeit") : TextResources.GetText(0, "Fahrt + Arbeit + Bereitschaftszeit");
            exportColumns.Add("DriverWorkStandbyTime", new ExportColumn { TranslatedName = translation });
            translation = columnsShiftTimeRelated ? TextResources.GetText(7116, "Pause in Schichtzeit") : TextResources.GetText(102, "Pause");
            exportColumns.Add("PauseTime", new ExportColumn { TranslatedName = translation });
            exportColumns.Add("Target", new ExportColumn { TranslatedName = TextResources.GetText(0, "Sollzeit") });
            exportColumns.Add("LastCollectionDateTime", new ExportColumn { TranslatedName = TextResources.GetText(7023, "Letzter Download") });
            exportColumns.Add("UsedVehicleLicencePlate", new ExportColumn { TranslatedName = TextResources.GetText(0, "Fahrzeug Kennzeichen") });
            exportColumns.Add("UsedVehicleLabel", new ExportColumn { TranslatedName = TextResources.GetText(0, "Fahrzeug Beschreibung") });
            exportColumns.Add("UsedVehicleFleetNr", new ExportColumn { TranslatedName = TextResources.GetText(0, "Fahrzeug Flottennummer") });
            exportColumns.Add("UsedVehicleStartKm", new ExportColumn { TranslatedName = TextResources.GetText(0, "Fahrzeug Km Anfang") });
            exportColumns.Add("UsedVehicleEndKm", new ExportColumn { TranslatedName = TextResources.GetText(0, "Fahrzeug Km Ende") });
            exportColumns.Add("SupplementType1Description", new ExportColumn { TranslatedName = TextResources.GetText(0, "Zusatszeit Beschreibung") });
            exportColumns.Add("SupplementType1Value", new ExportColumn { TranslatedName = TextResources.GetText(0, "Zusatszeit Wert") });
            exportColumns.Add("SupplementType2Description", new ExportColumn { TranslatedName = TextResources.GetText(0, "Abwesenheit Beschreibung") });
            exportColumns.Add("SupplementType2Value", new ExportColumn { TranslatedName = TextResources.GetText(0, "Abwesenheit Wert") });
            exportColumns.Add("SupplementType3Total", new ExportColumn { TranslatedName = TextResources.GetText(0, "Spesen Total") });

            // The null-conditional test treats a null list like an empty one, so no report columns
            // are added.
            if(reportColumnList?.Count > 0)
            {
                foreach(var reportColumn in reportColumnList)
                {
                    // Hidden report columns are left out. Each visible one gets the key Report
                    // plus its Id, so Id 12 gives Report12, and keeps its own Name untranslated.
                    // Two visible entries with the same Id make Dictionary.Add throw
                    // ArgumentException.
                    if(reportColumn.Visible)
                    {
                        var columnKey = string.Format("Report{0}", reportColumn.Id);
                        exportColumns.Add(columnKey, new ExportColumn { TranslatedName = reportColumn.Name });
                    }
                }
            }

            // ColumnName is filled last so the report columns get it too, and it always equals the
            // key. Setting a property on a value during enumeration is allowed because the
            // dictionary itself is not modified.
            foreach (var pair in exportColumns)
                pair.Value.ColumnName = pair.Key;

            return exportColumns;
        }

    }
}
