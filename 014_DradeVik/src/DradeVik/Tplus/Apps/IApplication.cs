using System.Windows.Forms;

namespace DradeVik.Tplus.Apps
{
    /// <summary>
    /// Implemented by each hosted application so shared startup code can show its form, name and
    /// settings and check the licence.
    /// </summary>
    public interface IApplication
    {
        /// <summary>
        /// Gets the main form.
        /// </summary>
        /// <value>The main form.</value>
        Form MainForm { get; }

        /// <summary>
        /// Gets desired application name, displayed in notes and message boxes.
        /// </summary>
        /// <value>The name of the application.</value>
        string ApplicationName { get; }

        /// <summary>
        /// Gets default application settings.
        /// </summary>
        /// <value>The default settings.</value>
        string DefaultSettings { get; }

        /// <summary>
        /// Gets array of supported licence types.
        /// </summary>
        /// <value>The licence types.</value>
        int[] LicenceTypes { get; }
    }
}
