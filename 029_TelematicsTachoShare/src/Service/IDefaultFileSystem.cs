/*
 * File system operations FileService needs, so another implementation can be supplied.
 */
namespace Telematics.TachoShare.Service
{
    public interface IDefaultFileSystem
    {
        void WriteAllBytes(string path, byte[] data);
        bool FileExists(string fileName);
        bool FolderExists(string folderName);
        string PathCombine(string folder, string subfolder, string fileName);
    }
}
