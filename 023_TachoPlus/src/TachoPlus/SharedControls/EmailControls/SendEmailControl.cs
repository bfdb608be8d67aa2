/*
 * Builds and sends report emails from a user control. Each checked recipient entity gets its own
 * message, carrying a file generated for that entity plus any selected extra files; an optional
 * summary message goes to extra addresses and bundles all generated files into one zip. Subject,
 * body, CC, summary addresses and the compression flag come from a per-language email template,
 * which is copied into the fields and saved back to the database before sending and again after
 * it. The host supplies entities, attachments, the template and two callbacks. The Send button
 * validates the form, then sends to each entity, collects failures, and reports the result or
 * opens a log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Resources;
using DradeVik.TPlus.Common;
using Language = DradeVik.TPlus.Common.Language;
using GaltaFen.DataContract;
using TachoPlus.SharedControls.TreeControls;
using Folder = DradeVik.Tplus.Entities.Folder;
using MimeKit;
using TachoPlus.Properties;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.Report.Enums;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Factories;
using System.Linq.Expressions;
using System.Globalization;
using System.IO.Compression;
using TPlus.Wrapper.Email;

namespace TachoPlus.SharedControls.EmailControls
{
    public partial class SendEmailControl : UserControl
    {
        #region Nested classes

        /// <summary>
        /// One row of the attachment list. It is either the generic entry, which has no FilePath
        /// because its real file is produced per entity at send time, or a concrete file that
        /// existed when SetAttachments ran.
        /// </summary>
        class FileAttachment
        {
            public string Name { get; set; }
            public string FilePath { get; set; }
            /// <summary>
            /// When true, the row stands for the per-entity file obtained through
            /// GetAttachmentFilePathFunc instead of a fixed path.
            /// </summary>
            public bool IsGenericEntryName { get; set; }
            /// <summary>
            /// Bound as the checkbox state of the attachment list through CheckedAspectName, so
            /// rows start checked and unchecking one leaves it out of every email.
            /// </summary>
            public bool IsSelected { get; set; } = true;


        }
        #endregion

        #region Properties
        /// <summary>
        /// Recipient candidates shown in the entity list. The list object passed in is used
        /// directly and is replaced as a whole by SetEntities or the To button.
        /// </summary>
        public List<EntityFilter> Entities { get; private set; }
        /// <summary>
        /// Display name of the generic attachment. It also fills the [Title] keyword and names the
        /// zip when several files are compressed together.
        /// </summary>
        public string GenericAttachmentName { get; private set; }
        /// <summary>
        /// Holds the list exactly as passed in, including paths that did not exist; only the
        /// existing ones became rows in _attachments.
        /// </summary>
        public List<string> AttachmentFilePathList { get; private set; }
        public EmailAccount CurrentEmailAccount { get; private set; }
        public EmailTemplate CurrentEmailTemplate { get; private set; }
        /// <summary>
        /// When true, generated per-entity files, the summary zip and per-entity zip copies are
        /// deleted once sending is done.
        /// </summary>
        public bool DeleteCreatedFilesAfterSending { get; set; } = true;
        /// <summary>
        /// Called once per checked entity, but only while the generic row is checked. It returns
        /// the path of the file created for that entity; null or empty means that entity's email
        /// goes without it. Every returned path is collected for the summary zip and for later
        /// deletion.
        /// </summary>
        public Func<EntityFilter, string> GetAttachmentFilePathFunc;
        /// <summary>
        /// Invoked after the user edits an entity's address in the list, so the host can store the
        /// change.
        /// </summary>
        public Func<EntityFilter, bool> UpdateEntityEmailFunc;
        EntityType? _entitySelectTypeFieldTo;
        /// <summary>
        /// Entity type offered by the To button; setting it to null disables the button.
        /// </summary>
        public EntityType? EntitySelectTypeFieldTo
        {
            get => _entitySelectTypeFieldTo;
            set
            {
                _entitySelectTypeFieldTo = value;
                buttonTo.Enabled = value != null;
            }
        }
        /// <summary>
        /// Rows behind the attachment list, rebuilt on every SetAttachments call; null until the
        /// first call.
        /// </summary>
        List<FileAttachment> _attachments;
        /// <summary>
        /// Kept so that ReloadEntities can autosize the name column to its content after new
        /// objects are set.
        /// </summary>
        OLVColumn _entitiesNameColumn;

        public string Title
        {
            get => labelTitle.Text;
            set => labelTitle.Text = value;
        }

        /// <summary>
        /// Passed to the settings lookup in Init to choose which SMTP account configuration is
        /// read.
        /// </summary>
        public bool IsGlobalSMTPSettings { get; private set; }
        #endregion


        #region Constructors
        /// <summary>
        /// The image and the flag are set even at design time. Everything after the design-time
        /// check reads settings, text resources and language data, so it runs only in the running
        /// program.
        /// </summary>
        public SendEmailControl(bool useGlobalSMTPSettings = false)
        {
            InitializeComponent();

            buttonSend.Image = ResourceTPlusV3.email_48;

            IsGlobalSMTPSettings = useGlobalSMTPSettings;

            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            toolTip1.SetToolTip(linkLabelKeywords, GetKeywordsToolTip());

            Init();
        }


        void Init()
        {
            // The account is read from settings only if none is set yet. FillForm later reads it
            // without a null check.
            if (CurrentEmailAccount == null) CurrentEmailAccount = TPlus.Wrapper.Email.EmailSettings.GetEmailAccountFromSettings(MainProperties.ToCommonProperties(), IsGlobalSMTPSettings);

            // This must run before any ReloadEntities call, because it creates
            // _entitiesNameColumn.
            SetupEntitiesList();

            SetupAttachmentList();

            comboBoxLanguages.DataSource = Language.LangSelection.GetActiveLanguages();
            // The handler is attached only after DataSource is set, so the selection made by data
            // binding does not trigger a template load.
            comboBoxLanguages.SelectedIndexChanged += comboBoxLanguages_SelectedIndexChanged;

            FillForm();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Replaces the current template and overwrites the fields with its values; edits not yet
        /// saved by FormToTemplate are lost.
        /// </summary>
        public void SetTemplate(EmailTemplate emailTemplate)
        {
            CurrentEmailTemplate = emailTemplate;
            TemplateToForm();
        }

        /// <summary>
        /// Loads the first stored template matching language, report type, report number and user.
        /// If none exists, a new unsaved template holding only those keys is used, so subject,
        /// body, CC and summary fields are emptied.
        /// </summary>
        public void SetTemplate(string languageCode, ReportType? reportType = null, int? reportNumber = null, long? userid = null)
        {
            var emailTemplate = new EmailTemplateLoader(MainProperties.ConnectionString).Get(languageCode, reportType, reportNumber, userid).FirstOrDefault();
            if (emailTemplate == null) emailTemplate = new EmailTemplate { LanguageCode = languageCode, ReportType = reportType, ReportNumber = reportNumber, UserId = userid };

            SetTemplate(emailTemplate);
        }

        /// <summary>
        /// Keeps the report type, number and user of the current template and switches only the
        /// language; with no current template all three keys are null.
        /// </summary>
        void ChangeTemplate(string langCode) => SetTemplate(langCode, reportType: CurrentEmailTemplate?.ReportType, reportNumber: CurrentEmailTemplate?.ReportNumber, userid: CurrentEmailTemplate?.UserId);

        public void SetCurrentEmailAccount(EmailAccount emailAccount)
        {
            CurrentEmailAccount = emailAccount;
        }

        /// <summary>
        /// Every reload checks all entities again, so the new list starts fully selected.
        /// </summary>
        public void SetEntities(List<EntityFilter> entities)
        {
            Entities = entities;
            ReloadEntities();
        }

        /// <summary>
        /// The generic entry is added first, and only when a name is given; other paths are skipped
        /// silently if the file does not exist at this moment. Example: name "Report" with two
        /// paths, one of them missing, gives two rows: "Report" and the existing file's name.
        /// </summary>
        public void SetAttachments(string genericAttachmentName, List<string> otherAttachments)
        {
            _attachments = new List<FileAttachment>();

            GenericAttachmentName = genericAttachmentName;

            if (!string.IsNullOrEmpty(GenericAttachmentName)) _attachments.Add(new FileAttachment { IsGenericEntryName = true, Name = genericAttachmentName, FilePath = null });

            AttachmentFilePathList = otherAttachments ?? new List<string>();

            foreach (var filePath in AttachmentFilePathList)
            {
                if (!File.Exists(filePath)) continue;

                _attachments.Add(new FileAttachment { IsGenericEntryName = false, Name = Path.GetFileName(filePath), FilePath = filePath });
            }

            objectListViewAttachmentList.SetObjects(_attachments);
        }

        /// <summary>
        /// Copies the fields into the current template and stores it; it does nothing when there is
        /// no template.
        /// </summary>
        public void SaveCurrentTemplate()
        {
            FormToTemplate();

        }
        #endregion

        #region Private methods

        /// <summary>
        /// Shows the sender address of the current account, then the template fields.
        /// </summary>
        void FillForm()
        {
            textBoxFrom.Text = CurrentEmailAccount.EmailAddress?.Account;

            TemplateToForm();
        }

        /// <summary>
        /// With no template the fields keep their current text. The language handler is detached
        /// while the selection is set, because setting SelectedItem would otherwise call
        /// ChangeTemplate and reload the template that is being shown.
        /// </summary>
        void TemplateToForm()
        {
            if (CurrentEmailTemplate != null)
            {
                textBoxSubject.Text = CurrentEmailTemplate.Subject;
                textBoxBody.Text = CurrentEmailTemplate.Body;
                textBoxCC.Text = CurrentEmailTemplate.Cc;
                textBoxSummaryEmailTo.Text = CurrentEmailTemplate.SummaryEmail;
                checkBoxZipFiles.Checked = CurrentEmailTemplate.IsAttachmentCompressed;
                comboBoxLanguages.SelectedIndexChanged -= comboBoxLanguages_SelectedIndexChanged;
                comboBoxLanguages.SelectedItem = CurrentEmailTemplate.LanguageCode;
                comboBoxLanguages.SelectedIndexChanged += comboBoxLanguages_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// LanguageCode, report type, report number and user are not touched, so the template is
        /// stored under the same keys it was loaded with.
        /// </summary>
        void FormToTemplate()
        {
            if (CurrentEmailTemplate == null) return;

            CurrentEmailTemplate.Subject = textBoxSubject.Text;
            CurrentEmailTemplate.Body = textBoxBody.Text;
            CurrentEmailTemplate.Cc = textBoxCC.Text;
            CurrentEmailTemplate.SummaryEmail = textBoxSummaryEmailTo.Text;
            CurrentEmailTemplate.IsAttachmentCompressed = checkBoxZipFiles.Checked;

            // Save template state
            new EmailTemplateLoader(MainProperties.ConnectionString).Save(CurrentEmailTemplate);
        }

        /// <summary>
        /// Returns at once when the list holds no objects. BeginUpdate and EndUpdate batch the
        /// redraw while every row is checked or unchecked.
        /// </summary>
        void CheckUncheckEntities(bool check)
        {
            if (objectListViewEntities.Objects == null) return;

            Cursor = Cursors.WaitCursor;

            objectListViewEntities.BeginUpdate();

            if (check) objectListViewEntities.CheckObjects(objectListViewEntities.Objects);
            else objectListViewEntities.UncheckObjects(objectListViewEntities.Objects);

            objectListViewEntities.EndUpdate();

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Any earlier unchecking by the user is undone, because all objects are checked again
        /// after they are set.
        /// </summary>
        void ReloadEntities()
        {
            objectListViewEntities.SetObjects(Entities, true);
            _entitiesNameColumn.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

            CheckUncheckEntities(true);
        }

        /// <summary>
        /// Builds two columns that share the free width: the entity's Value, with the image from
        /// EntitiesTreeControl.ImageGetter, and its email, shown as "-" when empty.
        /// </summary>
        void SetupEntitiesList()
        {
            objectListViewEntities.CheckBoxes = true;
            objectListViewEntities.ShowGroups = false;
            objectListViewEntities.ShowImagesOnSubItems = true;

            var column = new OLVColumn() { Name = "Name", AspectName = "Value", Text = TextResources.GetText(1812, "Name"), UseFiltering = false, FillsFreeSpace = true };
            column.ImageGetter = EntitiesTreeControl.ImageGetter;
            objectListViewEntities.Columns.Add(column);
            _entitiesNameColumn = column;

            column = new OLVColumn(TextResources.GetText(2285, "Email"), "Email");
            column.AspectGetter = delegate (object rowObject)
            {
                var entityFilter = rowObject as EntityFilter;
                if (entityFilter == null) return null;

                if (string.IsNullOrEmpty(entityFilter.Email)) return "-";
                return entityFilter.Email;
            };
            column.FillsFreeSpace = true;
            objectListViewEntities.Columns.Add(column);
        }

        /// <summary>
        /// Shows attachments as small icons, each with the same paperclip image, and a checkbox
        /// bound to FileAttachment.IsSelected.
        /// </summary>
        void SetupAttachmentList()
        {
            var objectList = objectListViewAttachmentList;
            objectList.ShowHeaderInAllViews = false;
            objectList.ShowGroups = false;
            objectList.CheckBoxes = true;
            objectList.CheckedAspectName = "IsSelected";

            objectList.View = View.SmallIcon;
            objectList.SmallImageList = new ImageList();
            objectList.LargeImageList = new ImageList();
            objectList.SmallImageList.Images.Add("attachment1", ResourceTPlusV3.bueroklammer_16);
            objectList.LargeImageList.Images.Add("attachment1", ResourceTPlusV3.bueroklammer_16);

            var column = new OLVColumn() { Name = "Name", AspectName = "Name" };
            column.ImageGetter = delegate (object rowObject)
            {
                return "attachment1";
            };
            objectList.Columns.Add(column);
        }

        /// <summary>
        /// Collects every problem first and shows them in one message box, so the user sees all of
        /// them at once. Entity addresses are not checked here; invalid ones are handled while
        /// sending. Returns true only when no error was added, and shows nothing when errorMessages
        /// is false.
        /// </summary>
        bool ValidateForm(bool errorMessages = true)
        {
            var errors = new StringBuilder();

            if (string.IsNullOrEmpty(CurrentEmailAccount?.EmailAddress?.Account)) errors.AppendLine(TextResources.GetText(7588, "Absender nicht konfiguriert in Einstellungen"));
            if (string.IsNullOrEmpty(CurrentEmailAccount?.MailCredentials?.SMTPHost)) errors.AppendLine(TextResources.GetText(7589, "SMTPHost nicht konfiguriert in Einstellungen"));

            List<string> listSummaryEmails = GetEmails(textBoxSummaryEmailTo.Text);
            // At least one checked entity or one summary address is required.
            if (objectListViewEntities.CheckedObjects.Count == 0 && listSummaryEmails.Count == 0)
            {
                errors.AppendLine(TextResources.GetText(7590, "Mindestens ein Empfänger muss gewählt sein"));
            }

            // Summary and CC entries that fail EmailAddress.Parse are listed one per line under
            // the heading.
            List<string> invalidEmails = ValidateEmailAddresses(listSummaryEmails);
            List<string> ccEmails = GetEmails(textBoxCC.Text);

            invalidEmails.AddRange(ValidateEmailAddresses(ccEmails));
            if (invalidEmails.Count > 0)
            {
                errors.AppendLine(TextResources.GetText(7591, "Bitte korrigieren Sie die folgenden Emails"));
                foreach (var email in invalidEmails)
                {
                    errors.AppendLine(email);
                }
            }

            if (errorMessages && errors.Length > 0)
            {
                MessageBoxEx.Show(this, errors.ToString(), TextResources.GetText(3665, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return errors.Length == 0;
        }

        /// <summary>
        /// Returns the entries for which EmailAddress.Parse returns false, keeping their order; an
        /// empty input gives an empty list.
        /// </summary>
        List<string> ValidateEmailAddresses(List<string> emails)
        {
            List<string> returnList = new List<string>();
            foreach (var email in emails)
            {
                if (EmailAddress.Parse(email)) continue;
                returnList.Add(email);
            }
            return returnList;
        }

        /// <summary>
        /// Works on the UI thread, with a progress dialog that is disposed in every case.
        /// Exceptions outside the per-entity block end the run with one error box. After the dialog
        /// closes, the generated per-entity files are deleted when DeleteCreatedFilesAfterSending
        /// is set, even if sending failed.
        /// </summary>
        void SendEmails()
        {
            var dialogProgress = GetProgressDialog(TextResources.GetText(7592, "E-Mails senden"));
            List<string> listTotalFilePathAttachments = new List<string>();
            string globalError = "";

            try
            {
                // The template is stored before anything is sent, so the user's edits are kept
                // even if sending throws.
                SaveCurrentTemplate();

                var summaryEmails = GetEmails(textBoxSummaryEmailTo.Text);
                var ccEmails = GetEmails(textBoxCC.Text);

                bool includeGeneric;
                // Each email contains all attachments
                var listExtraAttachments = GetAttachments(out includeGeneric);

                var doZipAttachment = checkBoxZipFiles.Checked;

                var index = 0;
                // The summary email counts as one more step. Example: three checked entities plus
                // summary addresses give a total of 4, so the entities show 0%, 25% and 50% before
                // each send, and the final update shows 3/4 at 75%.
                var total = objectListViewEntities.CheckedObjects.Count + (summaryEmails.Count > 0 ? 1 : 0);

                var failedEmails = new List<Tuple<EntityFilter, string>>();
                var invalidEmails = new List<EntityFilter>();

                foreach (EntityFilter entity in objectListViewEntities.CheckedObjects)
                {
                    UpdateProgressDialog(dialogProgress, string.Format("{0}/{1} - {2} ", index, total, entity.Value), (int)((float)index / total * 100));

                    // Entity addresses are checked only here, not in ValidateForm.
                    var isValidEntityEmail = EmailAddress.Parse(entity.Email);

                    // Individual emails
                    if (isValidEntityEmail || summaryEmails.Count > 0)
                    {
                        // With an invalid entity address the generic file is still produced when
                        // summary addresses exist, so it can go into the summary zip; the entity
                        // is then recorded as invalid.
                        string genericAttachmentFilePath = null;

                        try
                        {
                            // fill attachment path
                            if (includeGeneric)
                            {
                                // The path joins listTotalFilePathAttachments, which feeds the
                                // summary zip and the deletion at the end of SendEmails.
                                genericAttachmentFilePath = GetAttachmentFilePathFunc?.Invoke(entity);
                                if (!string.IsNullOrEmpty(genericAttachmentFilePath)) listTotalFilePathAttachments.Add(genericAttachmentFilePath);
                            }

                            if (isValidEntityEmail)
                            {
                                SendEmail(entity, new List<string> { entity.Email }, ccEmails, genericAttachmentFilePath, listExtraAttachments, doZipAttachment);
                            }
                            else
                            {
                                invalidEmails.Add(entity);
                            }
                        }
                        catch (Exception xe)
                        {
                            // A message starting with "535" stops the whole loop and is reported
                            // as the global error; the summary email is still attempted
                            // afterwards. Any other exception is recorded for this entity and the
                            // loop goes on.
                            if (xe.Message.StartsWith("535"))
                            {
                                globalError = xe.Message;
                                break;
                            }

                            failedEmails.Add(new Tuple<EntityFilter, string>(entity, xe.Message));
                        }

                    }
                    else
                    {
                        invalidEmails.Add(entity);
                    }

                    index++;
                }

                UpdateProgressDialog(dialogProgress, string.Format("{0}/{1}", index, total), (int)((float)index / total * 100));

                // Does nothing without summary addresses; otherwise it zips every generated file
                // collected above.
                SendSummaryEmail(summaryEmails, listTotalFilePathAttachments, listExtraAttachments);

                // Any failure, invalid entity address or global error leads to a warning that
                // offers to open the log.
                if (failedEmails.Count > 0 || invalidEmails.Count > 0 || !string.IsNullOrEmpty(globalError))
                {
                    var res = MessageBoxEx.Show(this, TextResources.GetText(9039, "Protokoll anzeigen?"), TextResources.GetText(9040, "E-Mails wurden gesendet, aber mit Fehlern"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (res == DialogResult.OK)
                    {
                        WriteAndShowLog(failedEmails, invalidEmails, globalError);
                    }
                }
                else
                {
                    var message = string.Empty;
                    // The wording depends on how many entities are checked; with none checked and
                    // only summary addresses, the singular text is used.
                    if (objectListViewEntities.CheckedObjects.Count > 1)
                    {
                        message = TextResources.GetText(9041, "Alle E-Mails mit Erfolg versendet");
                    }
                    else
                        message = TextResources.GetText(1994, "E-Mail erfolgreich versandt");

                    MessageBoxEx.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception xe)
            {
                MessageBoxEx.Show(this, xe.Message, TextResources.GetText(8565, "E-Mail nicht erfolgreich versandt"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                dialogProgress.Dispose();
            }

            // ALWAYS delete created attachment files
            if (DeleteCreatedFilesAfterSending) DeleteFiles(listTotalFilePathAttachments, true);
        }

        /// <summary>
        /// Writes a plain text log made of a header, the global error, the failed entities with
        /// their messages, and the invalid addresses. It is saved in the local temporary folder as
        /// UTF-8 without a byte order mark and opened with the shell's default program.
        /// </summary>
        void WriteAndShowLog(List<Tuple<EntityFilter, string>> failedEmails, List<EntityFilter> invalidEmails, string globalSendingError)
        {
            var sbLog = new StringBuilder();

            sbLog.AppendLine(WriteLogHeader());

            // Global error
            if (!string.IsNullOrEmpty(globalSendingError))
            {
                sbLog.AppendLine(TextResources.GetText(9042, "Fehler beim Senden von E-Mails"));
                sbLog.AppendLine(globalSendingError);
            }

            // Failed emails
            if (failedEmails.Count > 0)
            {
                sbLog.AppendLine(TextResources.GetText(9042, "Fehler beim Senden von E-Mails"));

                foreach (var failedEmail in failedEmails)
                {
                    var entity = failedEmail.Item1;
                    sbLog.AppendLine(entity.Value + " " + entity.Email + ", " + failedEmail.Item2);
                }
            }

            // Invalid emails
            if (invalidEmails.Count > 0)
            {
                sbLog.AppendLine(TextResources.GetText(9043, "Ungültige E-Mails:"));

                foreach (var item in invalidEmails)
                {
                    sbLog.AppendLine(item.Value + " " + item.Email);
                }

            }

            // The timestamp goes down to the second, so logs from separate runs get distinct
            // names.
            var filename = string.Format("email_send_status-{0:yyyy.MM.dd_HHmmss}.txt", DateTime.Now);
            var tempPath = Path.Combine(FileUtils.GetLocalTemporaryPath("Tachoplus"), filename);

            File.WriteAllText(tempPath, sbLog.ToString(), new System.Text.UTF8Encoding(false));
            System.Diagnostics.Process.Start(tempPath);
        }

        /// <summary>
        /// Header text: a title, the creation time and the application version separated by tabs.
        /// </summary>
        string WriteLogHeader()
        {
            var content = new StringBuilder();

            content.AppendLine(TextResources.GetText(9044, "Protokoll E-Mail Versand"));
            content.AppendLine(TextResources.GetText(6562, "Erstellt am:") + "\t\t" + DateTime.Now.ToString());
            content.AppendLine(TextResources.GetText(6564, "Tachoplus Version:{0}{1}", "\t", Application.ProductVersion));

            return content.ToString();
        }

        /// <summary>
        /// Compares the total size of the files with the account's maximum message size; a total
        /// equal to the maximum also counts as too large.
        /// </summary>
        bool IsAttachmentSizeOk(List<string> attachments, bool showError)
        {
            var totalSize = FileUtils.GetFileListTotalSize(attachments);

            var maxSize = MailWorker.GetSmtpMessageMaxSize(CurrentEmailAccount);

            if (totalSize >= maxSize)
            {
                if (showError)
                {
                    var text = TextResources.GetText(7593, "Der Anhang ist grösser als der SMTP-Server erlaubt. An");

                    MessageBoxEx.Show(this, text, TextResources.GetText(7594, "Anhang grösse"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Stops at the first IOException, so later files in the list stay on disk; exceptions of
        /// other types are not caught here and reach the caller.
        /// </summary>
        bool DeleteFiles(List<string> files, bool showError)
        {
            bool ok = true;

            try
            {
                foreach (var fp in files)
                {
                    File.Delete(fp);
                }
            }
            catch (IOException xe)
            {
                ok = false;

                if (showError)
                {
                    MessageBoxEx.Show(this, xe.Message, TextResources.GetText(7595, "Fehler Dateien löschen"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return ok;
        }

        /// <summary>
        /// Zips all generated per-entity files into one archive whatever the checkbox says, then
        /// adds the extra attachments; false is passed for compression so the zip is not zipped
        /// again. Without generated files only the extras are sent. The message gets no CC, and it
        /// is skipped with an error box when the size check fails.
        /// </summary>
        void SendSummaryEmail(List<string> summaryEmails, List<string> listTotalGenericFilePathAttachments, List<string> listExtraAttachments)
        {
            string zipFile = null;
            if (summaryEmails.Count > 0)
            {
                zipFile = CompressFiles(listTotalGenericFilePathAttachments);

                var finalAttachments = GetAttachmentsList(zipFile, listExtraAttachments, false, out bool _);

                if (IsAttachmentSizeOk(finalAttachments, true))
                {
                    // The null entity leaves the Name, Email and Groupe keywords empty in subject
                    // and body.
                    SendEmail(null, summaryEmails, null, finalAttachments);
                }
            }

            // delete CreatedZipFile it it was created
            if (DeleteCreatedFilesAfterSending && !string.IsNullOrEmpty(zipFile) && File.Exists(zipFile)) DeleteFiles(new List<string> { zipFile }, true);
        }

        /// <summary>
        /// Per-entity send: compresses the generic file if asked, sends, then removes the zip copy
        /// that was created for this one message.
        /// </summary>
        void SendEmail(EntityFilter entity, List<string> toEmails, List<string> ccEmails, string genericFilePath, List<string> listExtraAttachments, bool doZipAttachment)
        {
            var finalAttachments = GetAttachmentsList(genericFilePath, listExtraAttachments, doZipAttachment, out bool delete);
            SendEmail(entity, toEmails, ccEmails, finalAttachments);

            // The created zip is always first, because GetAttachmentsList adds the generic path
            // before the extras. The uncompressed generic file stays on disk for the summary zip
            // and the final deletion.
            if (delete) File.Delete(finalAttachments[0]);
        }

        /// <summary>
        /// Attachment streams are disposed in finally, so the files are released even when building
        /// or sending the message throws.
        /// </summary>
        void SendEmail(EntityFilter entity, List<string> toEmails, List<string> ccEmails, List<string> listAttachments)
        {
            MimeMessage msg = null;
            try
            {
                msg = GetEmail(entity, toEmails, ccEmails, listAttachments);
                MailWorker.SendEmail(CurrentEmailAccount, new List<MimeMessage> { msg });

                MailWorker.DisposeStreamsInMimeMessage(msg);
            }
            finally
            {
                if (msg?.Body is Multipart mbody)
                {
                    foreach (var bpart in mbody)
                    {
                        if (bpart is MimePart part) part.Content.Stream?.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Result order is the generic file, or its zip, first, then the extras. Example: generic
        /// "a.pdf" with compression and extras ["x.doc"] gives the created zip path and then
        /// "x.doc". deleteCreatedFile is true only when a zip was actually created and
        /// DeleteCreatedFilesAfterSending is set.
        /// </summary>
        List<string> GetAttachmentsList(string genericFilePath, List<string> listExtraAttachments, bool doZipAttachment, out bool deleteCreatedFile)
        {
            List<string> allAttachments = new List<string>();

            deleteCreatedFile = false;

            // Compress generic file if it's set and to be compressed
            if (!string.IsNullOrEmpty(genericFilePath))
            {
                if (doZipAttachment)
                {
                    string zipFile = CompressFiles(new List<string> { genericFilePath });
                    if (!string.IsNullOrEmpty(zipFile))
                    {
                        genericFilePath = zipFile;
                        if (DeleteCreatedFilesAfterSending) deleteCreatedFile = true;
                    }
                }

                allAttachments.Add(genericFilePath);
            }

            if (listExtraAttachments != null) allAttachments.AddRange(listExtraAttachments);

            return allAttachments;
        }

        /// <summary>
        /// Returns null for a null or empty list. Otherwise it creates the archive in the
        /// "tplusemail" temporary folder, with Deflate entries stored under their file names only,
        /// and returns its path.
        /// </summary>
        string CompressFiles(List<string> listFiles)
        {
            if (listFiles == null || listFiles.Count == 0) return null;
            var targetFile = Path.Combine(FileUtils.GetLocalTemporaryPath("tplusemail"), GetZipFileName(listFiles));

            using (ZipStorer zip = ZipStorer.Create(targetFile))
            {
                foreach (var file in listFiles)
                {
                    // Zip doesnt like full file paths
                    var fileName = Path.GetFileName(file);
                    zip.AddFile(ZipStorer.Compression.Deflate, file, fileName);
                }
            }
            return targetFile;
        }

        /// <summary>
        /// One file gives that file's name with ".zip". Several files give GenericAttachmentName
        /// plus ".zip", or the first file's name when no generic name is set. Example: "C:\t\a.pdf"
        /// and "C:\t\b.pdf" with GenericAttachmentName "Report" give "Report.zip", which is then
        /// made filename-safe with "_".
        /// </summary>
        string GetZipFileName(List<string> listFiles)
        {
            string zipName;

            if (listFiles.Count == 1) zipName = Path.GetFileNameWithoutExtension(listFiles[0]) + ".zip";
            else
            {
                if (string.IsNullOrEmpty(GenericAttachmentName)) zipName = Path.GetFileNameWithoutExtension(listFiles[0]) + ".zip";
                else zipName = GenericAttachmentName + ".zip";

            }

            return FileUtils.GetSafeFilename(zipName, "_");

        }

        /// <summary>
        /// Keywords are replaced in both subject and body for this entity; the body is sent as
        /// plain text from the account's sender address.
        /// </summary>
        MimeMessage GetEmail(EntityFilter entity, List<string> toList, List<string> ccList, List<string> fileAttachments)
        {
            var keywords = GetKeywordsObject(entity);

            var body = ReplaceKeywords(textBoxBody.Text, keywords);

            var bodyFormat = MimeKit.Text.TextFormat.Plain;

            var subject = ReplaceKeywords(textBoxSubject.Text, keywords);

            var msg = MailWorker.GetEmailObject(CurrentEmailAccount.EmailAddress?.Account, toList, subject, body, ccList, null, fileAttachments, bodyFormat);

            return msg;
        }
        // Gets also the extra attachments
        List<string> GetAttachments(out bool includeGeneric)
        {
            // A row must be checked in the list and have IsSelected set. includeGeneric tells
            // whether the generic row is among them; the returned list holds only the paths of the
            // concrete files.
            var attachments = objectListViewAttachmentList.CheckedObjects.Cast<FileAttachment>().Where(x => x.IsSelected).ToList();

            includeGeneric = attachments.FirstOrDefault(x => x.IsGenericEntryName) != null;

            return attachments.Where(x => !x.IsGenericEntryName).Select(x => x.FilePath).ToList();
        }

        List<string> GetEmails(string emails)
        {
            return emails?.Split(';').Select(p => p.Trim()).Where(x => !string.IsNullOrEmpty(x)).ToList() ?? new List<string>();
        }

        static string AppendEmails(string text, string emails)
        {
            if (string.IsNullOrEmpty(emails)) return text;
            if (string.IsNullOrWhiteSpace(text)) return emails;

            return text.TrimEnd().TrimEnd(';') + ";" + emails;
        }

        /// <summary>
        /// DoEvents lets the dialog repaint while sending keeps the UI thread busy, and it also
        /// processes any other pending input at that point.
        /// </summary>
        void UpdateProgressDialog(ProgressDialog dialogProgress, string statusText, int percentage)
        {
            dialogProgress.StatusText = statusText;
            dialogProgress.ProgressBarPercentage = percentage;

            Application.DoEvents();
        }

        /// <summary>
        /// The dialog is shown modeless with this control as owner, so sending can continue while
        /// it is visible.
        /// </summary>
        ProgressDialog GetProgressDialog(string title)
        {
            var dialog = new ProgressDialog(false);
            dialog.StartPosition(FormStartPosition.CenterScreen);
            dialog.ProgressBarStyle = ProgressBarStyle.Continuous;

            dialog.Title = title;
            dialog.FormProgressDialog.Show(this);

            Application.DoEvents();

            return dialog;
        }


        /// <summary>
        /// Text for the "?" link's tooltip: a heading followed by one keyword per line.
        /// </summary>
        static string GetKeywordsToolTip()
        {
            var sb = new StringBuilder();

            sb.AppendLine(TextResources.GetText(1496, "Schlüsselwörter") + " ");
            foreach (var item in GetValidKeywords()) sb.AppendLine(item);

            return sb.ToString();
        }

        /// <summary>
        /// The same seven names are filled in GetKeywordsObject; a keyword added here needs a
        /// matching value there.
        /// </summary>
        static List<string> GetValidKeywords() => new List<string> { "[Title]", "[Username]", "[Date]", "[Time]", "[Name]", "[Email]", "[Groupe]" };

        /// <summary>
        /// For the summary email the entity is null, so Name, Email and Groupe stay null. The time
        /// format " HH:mm" puts a leading space before the hour.
        /// </summary>
        PrinterKeywords GetKeywordsObject(EntityFilter entity)
        {
            var item = new PrinterKeywords();

            item.Title = GenericAttachmentName;
            item.SetUsername(MainProperties.UserName);
            item.Date = DateTime.Now.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            item.Time = string.Format("{0: HH:mm}", DateTime.Now);
            item.Name = entity?.Value;
            item.Email = entity?.Email;
            item.Groupe = entity?.GroupName;

            return item;
        }

        string ReplaceKeywords(string originalText, PrinterKeywords keywords) => originalText.FormatWith(keywords);

        /// <summary>
        /// Returns the valid addresses of the chosen users joined with ';', or null when no
        /// selection comes back. Users without a valid address are dropped, so the result can be
        /// empty, and AppendEmails then leaves the field unchanged.
        /// </summary>
        string GetEmailsFromSelectedUsers()
        {
            var users = EntitiesControlsUtils.SelectNewEntities(EntityType.User, null, this);

            if (users != null) return string.Join(";", users.Where(x => EmailAddress.Parse(x.Email)).Select(x => x.Email));

            return null;
        }

        #endregion

        private void linkLabelKeywords_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// FormToTemplate after sending stores the template a second time; SendEmails already
        /// stored it at the start.
        /// </summary>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            // If info form valid, send email
            if (ValidateForm(true))
            {
                SendEmails();

                FormToTemplate();
            }
        }

        /// <summary>
        /// The entities already in the list are passed as the starting selection; the returned list
        /// replaces them, and all of them are checked.
        /// </summary>
        private void buttonTo_Click(object sender, EventArgs e)
        {
            if (EntitySelectTypeFieldTo.HasValue)
            {
                var currentEntities = objectListViewEntities.Objects.Cast<EntityFilter>().ToList();
                var selectedEntities = EntitiesControlsUtils.SelectNewEntities(EntitySelectTypeFieldTo.Value, currentEntities, this);
                if (selectedEntities != null) SetEntities(selectedEntities);
            }
        }

        private void buttonCc_Click(object sender, EventArgs e)
        {
            var emailsFromSelectedUsers = GetEmailsFromSelectedUsers();
            if (emailsFromSelectedUsers != null) textBoxCC.Text = AppendEmails(textBoxCC.Text, emailsFromSelectedUsers);
        }

        private void buttonSummaryEmail_Click(object sender, EventArgs e)
        {
            var emailsFromSelectedUsers = GetEmailsFromSelectedUsers();
            if (emailsFromSelectedUsers != null) textBoxSummaryEmailTo.Text = AppendEmails(textBoxSummaryEmailTo.Text, emailsFromSelectedUsers);
        }

        private void buttonFrom_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads the template for the chosen language and overwrites the fields; unsaved edits are
        /// not stored first.
        /// </summary>
        private void comboBoxLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            ChangeTemplate((string)comboBoxLanguages.SelectedItem);
        }

        /// <summary>
        /// The entity object is changed in place, so Entities sees the new address too. An empty
        /// address is accepted to clear it, and an invalid one is rejected with a message.
        /// </summary>
        private void objectListViewEntities_ItemActivate(object sender, EventArgs e)
        {
            var entity = objectListViewEntities.GetItem(objectListViewEntities.SelectedIndex).RowObject as EntityFilter;
            if (entity == null) return;

            var email = entity.Email;
            var dr = InputBox.Show(TextResources.GetText(7596, "Email bearbeiten"), TextResources.Email + ":", ref email);

            if (dr == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(email) || EmailAddress.Parse(email))
                {
                    entity.Email = email;
                    UpdateEntityEmailFunc?.Invoke(entity);

                    objectListViewEntities.UpdateObject(entity);
                }
                else
                {
                    MessageBoxEx.Show(this, TextResources.GetText(7597, "Email ist nicht richtig geschrieben"), TextResources.GetText(7596, "Email bearbeiten"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
