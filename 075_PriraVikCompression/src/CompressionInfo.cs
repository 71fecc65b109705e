namespace PriraVik.Compression
{
    using System;


    /// <summary>
    /// Type used to pass between callers and CompressionManager
    /// </summary>
    [Serializable]
    public class CompressionInfo : IDisposable
    {
        #region Fields & Properties

        #region "IDisposable Support"
        bool _disposed = false;


        #endregion


        #region "Public properties"
        string _sourceDirectory;
        /// <summary>
        /// The source directory or path of the files that are being compressed.
        /// </summary>
        public string SourceDirectory
        {
            get { return _sourceDirectory; }
            set { _sourceDirectory = value; }
        }

        string _destinationDirectory;
        /// <summary>
        /// The destination directory or path of the files that are being compressed.
        /// </summary>
        public string DestinationDirectory
        {
            get { return _destinationDirectory; }
            set { _destinationDirectory = value; }
        }

        string _searchPattern;
        /// <summary>
        /// Search pattern is used when compressing files. An example of a search pattern is "*.*" or "*.txt", thus it must conform to the standard C# string pattern
        /// </summary>
        public string SearchPattern
        {
            get { return _searchPattern; }
            set { _searchPattern = value; }
        }

        /// <summary>
        /// A name not ending in ".zip" (in any case) gets ".ZIP" appended before use. For example,
        /// "backup" becomes "backup.ZIP".
        /// </summary>
        string _compressedFileName;
        /// <summary>
        /// This is the filename of the compressed archive
        /// </summary>
        public string CompressedFileName
        {
            get { return _compressedFileName; }
            set { _compressedFileName = value; }
        }


        bool _includeSubdirectories;
        /// <summary>
        /// Specifies if subdirectories are to be included in the archive
        /// </summary>
        public bool IncludeSubdirectories
        {
            get { return _includeSubdirectories; }
            set { _includeSubdirectories = value; }
        }

        bool _overwriteDestinationDirectory;
        /// <summary>
        /// Specifies if an existing destination directory and its files should be overwritten
        /// </summary>
        public bool OverwriteDestinationDirectory
        {
            get { return _overwriteDestinationDirectory; }
            set { _overwriteDestinationDirectory = value; }
        }

        #endregion

        #endregion


        #region "Constructors"

        /// <summary>
        /// Defaults are empty paths and archive name, pattern "*.*", subfolders included, and no
        /// overwrite. Empty strings fail ValidateHost, so SourceDirectory, DestinationDirectory and
        /// CompressedFileName must be set before use.
        /// </summary>
        public CompressionInfo()
        {
            SourceDirectory = string.Empty;
            DestinationDirectory = string.Empty;
            CompressedFileName = string.Empty;
            SearchPattern = "*.*";
            IncludeSubdirectories = true;
            OverwriteDestinationDirectory = false;
        }

        #endregion


        #region "IDisposable Support"

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Holds no resources and only sets the flag. The manager and the business logic each wrap
        /// the same host in using blocks, so one call disposes it several times and it stays usable
        /// afterwards.
        /// </summary>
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
