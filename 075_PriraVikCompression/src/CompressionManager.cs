namespace PriraVik.Compression
{
    using System;
    using System.Threading;


    /// <summary>
    /// Manager used to call and interface with the compressions UI.
    /// </summary>
    public class CompressionManager
    {
        #region Fields & Properties

        /// <summary>
        /// There is one instance per manager. Its 40,960-byte copy buffer is shared by every
        /// compress and decompress call made through this manager.
        /// </summary>
        private PackageBusinessLogic _bl = new PackageBusinessLogic();
        #endregion


        #region "Constructors"

        // Create an instance of this class
        public CompressionManager()
        {
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Compress files from a source directory into a destination directory.
        /// Compress level is normal and includes sub-directories is true.
        /// </summary>
        /// <param name="sourceDirectory">The source path of the files that are being selected for compression</param>
        /// <param name="destinationDirectory">The destination path of the files that are being selected for compression</param>
        /// <param name="compressedFileName">The name of the archive that will be placed at the destination</param>
        public void CompressFiles(string sourceDirectory, string destinationDirectory, string compressedFileName)
        {
            // Defaults the pattern to "*.*". The next overload adds includeSubdirectories = true.
            CompressFiles(sourceDirectory, destinationDirectory, compressedFileName, "*.*");
        }
        /// <summary>
        /// Compress files from a source directory into a destination directory.
        /// Compress level is normal and includes sub-directories is true.
        /// </summary>
        /// <param name="sourceDirectory">The source path of the files that are being selected for compression</param>
        /// <param name="destinationDirectory">The destination path of the files that are being selected for compression</param>
        /// <param name="compressedFileName">The name of the archive that will be placed at the destination</param>
        /// <param name="searchPattern">Used when selecting files for compression. Utilizes .NET search patterns.</param>
        public void CompressFiles(string sourceDirectory, string destinationDirectory, string compressedFileName, string searchPattern)
        {
            CompressFiles(sourceDirectory, destinationDirectory, compressedFileName, searchPattern, true);
        }
        /// <summary>
        /// Compress files from a source directory into a destination directory.
        /// Compress level is normal.
        /// </summary>
        /// <param name="sourceDirectory">The source path of the files that are being selected for compression</param>
        /// <param name="destinationDirectory">The destination path of the files that are being selected for compression</param>
        /// <param name="compressedFileName">The name of the archive that will be placed at the destination</param>
        /// <param name="includeSubdirectories">Specifies if subdirectories are to be included in the archive</param>
        public void CompressFiles(string sourceDirectory, string destinationDirectory, string compressedFileName, bool includeSubdirectories)
        {
            CompressFiles(sourceDirectory, destinationDirectory, compressedFileName, "*.*", includeSubdirectories);
        }
        /// <summary>
        /// Compress files from a source directory into a destination directory.
        /// Compress level is normal.
        /// </summary>
        /// <param name="sourceDirectory">The source path of the files that are being selected for compression</param>
        /// <param name="destinationDirectory">The destination path of the files that are being selected for compression</param>
        /// <param name="compressedFileName">The name of the archive that will be placed at the destination</param>
        /// <param name="searchPattern">Used when selecting files for compression. Utilizes .NET search patterns.</param>
        /// <param name="includeSubdirectories">Specifies if subdirectories are to be included in the archive</param>
        public void CompressFiles(string sourceDirectory, string destinationDirectory, string compressedFileName, string searchPattern, bool includeSubdirectories)
        {
            // OverwriteDestinationDirectory keeps its default of false. It is only read when
            // decompressing.
            CompressionInfo host = new CompressionInfo();

            host.SourceDirectory = sourceDirectory;
            host.DestinationDirectory = destinationDirectory;
            host.CompressedFileName = compressedFileName;
            host.SearchPattern = searchPattern;
            host.IncludeSubdirectories = includeSubdirectories;

            CompressFiles(host);
        }
        /// <summary>
        /// A host object used to compress files defines the source/destination paths, selection criteria and output criteria.
        /// The host is disposed when the call completes.
        /// </summary>
        /// <param name="host">Object passed in with appropriate data to be handled</param> 
        public void CompressFiles(CompressionInfo host)
        {
            // Disposes the caller's host on exit, which only sets a flag. ValidateHost also
            // rewrites the host in place, adding trailing backslashes to both directories and
            // ".ZIP" to the name, so the caller sees those changes.
            using (host)
            {
                if (_bl.ValidateHost(host))
                {
                    // The work runs on the calling thread at lowest priority, which is set back to
                    // Normal when it completes.
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;

                    _bl.CompressFiles(host);

                    Thread.CurrentThread.Priority = ThreadPriority.Normal;
                }
                else
                {
                    // Thrown when a directory or the name is null or empty, or when a directory
                    // does not match the drive or UNC path format. Existence is checked later.
                    throw new Exception("The source directory, destination directory, or compressed file name has either missing or invalid data.");
                }

                GC.Collect();
            }
        }


        /// <summary>
        /// Here sourceDirectory is the folder that holds the archive, not the files. Existing
        /// destination contents are kept, and files with the same names are written over.
        /// </summary>
        public void DecompressFiles(string sourceDirectory, string destinationDirectory, string compressedFileName)
        {
            DecompressFiles(sourceDirectory, destinationDirectory, compressedFileName, false);
        }
        /// <summary>
        /// When overwriteDestinationDirectory is true, the destination is emptied and recreated
        /// before extraction.
        /// </summary>
        public void DecompressFiles(string sourceDirectory, string destinationDirectory, string compressedFileName, bool overwriteDestinationDirectory)
        {
            CompressionInfo host = new CompressionInfo();

            host.SourceDirectory = sourceDirectory;
            host.DestinationDirectory = destinationDirectory;
            host.CompressedFileName = compressedFileName;
            host.OverwriteDestinationDirectory = overwriteDestinationDirectory;

            DecompressFiles(host);
        }
        /// <summary>
        /// Decompress the specified archive and place in the destination directory
        /// </summary>
        /// <param name="host">The Host object that holds all of the information for the decompression process</param>
        public void DecompressFiles(CompressionInfo host)
        {
            using (host)
            {
                if (_bl.ValidateHost(host))
                {
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;

                    _bl.DecompressFiles(host);

                    Thread.CurrentThread.Priority = ThreadPriority.Normal;
                }
                else
                {
                    throw new Exception("The source directory, destination directory, or compressed file name has either missing or invalid data.");
                }
            }

        }


        /// <summary>
        /// Clears the read-only flag of every file under the directory, including subfolders.
        /// Directories themselves are unchanged. A missing directory throws.
        /// </summary>
        public void Recurse(string directory)
        {
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(directory);
            Recurse(dir);
        }

        public void Recurse(System.IO.DirectoryInfo directory)
        {
            _bl.Recurse(directory);
        }

        #endregion

    }
}
