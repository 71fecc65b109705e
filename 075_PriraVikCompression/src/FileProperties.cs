/*
 * Holds the relative name, creation time, last-write time and read-only flag of one file or
 * directory. PackageBusinessLogic keeps these in lists, serializes them to XML parts inside the
 * archive, and reads them back after extraction to restore the extracted entries.
 */
namespace PriraVik.Compression
{
    using System;


    /// <summary>
    /// Track properties of a file
    /// </summary>
    [Serializable]
    public class FileProperties : IDisposable
    {
        #region Fields & Properties

        #region "IDisposable Support"

        /// <summary>
        /// Set by Dispose, which releases nothing else.
        /// </summary>
        bool _disposed = false;

        #endregion


        #region "Public properties"

        string _fileName;
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        DateTime _creationDate;
        public DateTime CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        DateTime _lastModifiedDate;
        public DateTime LastModifiedDate
        {
            get { return _lastModifiedDate; }
            set { _lastModifiedDate = value; }
        }

        bool _readOnlyAttribute;
        public bool ReadOnlyAttribute
        {
            get { return _readOnlyAttribute; }
            set { _readOnlyAttribute = value; }
        }
        #endregion

        #endregion


        #region "Constructors"

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild instances. The defaults
        /// are an empty name, the current time for both dates, and not read-only.
        /// </summary>
        public FileProperties()
        {
            FileName = string.Empty;
            CreationDate = DateTime.Now;
            LastModifiedDate = DateTime.Now;
            ReadOnlyAttribute = false;
        }

        #endregion


        #region "IDisposable Support"

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposeManagedResources)
        {
            // Check to see if Dispose has already been called.
            if (!_disposed)
            {
            }
            _disposed = true;
        }
        #endregion
    }
}
