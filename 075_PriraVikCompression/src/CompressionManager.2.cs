/*
 * The CompressFiles and DecompressFiles overloads fill in defaults, build a CompressionInfo and
 * funnel into the overload that takes that object. That overload validates it through
 * PackageBusinessLogic.ValidateHost, which also normalizes the caller's object in place. It then
 * lowers the thread priority while PackageBusinessLogic does the work, and throws a generic
 * Exception when validation fails. Recurse forwards to the helper that clears read-only flags
 * across a directory tree.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Threading;

namespace PriraVik.Compression
{
    public class CompressionManager
    {
        /// <summary>
        /// One helper per manager; it owns the copy buffer used by every call made through this
        /// manager.
        /// </summary>
        PackageBusinessLogic _bl = new PackageBusinessLogic();

        public void CompressFiles(string sourceDirectory, string destinationDirectory,
            string compressedFileName)
        {
            this.CompressFiles(sourceDirectory, destinationDirectory, compressedFileName, "*.*");
        }
        public void CompressFiles(string sourceDirectory, string destinationDirectory,
            string compressedFileName, string searchPattern)
        {
            this.CompressFiles(sourceDirectory, destinationDirectory,
                compressedFileName, searchPattern, true);
        }
        public void CompressFiles(string sourceDirectory, string destinationDirectory,
            string compressedFileName, bool includeSubdirectories)
        {
            this.CompressFiles(sourceDirectory, destinationDirectory,
                compressedFileName, "*.*", includeSubdirectories);
        }
        /// <summary>
        /// OverwriteDestinationDirectory stays false here; only extraction reads it.
        /// </summary>
        public void CompressFiles(string sourceDirectory, string destinationDirectory,
            string compressedFileName, string searchPattern, bool includeSubdirectories)
        {
            this.CompressFiles(new CompressionInfo()
            {
                SourceDirectory = sourceDirectory,
                DestinationDirectory = destinationDirectory,
                CompressedFileName = compressedFileName,
                SearchPattern = searchPattern,
                IncludeSubdirectories = includeSubdirectories
            });
        }
        public void CompressFiles(CompressionInfo host)
        {
            // Disposing the host only marks it, so the calls inside can keep reading it.
            using (host)
            {
                // ValidateHost also appends the trailing backslashes and the .ZIP extension to
                // host, e.g. C:\Data becomes C:\Data\, so the later steps see the normalized
                // values.
                if (_bl.ValidateHost(host))
                {
                    // Lowest priority makes the file copying yield to other threads; the priority
                    // is set to Normal once the work returns.
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;

                    // Package the files
                    _bl.CompressFiles(host);

                    Thread.CurrentThread.Priority = ThreadPriority.Normal;
                }            
                else
                {
                    throw new Exception("The source directory, destination directory, or compressed file name has either missing or invalid data.");
                }
                // Reached only after compression has run, because the failed-validation branch
                // throws first.
                GC.Collect();
            }
        }
        public void DecompressFiles(string sourceDirectory, string destinationDirectory,
            string compressedFileName)
        {
            this.DecompressFiles(sourceDirectory, destinationDirectory,
                compressedFileName, false);
        }
        /// <summary>
        /// With true, HandleDestinationDirectory deletes and recreates the destination before
        /// extraction; with false, parts are written over whatever is already there, replacing
        /// files with the same path.
        /// </summary>
        public void DecompressFiles(string sourceDirectory, string destinationDirectory,
            string compressedFileName, bool overwriteDestinationDirectory)
        {
            this.DecompressFiles(new CompressionInfo()
            {
                SourceDirectory = sourceDirectory,
                DestinationDirectory = destinationDirectory,
                CompressedFileName = compressedFileName,
                OverwriteDestinationDirectory = overwriteDestinationDirectory
            });
        }
        public void DecompressFiles(CompressionInfo host)
        {
            using (host)
            {
                if (_bl.ValidateHost(host))
                {
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;

                    // Unpackage the files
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
        /// Clears the read-only flag on every file below the directory, subdirectories included;
        /// the directories' own attributes are untouched.
        /// </summary>
        public void Recurse(string directory)
        {
            this.Recurse(new DirectoryInfo(directory));
        }
        public void Recurse(DirectoryInfo directory)
        {
            this._bl.Recurse(directory);
        }
    }
}
