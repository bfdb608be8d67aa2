/*
 * Stands for the COM interop of the Microsoft Scripting Runtime (scrrun.dll, Windows only): the
 * FileSystemObject, Drive, Folder and File members that 014's ArchiveDKPersonal (the download-key
 * archiving dialog) uses, done over System.IO. As in the Scripting Runtime, CopyFile without
 * overwrite and GetFolder of a missing folder throw, and DeleteFile with force removes a read-only
 * file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Scripting
{
    public enum DriveTypeConst
    {
        UnknownType = 0,
        Removable = 1,
        Fixed = 2,
        Remote = 3,
        CDRom = 4,
        RamDisk = 5
    }

    public class FileSystemObject
    {
        /// <summary>
        /// The drives of the machine.
        /// </summary>
        public IEnumerable Drives
        {
            get
            {
                List<Drive> drives = new List<Drive>();
                foreach (DriveInfo info in DriveInfo.GetDrives())
                    drives.Add(new Drive(info));
                return drives;
            }
        }

        /// <summary>
        /// A drive given as "E", "E:" or "E:\".
        /// </summary>
        public bool DriveExists(string driveSpec)
        {
            string letter = driveSpec.TrimEnd('\\', '/').TrimEnd(':');
            foreach (Drive drive in Drives)
                if (string.Equals(drive.DriveLetter, letter, System.StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public bool FolderExists(string folderSpec)
        {
            return Directory.Exists(folderSpec);
        }

        public Folder CreateFolder(string path)
        {
            return new Folder(Directory.CreateDirectory(path));
        }

        public Folder GetFolder(string folderPath)
        {
            DirectoryInfo info = new DirectoryInfo(folderPath);
            if (!info.Exists)
                throw new DirectoryNotFoundException(folderPath);
            return new Folder(info);
        }

        public void MoveFile(string source, string destination)
        {
            // Unlike the Scripting Runtime, which takes wildcards in the source and moves into a
            // destination that ends in a path separator as into a folder, File.Move here takes one
            // file and a full target path.
            System.IO.File.Move(source, destination);
        }

        public void CopyFile(string source, string destination, bool overWriteFiles)
        {
            // As with moving, the Scripting Runtime takes wildcards and a folder destination here;
            // File.Copy takes neither.
            System.IO.File.Copy(source, destination, overWriteFiles);
        }

        public void DeleteFile(string fileSpec, bool force)
        {
            if (force)
                System.IO.File.SetAttributes(fileSpec, FileAttributes.Normal);
            // When force is false, a missing file is no error here because File.Delete ignores it,
            // while the Scripting Runtime raises file not found. When force is true, SetAttributes
            // throws first.
            System.IO.File.Delete(fileSpec);
        }
    }

    public class Drive
    {
        private readonly DriveInfo _info;

        internal Drive(DriveInfo info)
        {
            _info = info;
        }

        /// <summary>
        /// "C" for C:\; where drives have no letters, the root path without its trailing separator.
        /// </summary>
        public string DriveLetter
        {
            get { return _info.Name.TrimEnd('\\', '/').TrimEnd(':'); }
        }

        public DriveTypeConst DriveType
        {
            get
            {
                switch (_info.DriveType)
                {
                    case System.IO.DriveType.Removable: return DriveTypeConst.Removable;
                    case System.IO.DriveType.Fixed: return DriveTypeConst.Fixed;
                    case System.IO.DriveType.Network: return DriveTypeConst.Remote;
                    case System.IO.DriveType.CDRom: return DriveTypeConst.CDRom;
                    case System.IO.DriveType.Ram: return DriveTypeConst.RamDisk;
                    default: return DriveTypeConst.UnknownType;
                }
            }
        }
    }

    public class Folder
    {
        private readonly DirectoryInfo _info;

        internal Folder(DirectoryInfo info)
        {
            _info = info;
        }

        public string Name
        {
            get { return _info.Name; }
        }

        public string Path
        {
            get { return _info.FullName; }
        }

        public ICollection Files
        {
            get
            {
                List<File> files = new List<File>();
                foreach (FileInfo file in _info.GetFiles())
                    files.Add(new File(file));
                return files;
            }
        }

        public ICollection SubFolders
        {
            get
            {
                List<Folder> folders = new List<Folder>();
                foreach (DirectoryInfo dir in _info.GetDirectories())
                    folders.Add(new Folder(dir));
                return folders;
            }
        }
    }

    public class File
    {
        private readonly FileInfo _info;

        internal File(FileInfo info)
        {
            _info = info;
        }

        public string Name
        {
            get { return _info.Name; }
        }

        public string Path
        {
            get { return _info.FullName; }
        }
    }
}
