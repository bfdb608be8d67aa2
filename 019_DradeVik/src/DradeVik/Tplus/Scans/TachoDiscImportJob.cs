/*
 * Watches the TachoChart folder for the text exports TachoChart writes for each scanned disc
 * (ImportFilePattern) and imports each through TachoDiscImporter, which deletes the file once it
 * is read; every imported disc is passed on through ChartDiscImported. The events of the disc are
 * given to the actuator handed to the constructor (null: a new one with no identity of its own; the
 * importer reads the actuator's identification for every event).
 */
using System;
using System.IO;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Migration;

namespace DradeVik.Tplus.Scans
{
    public class TachoDiscImportJob
    {
        /// <summary>The files TachoChart leaves for import (its start file TachoPlusChart.exp is not one).</summary>
        public const string ImportFilePattern = "*.imp";

        private readonly DirectoryInfo _directory;
        private readonly Actuator _actuator;
        private readonly TachoDiscImporter _importer;
        private FileSystemWatcher _watcher;

        public TachoDiscImportJob(DirectoryInfo directory, Actuator actuator)
        {
            _directory = directory;
            _actuator = actuator;
            _importer = new TachoDiscImporter(directory);
            _importer.ChartDiscScanned += disc =>
            {
                ChartDiscImported?.Invoke(disc);
            };
        }

        /// <summary>Raised for every disc imported.</summary>
        public event ChartDiscScannedHandler ChartDiscImported;

        /// <summary>True from Start until Stop.</summary>
        public bool Started
        {
            get { return _watcher != null; }
        }

        /// <summary>
        /// Imports what is already waiting, then imports every file that arrives.
        /// </summary>
        public void Start()
        {
            if (Started)
                return;
            _watcher = new FileSystemWatcher(_directory.FullName, ImportFilePattern);
            _watcher.Created += (sender, e) => Import(new FileInfo(e.FullPath));
            _watcher.Renamed += (sender, e) => Import(new FileInfo(e.FullPath));
            _watcher.Changed += (sender, e) => Import(new FileInfo(e.FullPath));
            _watcher.EnableRaisingEvents = true;
            foreach (FileInfo file in _directory.GetFiles(ImportFilePattern))
                Import(file);
        }

        public void Stop()
        {
            if (!Started)
                return;
            _watcher.EnableRaisingEvents = false;
            _watcher.Dispose();
            _watcher = null;
        }

        private void Import(FileInfo file)
        {
            // TachoChart may still be writing the file: the importer opens it exclusively, and a
            // file that cannot be opened yet is tried again at its next change. The watcher reports
            // one file several times (created, changed) on pool threads: one import at a time, and
            // a file already imported (deleted) is not read again.
            lock (_importer)
            {
                try
                {
                    if (File.Exists(file.FullName))
                        _importer.ImportFile(file, _actuator ?? Actuator.CreateDeep());
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
