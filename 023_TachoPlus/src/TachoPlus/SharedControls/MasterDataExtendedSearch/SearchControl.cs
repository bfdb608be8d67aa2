/*
 * Builds the filter part of an extended master-data search from a group of condition rows that the
 * user edits. The constructor loads every user, and Initialize loads document types, groups and
 * tags when the search covers documents, then adds the first row. Each row is a SearchControlRow
 * that receives the shared conditions list, and the add and delete handlers keep every row's view
 * of its siblings current. GetSQLQuery walks the rows in display order, and CompileSQLQuery writes
 * one predicate per row and per sub-condition, joined with AND. The values the user enters are not
 * written into the text; each goes into the caller's sqlCommands dictionary under an @value_N
 * name, where N is the dictionary's count at that moment.
 */
using DradeVik;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Windows;
using DradeVik.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TachoPlus.SharedControls;
using Tplus.Entities;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DocumentManagement;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.SharedControls.MasterDataExtendedSearch {
    public partial class SearchControl : UserControl {
        /// <summary>
        /// Chooses which column catalog GetPossibleConditions returns and whether Initialize loads
        /// document data; the constructor sets it before Initialize runs.
        /// </summary>
        public SearchType SearchType {
            get;
            set;
        }

        /// <summary>
        /// Document groups handed to each row; for document searches Initialize fills it from
        /// company and driver groups, then replaces it with a new list deduplicated on Id.
        /// </summary>
        private List<DocumentGroup>? documentGroups = new List<DocumentGroup>();
        /// <summary>
        /// Tag names loaded for document searches and passed to every row.
        /// </summary>
        private List<string> selectPanelItems = new List<string>();
        /// <summary>
        /// Rows in the order they were added; AddCondition and the delete handler keep it in step
        /// with flowLayoutPanel's controls, and each row receives this same list by reference.
        /// </summary>
        private List<SearchControlRow> conditions = new List<SearchControlRow>();
        /// <summary>
        /// Parameter store owned by the caller. Each new parameter name is derived from its current
        /// Count, so names stay unique only while entries are added and never removed.
        /// </summary>
        private Dictionary<string, object> sqlCommands;
        private UserLoader? _userLoader;
        private DocumentLoader? _documentsLoader;
        /// <summary>
        /// Every user, loaded once in the constructor and shared with each row.
        /// </summary>
        private List<User> users;
        /// <summary>
        /// Document types mapped to their properties; it stays empty until Initialize loads it, so
        /// only rows created after loading get document-property sub-conditions.
        /// </summary>
        private Dictionary<DocumentType, List<DocumentTypeProperty>> documentTypes = new Dictionary<DocumentType, List<DocumentTypeProperty>>();

        /// <summary>
        /// Builds the layout only; sqlCommands and users stay unset, so GetSQLQuery and
        /// AddCondition depend on the public constructor.
        /// </summary>
        private SearchControl() {
            InitializeComponent();
        }

        public SearchControl(SearchType searchType, Dictionary<string, object> _sqlCommands, string groupTitle) {
            InitializeComponent();
            sqlCommands = _sqlCommands;

            // Users are loaded synchronously before Initialize, so the first row already has the
            // full user list.
            _userLoader = new UserLoader(Properties.MainProperties.ConnectionString);
            users = _userLoader.GetAllUsers();

            // Replaces the group box text that the designer sets.
            groupBox_SearchGroup.Text = groupTitle;
            SearchType = searchType;
            // Initialize is async void. For non-document searches it adds the first row before the
            // constructor returns. For document searches the constructor returns at the first
            // await, and the first row appears only after loading finishes.
            Initialize();
        }

        public delegate void SizeChangedHandler(object sender, EventArgs e);

        public event SizeChangedHandler? CustomOnSizeChanged;

        private void button_AddCondition_Click(object? sender, EventArgs e) {
            AddCondition();
        }

        private void AddCondition() {
            // Each row gets a fresh condition catalog from GetPossibleConditions, together with
            // the shared lists passed by reference.
            var newSearch = new SearchControlRow(SearchType, conditions, GetPossibleConditions(), users, documentTypes, documentGroups, selectPanelItems);
            newSearch.OnDeleteCondition += SearchControlRow_OnDeleteCondition;
            newSearch.OnAddCondition += SearchControlRow_OnAddCondition;
            flowLayoutPanel.Controls.Add(newSearch);
            conditions.Add(newSearch);

            // Sends the full list to every row, not only the new one, so each row sees the current
            // set of siblings.
            foreach (var condition in conditions) {
                condition.UpdateExistingConditions(conditions);
            }

            Refresh();
        }

        /// <summary>
        /// A row's own add request takes the same path as the add button.
        /// </summary>
        private void SearchControlRow_OnAddCondition(object? sender, EventArgs e) {
            AddCondition();
        }

        private void SearchControlRow_OnDeleteCondition(object? sender, EventArgs e) {
            // sender is the row that raised the event; removing it from both the list and the
            // panel keeps the two in step.
            conditions.Remove((sender as SearchControlRow)!);
            flowLayoutPanel.Controls.Remove((sender as SearchControlRow)!);
            if ((sender as SearchControlRow)!.SelectTagsForm != null) {
                (sender as SearchControlRow)!.SelectTagsForm.Hide();
            }

            // The remaining rows get the shortened list, and any tag picker open on them is hidden
            // as well.
            foreach (var condition in conditions) {
                condition.UpdateExistingConditions(conditions);
                if (condition.SelectTagsForm != null) {
                    condition.SelectTagsForm.Hide();
                }
            }
            Refresh();
        }

        public string GetSQLQuery() {
            var sb = new StringBuilder();
            foreach (Control control in flowLayoutPanel.Controls) {
                if (control is SearchControlRow searchControl) {
                    CompileSQLQuery(searchControl, sb);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Recursive: the builder is shared by every row and sub-condition, so whatever is already
        /// in it decides whether an AND comes first.
        /// </summary>
        private void CompileSQLQuery(SearchControlRow searchControl, StringBuilder builder, bool isSubCondition = false) {
            if (searchControl.SelectTagsForm != null) {
                searchControl.SelectTagsForm.Hide();
            }

            ISearchCondition? condition = searchControl.SelectedSearchCondition;
            string _operator = searchControl.SelectedOperator;

            // A marker is substituted through COALESCE so NULL cells compare as a concrete value.
            // For example, COALESCE(col, '') != @value_0 also matches rows where col is NULL,
            // unless the searched value is itself empty.
            string nullReplacementValue;

            if (condition.Type == typeof(string)) {
                nullReplacementValue = "''";

            }
            else if (condition.Type == typeof(int)) {
                nullReplacementValue = "-1";
            }
            else if (condition.Type == typeof(float)) {
                nullReplacementValue = "-1";
            }
            else if (condition.Type == typeof(double)) {
                nullReplacementValue = "-1";
            }
            else if (condition.Type == typeof(bool)) {
                nullReplacementValue = "0";
            }
            else if (condition.Type == typeof(DateTime)) {
                // The DateTime marker is SqlDateTime's minimum, written as a quoted SQL literal.
                nullReplacementValue = string.Format("'{0}'", SqlDateTime.MinValue.ToSqlString());
            }
            else {
                // Other types, such as enums, users, groups and tag lists, keep NULL, so COALESCE
                // leaves their column unchanged.
                nullReplacementValue = "NULL";
            }

            // The first predicate has no leading AND; every later one, including sub-conditions,
            // is joined with AND.
            if (builder.Length > 0) {
                builder.AppendLine("AND");
            }

            // IS NULL opens a parenthesis that is closed after its OR alternatives below, so the
            // alternatives stay bound to this predicate when it is ANDed with others.
            if (_operator == "IS NULL") {
                builder.AppendLine("(");
                // Dates are compared by day, so the time part of the column is ignored.
                if (condition.Type == typeof(DateTime)) {
                    builder.AppendLine("CONVERT(date, " + condition.DBColumn + ")");
                } else {
                    builder.AppendLine((condition.DBColumn ?? ""));
                }
            }
            else {
                // A tag list is stored as one semicolon-separated string, so each searched tag
                // becomes its own pattern test, and all of them must hold.
                if ((_operator == "LIKE" || _operator == "NOT LIKE") && condition.Type == typeof(List<string>)) {
                    builder.AppendLine("(");
                    // Empty pieces are dropped; for example, "a;b;" yields the tags a and b.
                    List<string> tags = searchControl.GetSearchTagsValue().Split(';').Where(x => !String.IsNullOrEmpty(x)).ToList();
                    for (int i = 0; i < tags.Count; i++) {
                        string tag = tags[i];
                        if (i > 0) {
                            builder.AppendLine("AND");
                        }

                        // Wrapping the column in semicolons lets a tag match at the start, middle
                        // or end alike. A stored "x;a" becomes ";x;a;", which matches "%;a;%",
                        // while a stored tag "ab" does not match a search for "a".
                        builder.AppendLine("';' + " + condition.DBColumn + " + ';'");
                        builder.AppendLine(_operator);
                        // The name is read from Count before Add, so both lines use the same
                        // number. With three entries already present, @value_3 is written and
                        // stored, and Count becomes 4.
                        builder.AppendLine(string.Format("@value_{0}", sqlCommands.Count));
                        sqlCommands.Add(string.Format("@value_{0}", sqlCommands.Count), "%;" + tag + ";%");
                    }
                    builder.AppendLine(")");
                    // Returns early, so tag conditions never add their sub-conditions.
                    return;
                }
                // Non-NULL-test path: the column with its marker, compared by day for dates,
                // becomes the left side of the operator below.
                if (condition.Type == typeof(DateTime)) {
                    builder.AppendLine("CONVERT(date, COALESCE(" + condition.DBColumn + ", " + nullReplacementValue + "))");
                } else {
                    builder.AppendLine("COALESCE(" + condition.DBColumn + ", " + nullReplacementValue + ")");
                }
            }
            // IS NULL also matches the marker values the other operators substitute through
            // COALESCE, so a row stored as '' or -1 counts as empty too. For a string column the
            // output is "(col IS NULL OR col = '')".
            if (_operator == "IS NULL") {
                builder.AppendLine("IS NULL");
                if (condition.Type == typeof(string)) {
                    builder.Append(" OR " + condition.DBColumn + " = ''");
                } else if (condition.Type == typeof(int) || condition.Type == typeof(float) || condition.Type == typeof(double)) {
                    builder.Append(" OR " + condition.DBColumn + " = -1");
                } else if (condition.Type == typeof(DateTime)) {
                    builder.AppendLine(string.Format(" OR {0} = '{1}' OR {2} >= '9998-12-31T00:00:00.000'", condition.DBColumn, SqlDateTime.MinValue, condition.DBColumn));
                }
                builder.AppendLine(")");
                return;
            }
            
            // For the document name column, = and != become LIKE and NOT LIKE so that the pattern
            // built for that column further down acts as a name match.
            if (_operator == "=" || _operator == "!=") {
                if (condition.DBColumn == "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].name") {
                    if (_operator == "=") {
                        builder.AppendLine("LIKE");
                    }
                    if (_operator == "!=") {
                        builder.AppendLine("NOT LIKE");
                    }
                } else {
                    builder.AppendLine(_operator);
                }
            } else {
                builder.AppendLine(_operator);
            }

            // String values pass through ValueCalcualtion first. LIKE and NOT LIKE wrap the result
            // in %, so "mue" becomes "%mue%".
            if (condition.Type == typeof(string)) {
                builder.AppendLine(string.Format("@value_{0}", sqlCommands.Count));
                if (_operator == "LIKE" || _operator == "NOT LIKE") {
                    sqlCommands.Add(string.Format("@value_{0}", sqlCommands.Count), string.Format("%{0}%", (condition as SearchCondition<string>).ValueCalcualtion(searchControl.GetStringValue())));
                } else {
                    // Document names get the pattern "value.%[^.]". In SQL Server LIKE syntax,
                    // "report" then matches "report." followed by text ending in a non-dot
                    // character, such as "report.pdf".
                    if (condition.DBColumn == "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].name") {
                        sqlCommands.Add(string.Format("@value_{0}", sqlCommands.Count), string.Format("{0}.%[^.]", (condition as SearchCondition<string>).ValueCalcualtion(searchControl.GetStringValue())));
                    }
                    else {
                        sqlCommands.Add(string.Format("@value_{0}", sqlCommands.Count), string.Format("{0}", (condition as SearchCondition<string>).ValueCalcualtion(searchControl.GetStringValue())));
                    }
                }
            }
            else if (condition.Type == typeof(bool)) {
                return;
            }
            else if (condition.Type == typeof(DateTime)) {
                // Adds the parameter plus two extra tests that exclude the minimum marker and
                // values at or beyond the fixed upper timestamp. The value is the entered date
                // with its time dropped, then passed through ValueCalcualtion.
                builder.AppendLine(string.Format("@value_{0} AND {1} != '{2}' AND {3} < '9998-12-31T00:00:00.000'", sqlCommands.Count, condition.DBColumn, SqlDateTime.MinValue, condition.DBColumn));
                sqlCommands.Add(string.Format("@value_{0}", sqlCommands.Count), (condition as SearchCondition<DateTime>).ValueCalcualtion(searchControl.GetDateTimeValue().Date));
            }
            else if (condition.Type == typeof(int)) {
                // Integer input passes through ValueCalcualtion; for the hour-based driver fields,
                // 40 becomes 144000.
                builder.AppendLine(string.Format("@value_{0}", sqlCommands.Count));
                sqlCommands.Add(string.Format("@value_{0}", sqlCommands.Count), (condition as SearchCondition<int>).ValueCalcualtion(searchControl.GetIntValue()));
                    
            }
            else if (condition.Type != typeof(List<string>)) {
                builder.AppendLine(string.Format("@value_{0}", sqlCommands.Count));
                sqlCommands.Add(string.Format("@value_{0}", sqlCommands.Count), searchControl.GetComboBoxValue());
            }

            // Each sub-condition follows its parent, joined with AND because the builder already
            // holds the parent's predicate.
            foreach (SearchControlRow subCondition in searchControl.SubConditions) {
                CompileSQLQuery(subCondition, builder, true);
            }
        }

        /// <summary>
        /// Returns new condition objects on each call, one set per SearchType; a SearchType matched
        /// by none of the branches yields an empty list.
        /// </summary>
        private List<ISearchCondition> GetPossibleConditions() {
            List<ISearchCondition> result = new List<ISearchCondition>();
            if (SearchType == SearchType.Drivers) {
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(367, "Nachname"), DBColumn = "surname" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(369, "Vorname"), DBColumn = "fname" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(1266, "Geburtsdatum"), DBColumn = "date_b" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(1268, "Personalnummer"), DBColumn = "id_personal" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(3868, "Lizenz-/Ausweis-Nummer"), DBColumn = "drvlicnr" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(8335, "Telefonnummer"), DBColumn = "phone" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(8336, "Mobile"), DBColumn = "mobile" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(356, "E-Mail"), DBColumn = "email" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(1265, "Eintritt"), DBColumn = "date_start" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(1264, "Austritt"), DBColumn = "date_end" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(1260, "Abrechnungsbeginn"), DBColumn = "start_calculation" });
                result.Add(new SearchCondition<NationNumeric>() { PropertyText = TextResources.GetText(8173, "Land der Niederlassung"), DBColumn = "country_establishment" });
                // Converts hours to seconds when the query is built; for example, 40 becomes 40 *
                // 60 * 60 = 144000.
                result.Add(new SearchCondition<int>() { PropertyText = TextResources.GetText(1267, "Wochenstunden"), DBColumn = "target_time", ValueCalcualtion = x => x * 60 * 60 });
                result.Add(new SearchCondition<int>() { PropertyText = TextResources.GetText(8337, "Saldo intern"), DBColumn = "saldo_intern", ValueCalcualtion = x => x * 60 * 60 });
                result.Add(new SearchCondition<int>() { PropertyText = TextResources.GetText(1255, "Saldo Urlaub"), DBColumn = "saldo_vacation", ValueCalcualtion = x => x * 60 * 60 });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(1274, "Kartennummer"), DBColumn = "id_card", ContainsBytes = true });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(8740, "Letzte Änderung am"), DBColumn = "last_changed_on" });
                result.Add(new SearchCondition<User>() { PropertyText = TextResources.GetText(8741, "Letzte Änderung von"), DBColumn = "last_changed_by" });
            }
            else if (SearchType == SearchType.Vehicles) {
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(381, "Kennzeichen"), DBColumn = "id_plate", ContainsBytes = true });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(4085, "Flottennummer"), DBColumn = "id_fleetnr" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(1989, "Bezeichnung"), DBColumn = "label" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(1296, "Marke und Typ"), DBColumn = "t_model" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(1295, "Aufbau"), DBColumn = "t_superstructure" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(8978, "Fahrgestellnummer"), DBColumn = "id_chassi", ContainsBytes = true });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(1293, "Erste Inverkehrssetzung"), DBColumn = "firstuse" });
                result.Add(new SearchCondition<int>() { PropertyText = TextResources.GetText(1289, "Km-Stand"), DBColumn = "odometer" });
                result.Add(new SearchCondition<NationNumeric>() { PropertyText = TextResources.GetText(8173, "Land der Niederlassung"), DBColumn = "country_establishment" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(1288, "In Betrieb ab"), DBColumn = "date_start" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(5513, "Außer Betrieb seit"), DBColumn = "date_end" });
                result.Add(new SearchCondition<TachographTypes>() { PropertyText = TextResources.GetText(1290, "Tachographentyp"), DBColumn = "tachograph_type" });
                result.Add(new SearchCondition<VehicleTypes>() { PropertyText = TextResources.GetText(4086, "Fahrzeugart"), DBColumn = "vehicle_type" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(8740, "Letzte Änderung am"), DBColumn = "last_changed_on" });
                result.Add(new SearchCondition<User>() { PropertyText = TextResources.GetText(8741, "Letzte Änderung von"), DBColumn = "last_changed_by" });
            }
            else if (SearchType == SearchType.Users) {
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(1812, "Name"), DBColumn = "name" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(772, "Login"), DBColumn = "ulogin" });
                result.Add(new SearchCondition<DateTime>() { PropertyText = TextResources.GetText(6653, "Kennwort geändert am"), DBColumn = "lastPasswordChange" });
                result.Add(new SearchCondition<string>() { PropertyText = TextResources.GetText(356, "E-Mail"), DBColumn = "email" });
            }
            else if (SearchType == SearchType.Documents) {
                // Document columns are qualified with the database name from settings.
                // CompileSQLQuery compares the name column against this same string, so the two
                // must be built identically.
                result.Add(new SearchCondition<string>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].name", PropertyText = TextResources.GetText(9014, "Dokumentname") });
                result.Add(new SearchCondition<UserRole>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].min_access_mask", PropertyText = TextResources.GetText(9015, "Benötigte Mindestberechtigung") });
                result.Add(new SearchCondition<User>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].uploaded_by", PropertyText = TextResources.GetText(9016, "Hochgeladen von") });
                result.Add(new SearchCondition<DateTime>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].date_created", PropertyText = TextResources.GetText(7298, "Erstellt am") });
                result.Add(new SearchCondition<DateTime>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].expiration_date", PropertyText = TextResources.GetText(9017, "Läuft ab am") });
                result.Add(new SearchCondition<List<string>>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].tags", PropertyText = TextResources.GetText(9018, "Suchbegriffe") });
                result.Add(new SearchCondition<bool>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_files].is_encrypted", PropertyText = TextResources.GetText(9019, "Ist Passwort geschützt") });

                // The document-type condition carries sub-conditions: two fixed flags on the type
                // table, plus one for each property of each loaded document type.
                var conditionDocumentType = new SearchCondition<DocumentType>() {
                    DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].document_type_id",
                    PropertyText = TextResources.GetText(9020, "Dokumenttyp"),
                    SubConditions = new List<ISearchCondition> {
                        new SearchCondition<Boolean>() {
                            // A sub-condition carries "=" as its needed operator, and property
                            // sub-conditions also carry the id of their owning type.
                            SubConditionNeededOperator = "=",
                            DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_types].for_drivers",
                            PropertyText = TextResources.GetText(9021, "Für Fahrer")
                        },
                        new SearchCondition<Boolean>() {
                            SubConditionNeededOperator = "=",
                            DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_types].for_vehicles",
                            PropertyText = TextResources.GetText(9022, "Für Fahrzeuge")
                        }
                    }
                };
                result.Add(conditionDocumentType);

                // documentTypes is empty until Initialize has loaded it, so a catalog built
                // earlier has only the two fixed flags.
                foreach (var items in documentTypes) {
                    foreach (var item in items.Value) {
                        // The property type picks both the generic type and the value column; a
                        // property type not listed here adds nothing.
                        switch (item.Type) {
                            case DocumentPropertyType.Boolean:
                                conditionDocumentType.SubConditions.Add(new SearchCondition<Boolean>() {
                                    SubConditionNeededOperator = "=",
                                    DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_type_values].bool_value",
                                    PropertyText = item.Name ?? "",
                                    SubConditionNeededParentValue = item.DocumentTypeId
                                });
                                break;
                            case DocumentPropertyType.String:
                                conditionDocumentType.SubConditions.Add(new SearchCondition<String>() {
                                    SubConditionNeededOperator = "=",
                                    DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_type_values].string_value",
                                    PropertyText = item.Name ?? "",
                                    SubConditionNeededParentValue = item.DocumentTypeId
                                });
                                break;
                            case DocumentPropertyType.Date:
                                // A Date property is converted to UTC and then cut to the day,
                                // while a DateTime property keeps its time after the UTC
                                // conversion.
                                conditionDocumentType.SubConditions.Add(new SearchCondition<DateTime>() {
                                    SubConditionNeededOperator = "=",
                                    DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_type_values].datetime_value",
                                    PropertyText = item.Name ?? "",
                                    SubConditionNeededParentValue = item.DocumentTypeId,
                                    ValueCalcualtion = v => v.ToUniversalTime().Date
                                });
                                break;
                            case DocumentPropertyType.DateTime:
                                conditionDocumentType.SubConditions.Add(new SearchCondition<DateTime>() {
                                    SubConditionNeededOperator = "=",
                                    DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_type_values].datetime_value",
                                    PropertyText = item.Name ?? "",
                                    SubConditionNeededParentValue = item.DocumentTypeId,
                                    ValueCalcualtion = v => v.ToUniversalTime()
                                });
                                break;
                            case DocumentPropertyType.Int:
                                conditionDocumentType.SubConditions.Add(new SearchCondition<Int32>() {
                                    SubConditionNeededOperator = "=",
                                    DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_type_values].int_value",
                                    PropertyText = item.Name ?? "",
                                    SubConditionNeededParentValue = item.DocumentTypeId
                                });
                                break;
                            case DocumentPropertyType.Double:
                                conditionDocumentType.SubConditions.Add(new SearchCondition<double>() {
                                    SubConditionNeededOperator = "=",
                                    DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_document_type_values].double_value",
                                    PropertyText = item.Name ?? "",
                                    SubConditionNeededParentValue = item.DocumentTypeId
                                });
                                break;
                        }
                    }
                }

                result.Add(new SearchCondition<DocumentGroup>() { DBColumn = "[" + Properties.MainProperties.DocumentsDatabaseName + ".dbo.t_documents].document_group_id", PropertyText = TextResources.GetText(9023, "Dokument in Dokumentgruppe") });
            }
            // Sorted by display text, so the order shown follows the localized wording rather than
            // the order in which entries were added.
            result = result.OrderBy(x => x.PropertyText).ToList();
            return result;
        }

        /// <summary>
        /// Loads document data before the first row is created, so that row's catalog and lists
        /// include it.
        /// </summary>
        private async void Initialize() {
            if (SearchType == SearchType.Documents) {
                _documentsLoader = new DocumentLoader(Properties.MainProperties.ConnectionString, () => Properties.MainProperties.CurrentUser!.UserRole!, () => Properties.MainProperties.CurrentLangCode);
                documentTypes = await _documentsLoader.LoadDocumentTypes(null, false);
                // Company and driver groups can share ids; the next lines keep the first group for
                // each Id.
                documentGroups!.AddRange(await _documentsLoader.LoadGroups(EntityType.Company, 0));
                documentGroups!.AddRange(await _documentsLoader.LoadGroups(EntityType.Driver, 0));
                documentGroups = documentGroups.DistinctBy(x => x.Id).ToList();
                selectPanelItems.AddRange(await _documentsLoader.GetTags());
            }
            // Adds the starting row only when none exists yet.
            if (conditions.Count == 0) {
                AddCondition();
            }
        }
    }
}
