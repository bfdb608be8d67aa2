using System;
using System.Collections.Generic;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.TachoGroups;

namespace ExportCommons
{
    /// <summary>
    /// The advanced export's column types (the value type each configured column holds in the result table) and the
    /// event subtypes its driver events sum together.
    /// </summary>
    public partial class AdvancedExport
    {
        static AdvancedExport()
        {
            _listDataFieldsDriverObject = GetListOfDataFieldsDriverObject();
            _listDataFieldsParameters = GetListOfDataFieldsParameters();
            _listDataFieldsDriverTimeActivitiesObject = GetListOfDataFieldsDriverTimeActivitiesObject();
            _listDataFieldsSupplementsObject = GetListOfDataFieldsSupplementsObject();
            _listDataFieldsDriverDayActivityExtendedObject = GetListOfDataFieldsDriverDayActivityExtendedObject();
            _listDataFieldsVehiclesDrivenByDriverObject = GetListOfDataFieldsVehiclesDrivenByDriverObject();
            _listDataFieldsDriverEventsObject = GetListOfDataFieldsDriverEventsObject();
            // Sources of one value per driver or row, not a list of items a row each.
            _dataSourcesNotToFillTable = new[]
            {
                AdvancedExportDataSourceType.Undefined, AdvancedExportDataSourceType.Parameters, AdvancedExportDataSourceType.Driver,
                AdvancedExportDataSourceType.SpecialValue, AdvancedExportDataSourceType.MultipleSources
            };
        }

        /// <summary>
        /// The event subtypes reported as one (drive): work, drive and standby when sumWorkDriveStandBy is set, and
        /// those named in sumEventTypes (names or numbers, separated by ',', ';' or blanks); null when none.
        /// </summary>
        private static EventSubtypes[] GetEventTypesToSumTogether(bool sumWorkDriveStandBy, string sumEventTypes)
        {
            var types = new List<EventSubtypes>();
            if (sumWorkDriveStandBy)
            {
                types.AddRange(new[] { EventSubtypes.DriverWork, EventSubtypes.DriverDrive, EventSubtypes.DriverStandby });
            }

            foreach (var name in (sumEventTypes ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Enum.TryParse(name, true, out EventSubtypes type) && !types.Contains(type))
                {
                    types.Add(type);
                }
            }

            return types.Count > 0 ? types.ToArray() : null;
        }

        /// <summary>
        /// The type of the column's values: the type of its field in its source (a parameter by its name), the
        /// vehicles driven as their joined text, a special value's own, a multi-source expression's double;
        /// text where the field is unknown.
        /// </summary>
        private static Type GetExportColumnType(ExportColumn exportColumn, out AdvancedExportDataSourceType dataSourceType)
        {
            dataSourceType = exportColumn.DataSourceType ?? AdvancedExportDataSourceType.Undefined;
            Dictionary<string, Type> fields = null;
            string fieldName = exportColumn.DataSourceFieldName;
            switch (dataSourceType)
            {
                case AdvancedExportDataSourceType.Parameters:
                    fields = _listDataFieldsParameters;
                    fieldName = exportColumn.ParameterName ?? fieldName;
                    break;
                case AdvancedExportDataSourceType.Driver:
                    fields = _listDataFieldsDriverObject;
                    break;
                case AdvancedExportDataSourceType.DriverTimeActivities:
                    fields = _listDataFieldsDriverTimeActivitiesObject;
                    break;
                case AdvancedExportDataSourceType.DriverSupplement:
                    fields = _listDataFieldsSupplementsObject;
                    break;
                case AdvancedExportDataSourceType.DriverDayActivityExtended:
                    fields = _listDataFieldsDriverDayActivityExtendedObject;
                    break;
                case AdvancedExportDataSourceType.DriverEvents:
                    fields = _listDataFieldsDriverEventsObject;
                    break;
                case AdvancedExportDataSourceType.SpecialValue:
                    if (exportColumn.SpecialValue == SpecialColumnValue.DayDate)
                        return typeof(DateTime);
                    if (exportColumn.SpecialValue == SpecialColumnValue.TotalValueNumeric)
                        return typeof(double);
                    break;
                case AdvancedExportDataSourceType.MultipleSources:
                    return typeof(double);
            }

            return fields != null && fieldName != null && fields.TryGetValue(fieldName, out Type type) ? type : typeof(string);
        }
    }
}
