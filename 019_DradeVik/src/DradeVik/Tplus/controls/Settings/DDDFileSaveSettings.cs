/*
 * Lets the user view and change how imported tachograph download files are saved, using the shared
 * settings object in MainProperties.GSetting.PaneDDDFileSaveOptions as the only store.
 * LoadSettings copies the stored values into the controls, and SaveSettings copies them back.
 * HidePaneNodes enables or disables controls by role and licence, and PaneActivated plus the
 * checkbox handler keep the day count usable only while TREPx2 errors are ignored. Each changed
 * option adds one audit entry to a single logger, and all entries are written together at the end
 * of SaveSettings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Resources;
using TachoPlus.Properties;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Logging;

namespace DradeVik.Tplus.controls.Settings
{
    public partial class DDDFileSaveSettings : Windows.Forms.PropertyPane, ISettings
    {
        public DDDFileSaveSettings()
        {
            InitializeComponent();
        }

        public void HidePaneNodes()
        {
            // Only fleet builds restrict anything here; otherwise the controls keep the enabled
            // state set in the designer.
            if (Tplus.CompilationFlags.IsFleet)
            {
                bool hasAccessToDDDFileSaveOptions = TachoPlus.SharedControls.Credential.Check(Credentials.Role.Fleet);
                groupBox_FileSaveOptions.Enabled = hasAccessToDDDFileSaveOptions;
                checkbox_CreateOldVehiclesAsInactive.Enabled = hasAccessToDDDFileSaveOptions;

                // The company-card move needs the fleet credential and either the program option
                // or an enterprise licence that is not server flex. For example, credential true,
                // option false, enterprise true and server flex true leaves the checkbox disabled.
                bool hasAccessToMoveVehicleToGroupUsingCompanyInfo = hasAccessToDDDFileSaveOptions 
                    && 
                    (
                    MainProperties.GSetting.ProgOptions.EnableGroupSelectionByCompanyCard_9100
                    ||
                    (TachoPlus.Licensing.LicenceFlags.IsEnterprise && !TachoPlus.Licensing.LicenceFlags.IsServerFlex)
                    );

                if (!hasAccessToMoveVehicleToGroupUsingCompanyInfo)
                {
                    checkBox_MoveVehiclesToGroupUsingCompanyInfo.Enabled = false;
                }
                else
                {
                    checkBox_MoveVehiclesToGroupUsingCompanyInfo.Enabled = true;
                }
            }
        }

        public void LoadSettings()
        {
            checkBox_IgnoreTrep2Errors.Checked = MainProperties.GSetting.PaneDDDFileSaveOptions.IgnoreTrep2Errors;

            int nrAllowedErrorsTrep2 = MainProperties.GSetting.PaneDDDFileSaveOptions.NrAllowedErrorsTrep2;
            // NumericUpDown throws if the stored value lies outside its range of 0 to 999, so a
            // stored count above 999 fails here.
            numericUpDown_NrAllowedErrorsTrep2.Value = nrAllowedErrorsTrep2;

            checkBox_IgnoreSignatureErrorTrep4.Checked = MainProperties.GSetting.PaneDDDFileSaveOptions.IgnoreSignatureErrorTrep4;


            checkBox_selectDestinationGroupWhenReadingFiles.Checked = MainProperties.GSetting.PaneDDDFileSaveOptions.GetSelectDestinationGroupWhenReadingFiles(TachoPlus.Licensing.LicenceFlags.IsPoliceControl);
            checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Checked = MainProperties.GSetting.PaneDDDFileSaveOptions.IgnoreOverlappedManualEntriesInRenewalCards;

            // The checkbox shows the inverse of the stored flag, so a stored
            // CreateOldVehiclesAsActive of true leaves the box unchecked.
            checkbox_CreateOldVehiclesAsInactive.Checked = !MainProperties.GSetting.PaneDDDFileSaveOptions.CreateOldVehiclesAsActive;

            checkBox_MoveVehiclesToGroupUsingCompanyInfo.Checked = MainProperties.GSetting.PaneDDDFileSaveOptions.MoveVehiclesToGroupUsingCompanyInfo;
        }

        public void PaneActivated()
        {
            // Setting Checked in LoadSettings raises CheckedChanged only when the value actually
            // changes, so this re-syncs the day count and its label with the checkbox in every
            // case.
            numericUpDown_NrAllowedErrorsTrep2.Enabled = label1.Enabled = checkBox_IgnoreTrep2Errors.Checked;
        }

        public void SaveSettings()
        {
            DradeVik.Tplus.CommonProperties.CommonSettings.SectionPaneDDDFileSaveOptions paneDDDFileSaveOptionns = MainProperties.GSetting.PaneDDDFileSaveOptions;

            // One logger collects every change entry for this save, and the entries are written
            // only at the end.
            global::TPlus.Wrapper.Logging.Logger logger = new global::TPlus.Wrapper.Logging.Logger(TextResources.GetText(54, "Einstellungen"), MainProperties.ConnectionString,
                            Environment.UserName);

            // Each option is compared with its stored value before being overwritten; once it has
            // been assigned, the two would always match and no change would be logged.
            if (paneDDDFileSaveOptionns.IgnoreTrep2Errors != checkBox_IgnoreTrep2Errors.Checked)
            {
                logger.AddLog(MainProperties.UserId, MainProperties.UserName, null, null, null, null, null, null,
                    LogTypes.Settings, LogLevel.Warn, LogAction.Update,
                    TextResources.GetText(8060, "DDD-Dateien") + ", " + TextResources.GetText(8832, "TREPx2 (Aktivitäten) mit Signaturfehler ignorieren") + ": ");

                if (checkBox_IgnoreTrep2Errors.Checked)
                {
                    // AddLog is expected to append the new entry as the last of TempLogs, so the
                    // Ja/Nein answer is added to the entry just created.
                    logger.TempLogs.Last().Comment += TextResources.GetText(2569, "Ja");
                }
                else
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2568, "Nein");
                }
            }

            paneDDDFileSaveOptionns.IgnoreTrep2Errors = checkBox_IgnoreTrep2Errors.Checked;

            // The decimal control value is cast to int for the comparison, the stored value and
            // the log text, and that cast drops any fraction.
            if (paneDDDFileSaveOptionns.NrAllowedErrorsTrep2 != (int)numericUpDown_NrAllowedErrorsTrep2.Value)
            {
                logger.AddLog(MainProperties.UserId, MainProperties.UserName, null, null, null, null, null, null,
                    LogTypes.Settings, LogLevel.Warn, LogAction.Update,
                    TextResources.GetText(8060, "DDD-Dateien") + ", " + TextResources.GetText(8832, "TREPx2 (Aktivitäten) mit Signaturfehler ignorieren") + ", " + TextResources.GetText(617, "Anzahl Tage") + ": ");
                logger.TempLogs.Last().Comment += ((int)numericUpDown_NrAllowedErrorsTrep2.Value).ToString();
            }
            paneDDDFileSaveOptionns.NrAllowedErrorsTrep2 = (int)numericUpDown_NrAllowedErrorsTrep2.Value;


            if (paneDDDFileSaveOptionns.IgnoreSignatureErrorTrep4 != checkBox_IgnoreSignatureErrorTrep4.Checked)
            {
                logger.AddLog(MainProperties.UserId, MainProperties.UserName, null, null, null, null, null, null,
                    LogTypes.Settings, LogLevel.Warn, LogAction.Update,
                    TextResources.GetText(8060, "DDD-Dateien")+ ", " + TextResources.GetText(8833, "TREPx4 (Geschwindigkeitsdaten) mit Signaturfehler ignorieren") + ": ");

                if (checkBox_IgnoreSignatureErrorTrep4.Checked)
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2569, "Ja");
                }
                else
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2568, "Nein");
                }
            }

            paneDDDFileSaveOptionns.IgnoreSignatureErrorTrep4 = checkBox_IgnoreSignatureErrorTrep4.Checked;


            if (paneDDDFileSaveOptionns.IgnoreOverlappedManualEntriesInRenewalCards != checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Checked)
            {
                logger.AddLog(MainProperties.UserId, MainProperties.UserName, null, null, null, null, null, null,
                    LogTypes.Settings, LogLevel.Warn, LogAction.Update,
                    TextResources.GetText(8060, "DDD-Dateien") + ", " + TextResources.GetText(8834, "Doppelte manuelle Tachografen-Nachträge ignorieren") + ": ");

                if (checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Checked)
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2569, "Ja");
                }
                else
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2568, "Nein");
                }
            }

            paneDDDFileSaveOptionns.IgnoreOverlappedManualEntriesInRenewalCards = checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Checked;

            // The flag is inverted once so that the comparison, the log answer and the stored
            // value all use the "active" meaning.
            bool createOldVehiclesAsActive = !checkbox_CreateOldVehiclesAsInactive.Checked;
            if (paneDDDFileSaveOptionns.CreateOldVehiclesAsActive != createOldVehiclesAsActive)
            {
                logger.AddLog(MainProperties.UserId, MainProperties.UserName, null, null, null, null, null, null,
                    LogTypes.Settings, LogLevel.Warn, LogAction.Update,
                    TextResources.GetText(8060, "DDD-Dateien") + ", " + TextResources.GetText(9203, "Alte Fahrzeug aus Daten als aktive Fahrzeuge anlegen") + ": ");
                // The log label reads "create as active", so Ja is written when the inactive box
                // is unchecked.
                if (!checkbox_CreateOldVehiclesAsInactive.Checked)
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2569, "Ja");
                }
                else
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2568, "Nein");
                }
            }

            paneDDDFileSaveOptionns.CreateOldVehiclesAsActive = createOldVehiclesAsActive;
            // This option is stored directly; no audit entry is built for it.
            paneDDDFileSaveOptionns.SelectDestinationGroupWhenReadingFiles = checkBox_selectDestinationGroupWhenReadingFiles.Checked;

            if (paneDDDFileSaveOptionns.MoveVehiclesToGroupUsingCompanyInfo != checkBox_MoveVehiclesToGroupUsingCompanyInfo.Checked)
            {
                // The label comes from the checkbox caption, not from a text resource, so the log
                // wording follows whatever text the control shows.
                logger.AddLog(MainProperties.UserId, MainProperties.UserName, null, null, null, null, null, null,
                    LogTypes.Settings, LogLevel.Warn, LogAction.Update,
                    TextResources.GetText(8060, "DDD-Dateien") + ", " + checkBox_MoveVehiclesToGroupUsingCompanyInfo.Text + ": ");

                if (checkBox_MoveVehiclesToGroupUsingCompanyInfo.Checked)
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2569, "Ja");
                }
                else
                {
                    logger.TempLogs.Last().Comment += TextResources.GetText(2568, "Nein");
                }
            }
            paneDDDFileSaveOptionns.MoveVehiclesToGroupUsingCompanyInfo = checkBox_MoveVehiclesToGroupUsingCompanyInfo.Checked;

            // The asynchronous Log call is run to completion through AsyncBridge, so SaveSettings
            // returns only after the entries have been written.
            using (AsyncBridge.AsyncHelper.AsyncBridge wait = AsyncBridge.AsyncHelper.Wait)
            {
                wait.Run(logger.Log());
            }


        }

        public bool ValidateEntries()
        {
            // There is nothing to reject here, because the only numeric input is already limited
            // to 0–999 by its control.
            return true;
        }

        private void checkBox_IgnoreTrep2Errors_CheckedChanged(object sender, EventArgs e)
        {
            // The day count and its label are usable only while TREPx2 signature errors are being
            // ignored.
            numericUpDown_NrAllowedErrorsTrep2.Enabled = label1.Enabled = checkBox_IgnoreTrep2Errors.Checked;
        }
    }
}
