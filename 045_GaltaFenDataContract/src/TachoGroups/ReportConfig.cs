/*
 * Defines a saved report configuration and its setting entries. A ReportConfig names the report,
 * holds its number and carries a list of ReportConfigSettings. Each entry links back through
 * ReportConfigId and sets one setting's custom label and its visibility, summary and
 * grid-parameter flags. An entry can also carry InfringementAdvisingReportSettings. Column
 * constants give the storage names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Infringements;

namespace GaltaFen.DataContract.TachoGroups
{
    [DataContract]
    public class ReportConfig: ModelBase
    {
        #region Constants

        public const string IdColumn = "id";
        public const string NameColumn = "name";
        public const string ReportNameColumn = "report_name";
        public const string ReportNumberColumn = "report_number";
        

        #endregion

        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ReportName{ get; set; }
        [DataMember]
        public int ReportNumber { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until it is assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<ReportConfigSettings> SettingsList { get; set; }
        
        /// <summary>
        /// Returns Name as it is, so the result is null when Name is unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

    }
    
    [Serializable]
    [DataContract]
    public class ReportConfigSettings
    {
        #region Constants

        public const string ReportConfigIdColumn = "report_config_id";
        public const string SettingNameColumn = "setting_name";
        public const string CustomLabelColumn = "custom_label";
        public const string IsVisibleColumn = "is_visible";
        public const string IsSummaryColumn = "is_summary";
        public const string IsReportGridParamColumn = "is_report_grid_param";
        public const string InfringementAdvisingReportSettingsColumn = "infringement_advising_report_settings";
        
        #endregion

        [DataMember]
        public int ReportConfigId { get; set; }
        [DataMember]
        public string SettingName { get; set; }
        [DataMember]
        public string CustomLabel { get; set; }
        [DataMember]
        public bool IsVisible{ get; set; }
        [DataMember]
        public bool IsSummary { get; set; }
        /// <summary>
        /// A reference that stays null unless it is assigned. Its storage name is
        /// InfringementAdvisingReportSettingsColumn.
        /// </summary>
        [DataMember]
        public InfringementAdvisingReportSettings InfringementAdvisingReportSettings { get; set; }
        [DataMember]
        public bool IsReportGridParam { get; set; }
    }
    
}
