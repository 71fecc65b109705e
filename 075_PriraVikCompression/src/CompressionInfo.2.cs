/*
 * Holds the settings for one compress or decompress run: source and destination directories,
 * archive name, search pattern and two flags. CompressionManager fills it from its overload
 * arguments and passes it to PackageBusinessLogic, whose ModifyHost rewrites the paths and name in
 * place before any path is built. Dispose only sets a flag, so the nested using blocks that wrap
 * the same instance leave it fully usable.
 */
using System;
using System.Diagnostics;

namespace PriraVik.Compression
{
    [Serializable]
    public class CompressionInfo : IDisposable
    {
        /// <summary>
        /// Archive file name; ModifyHost appends ".ZIP" unless the name already ends that way in
        /// any letter case, e.g. backup becomes backup.ZIP.
        /// </summary>
        private string _compressedFileName;
        private string _destinationDirectory;
        /// <summary>
        /// Pattern handed to Directory.GetFiles when compressing; ModifyHost resets an empty or
        /// null value to *.*.
        /// </summary>
        private string _searchPattern;
        private string _sourceDirectory;
        private bool _includeSubdirectories;
        private bool _overwriteDestinationDirectory;
        private bool _disposed = false;

        public string SourceDirectory
        {
            [DebuggerStepThrough]
            get
            {
                return _sourceDirectory;
            }
            set
            {
                _sourceDirectory = value;
            }
        }
        public string DestinationDirectory
        {
            [DebuggerStepThrough]
            get
            {
                return _destinationDirectory;
            }
            set
            {
                _destinationDirectory = value;
            }
        }
        public string SearchPattern
        {
            [DebuggerStepThrough]
            get
            {
                return _searchPattern;
            }
            set
            {
                _searchPattern = value;
            }
        }
        public string CompressedFileName
        {
            [DebuggerStepThrough]
            get
            {
                return _compressedFileName;
            }
            set
            {
                _compressedFileName = value;
            }

        }
        public bool IncludeSubdirectories
        {
            [DebuggerStepThrough]
            get
            {
                return _includeSubdirectories;
            }
            set
            {
                _includeSubdirectories = value;
            }
        }
        public bool OverwriteDestinationDirectory
        {
            [DebuggerStepThrough]
            get
            {
                return _overwriteDestinationDirectory;
            }
            set
            {
                _overwriteDestinationDirectory = value;
            }
        }

        /// <summary>
        /// The defaults match the shortest CompressionManager overloads: every file, subdirectories
        /// included, no wipe of the destination before extraction. The empty strings fail
        /// ValidateHost until a caller fills them.
        /// </summary>
        public CompressionInfo()
        {
            this.SourceDirectory = string.Empty;
            this.DestinationDirectory = string.Empty;
            this.CompressedFileName = string.Empty;
            this.SearchPattern = "*.*";
            this.IncludeSubdirectories = true;
            this.OverwriteDestinationDirectory = false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// No resource is released and nothing reads _disposed, so disposing twice or reading the
        /// properties afterwards leaves every value as it was.
        /// </summary>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            if (!_disposed)
            {
            }
            _disposed = true;
        }
    }
}
