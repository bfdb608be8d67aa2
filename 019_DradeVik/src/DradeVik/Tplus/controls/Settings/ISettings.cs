/*
 * The calls the settings dialog (SettingsForm2) makes on every pane it hosts: LoadSettings when
 * the dialog opens, PaneActivated when the pane is shown, ValidateEntries for every pane before
 * anything is saved, SaveSettings on OK, and HidePaneNodes to let a pane hide or lock parts the
 * licence or the user's role does not allow.
 */
namespace DradeVik.Tplus.controls.Settings
{
    public interface ISettings
    {
        /// <summary>Hides or locks the parts of the pane that are not allowed.</summary>
        void HidePaneNodes();

        /// <summary>Fills the pane's controls from the stored settings.</summary>
        void LoadSettings();

        /// <summary>Called when the pane becomes the visible one.</summary>
        void PaneActivated();

        /// <summary>Writes the pane's controls back to the stored settings.</summary>
        void SaveSettings();

        /// <summary>False keeps the dialog open; the pane shows its own message.</summary>
        bool ValidateEntries();
    }
}
