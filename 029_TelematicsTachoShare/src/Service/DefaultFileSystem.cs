/*
 * Thin pass-through to System.IO, so FileService can be given another IDefaultFileSystem.
 */
using System.IO;

namespace Telematics.TachoShare.Service
{
    public sealed class DefaultFileSystem : IDefaultFileSystem
    {
        public bool FileExists(string fileName)
        {
            return File.Exists(fileName);
        }

        public bool FolderExists(string folderName)
        {
            return Directory.Exists(folderName);
        }

        public string PathCombine(string firstPath, string subfolder, string secondPath)
        {
            return Path.Combine(firstPath, subfolder, secondPath);
        }

        public void WriteAllBytes(string path, byte[] data)
        {
            // File.WriteAllBytes replaces any existing file at the path.
            File.WriteAllBytes(path, data);    
        }
    }
}
