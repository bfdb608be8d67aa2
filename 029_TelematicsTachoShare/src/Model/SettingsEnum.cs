/*
 * Names of the stored settings for folder, format, sync date and unzipping.
 */
namespace Telematics.TachoShare.Model
{
    public enum SettingsEnum
    {
        DOWNLOAD_FOLDER, FILE_TYPE, LAST_SYNC_DATE, UNZIP_DRIVER_FILES
    }
}
