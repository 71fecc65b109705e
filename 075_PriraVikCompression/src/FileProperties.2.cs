/*
 * Data record for one file or directory in the XML lists that PackageBusinessLogic writes into
 * each archive and reads back when extracting. XmlSerializer needs its public parameterless
 * constructor and public read/write properties to round-trip it. Dispose only sets a flag.
 */
using System;
using System.Diagnostics;

namespace PriraVik.Compression
{
    [Serializable]
    public class FileProperties : IDisposable
    {
        /// <summary>
        /// Path relative to the source root, such as .\sub\a.txt; .\ alone stands for the root
        /// itself.
        /// </summary>
        private string _filename;
        private DateTime _creationDate;
        private DateTime _lastModifiedDate;
        private bool _readOnlyAttribute;
        private bool _disposed = false;


        public string FileName
        {
            [DebuggerStepThrough]
            get { return _filename; }
            set { _filename = value; }
        }
        public DateTime CreationDate
        {
            [DebuggerStepThrough]
            get { return _creationDate; }
            set { _creationDate = value; }
        }
        public DateTime LastModifiedDate
        {
            [DebuggerStepThrough]
            get { return _lastModifiedDate; }
            set { _lastModifiedDate = value; }
        }
        public bool ReadOnlyAttribute
        {
            [DebuggerStepThrough]
            get { return _readOnlyAttribute; }
            set { _readOnlyAttribute = value; }
        }

        /// <summary>
        /// The timestamps start at the current time; PackageBusinessLogic replaces them with values
        /// read from the file system before serializing.
        /// </summary>
        public FileProperties()
        {
            this.FileName = string.Empty;
            this.CreationDate = DateTime.Now;
            this.LastModifiedDate = DateTime.Now;
            this.ReadOnlyAttribute = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (!_disposed)
            {
            }
            _disposed = true;
        }
    }
}
