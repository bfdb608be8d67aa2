/*
 * Holds the outcome of parsing one file: its path, a file name derived lazily from that path, a
 * test for an "S_" name prefix, a nullable error flag with its message and exception, and the
 * ScanData produced for the file. The constructor leaves HasError null and ErrorMessage empty.
 */
namespace TachoPlus.Parser
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    [Serializable]
    public class FileInformation
    {
        private string _fileName;
        public FileInformation()
        {
            this.HasError = default(bool?);
            this.ErrorMessage = string.Empty;
            this.Exception = null;
            this.ScanData = null;
        }

        public string FilePath { get; set; }

        public string FileName
        {
            get
            {
                // The name is computed once and cached. If FilePath changes after the first
                // successful read, FileName keeps the old name. While FilePath is null or empty,
                // it stays null and is tried again on each read.
                if (this._fileName == null && !string.IsNullOrEmpty(this.FilePath))
                {
                    this._fileName = Path.GetFileName(this.FilePath);
                }
                return this._fileName;
            }
        }

        public bool IsSFile
        {
            get
            {
                // The test ignores case, so "s_123.ddd" counts. A null FileName gives false.
                return this.FileName?.ToUpper().StartsWith("S_") ?? false;
            }
        }





        public bool? HasError { get; set; }

        public string ErrorMessage { get; set; }

        public Exception Exception { get; set; }



        public ScanData ScanData { get; set; }
    }
}
