/*
 * File name and raw bytes returned by the service or unpacked from a zip.
 */
namespace Telematics.TachoShare.Model
{
    public class ExportableTachoFile
    {
        public string name
        {
            get;
            set;
        }
        public byte[] data
        {
            get;
            set;
        }
    }
}
