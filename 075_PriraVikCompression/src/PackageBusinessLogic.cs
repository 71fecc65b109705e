/*
 * Builds and extracts ZIP archives through System.IO.Packaging, storing each file as a package
 * part named by its path relative to the source directory. Compression lists the matching files
 * and directories and copies each file into a part. It then adds two XML parts that record file
 * and directory properties. Decompression writes every part back under the destination and reads
 * those two XML parts to restore file dates and read-only flags and to recreate directories, then
 * deletes the XML files. Every path is built by plain string concatenation, so ModifyHost must
 * normalize a host before any path is joined.
 */
namespace PriraVik.Compression
{
    using System;
    using System.Collections.Generic;
    using PriraVik.Compression;
    using System.IO;
    using System.IO.Packaging;
    using System.Threading;




    internal class PackageBusinessLogic
    {
        #region "Fields"

        /// <summary>
        /// Copy buffer of _size bytes, allocated once in the constructor and reused by every
        /// CopyStream call on this instance. Two copies must therefore not run on one instance at
        /// the same time.
        /// </summary>
        private byte[] _buffer;
        XMLObjectConversionBusinessLogic _xml = new XMLObjectConversionBusinessLogic();
        /// <summary>
        /// Both names are used for parts at the package root, and decompression looks for them
        /// directly under the destination directory, so compression and decompression must use the
        /// same values.
        /// </summary>
        private string _filePropertiesFileName = "ZIPFileProperties.xml";
        private string _directoryPropertiesFileName = "ZIPDirectoryProperties.xml";
        /// <summary>
        /// 4 * 10 * 1024 = 40,960 bytes, the most CopyStream reads in one pass.
        /// </summary>
        private int _size = 4 * 10 * 1024;
        #endregion

        #region "Constructors"

        internal PackageBusinessLogic()
        {
            _buffer = new byte[_size];
        }

        #endregion

        #region "Compression"

        /// <summary>
        /// Compresses the selected files of the source directory into the archive at the destination.
        /// </summary>
        /// <param name="host"></param>
        internal void CompressFiles(CompressionInfo host)
        {
            string[] fileList;
            System.Collections.Generic.List<FileProperties> fileProperties;


            // ModifyHost changes the passed host in place and returns the same object, so this
            // using block disposes the caller's host. A host already normalized by ValidateHost
            // gets nothing more appended.
            using (host = ModifyHost(host))
            {
                // Validate all conditions before proceeding
                if (Directory.Exists(host.SourceDirectory))
                {
                    if (!Directory.Exists(host.DestinationDirectory))
                    {
                        Directory.CreateDirectory(host.DestinationDirectory);
                    }

                    // An archive of the same name is removed first, because Package.Open with
                    // FileMode.CreateNew fails when the file already exists.
                    if (File.Exists(host.DestinationDirectory + host.CompressedFileName))
                    {
                        File.Delete(host.DestinationDirectory + host.CompressedFileName);
                    }

                    // Get a list of files to add to the archive/package
                    fileList = GetFilesToCompress(host);
                    // When no file matches, no package is created, even though an older archive of
                    // the same name was already deleted above.
                    if (fileList != null && fileList.Length > 0)
                    {
                        fileProperties = new System.Collections.Generic.List<FileProperties>();

                        Package pkg = Package.Open(host.DestinationDirectory + host.CompressedFileName, FileMode.CreateNew);
                        try
                        {
                            foreach (string file in fileList)
                            {
                                // Example: with source C:\src\ and file C:\src\sub\a.txt, the
                                // recorded name is .\sub\a.txt. AddFileToPackage derives the same
                                // name for the part, which lets decompression match each property
                                // entry to its extracted file.
                                FileInfo fi = new FileInfo(file);

                                // Save the properties of the file
                                fileProperties.Add(
                                    new FileProperties()
                                    {
                                        FileName = @".\" + fi.FullName.Replace(host.SourceDirectory, ""),
                                        CreationDate = fi.CreationTime,
                                        LastModifiedDate = fi.LastWriteTime,
                                        ReadOnlyAttribute = fi.IsReadOnly
                                    }
                                );

                                AddFileToPackage(ref pkg, fi, host);
                                GC.Collect();
                            } // end for each

                            // Get properties of each directory so that they can be rebuilt after decompression
                            var directories = GetDirectories(host);
                            // Directories are recorded so that those holding no files, which
                            // produce no parts, can be recreated on decompression. Without
                            // subdirectories the only entry is the source directory itself,
                            // recorded as .\.
                            var directoryProperties = new List<FileProperties>();
                            foreach (string directory in directories)
                            {
                                var di = new DirectoryInfo(directory);

                                directoryProperties.Add(
                                    new FileProperties()
                                    {
                                        FileName = @".\" + di.FullName.Replace(host.SourceDirectory, ""),
                                        CreationDate = di.CreationTime,
                                        LastModifiedDate = di.LastWriteTime,
                                        ReadOnlyAttribute = false
                                    }
                                );
                            }
                            // Both property parts are added after every data file and are absent
                            // from fileProperties, so RestoreFileAttributes never applies recorded
                            // dates to the XML files themselves.
                            AddPropertiesFileToPackage(ref pkg, host, directoryProperties, _directoryPropertiesFileName);

                            // Save the file properties collection to the package
                            AddPropertiesFileToPackage(ref pkg, host, fileProperties, _filePropertiesFileName);
                        }
                        finally
                        {
                            // The package is closed even when a copy throws, which writes out the
                            // parts added so far and releases the archive file.
                            pkg.Close();
                            pkg = null;
                        }
                    } // end if fileList is not null and has items
                }
                else
                {
                    throw new Exception("Source Directory " + host.SourceDirectory + " does not exist.");
                }
            } // end using host
            GC.Collect();
        }

        /// <summary>
        /// Writes the serialized list to a temporary file of the given name in the source
        /// directory. It adds that file like any other, so its part lands at the package root, then
        /// deletes the temporary file.
        /// </summary>
        private void AddPropertiesFileToPackage(ref Package pkg, CompressionInfo host, System.Collections.Generic.List<FileProperties> props, string fileName)
        {
            TextWriter tw = new StreamWriter(host.SourceDirectory + fileName);

            tw.WriteLine(_xml.ToXMLGeneric(props));

            tw.Close();
            tw.Dispose();

            FileInfo fi = new FileInfo(host.SourceDirectory + fileName);
            AddFileToPackage(ref pkg, fi, host);

            fi = null;
            File.Delete(host.SourceDirectory + fileName);
        }

        private void AddFileToPackage(ref Package pkg, FileInfo fi, CompressionInfo host)
        {
            // Replace removes every occurrence of the source path, case-sensitively. The resulting
            // relative name becomes a part URI, in which characters such as spaces may be escaped;
            // decompression reverses this with Uri.UnescapeDataString.
            string zipItemName = @".\" + fi.FullName.Replace(host.SourceDirectory, "");
            Uri partUri = PackUriHelper.CreatePartUri(new Uri(zipItemName, UriKind.Relative));

            // Deleting an existing part lets a name added twice replace the earlier content
            // instead of clashing in CreatePart.
            if (pkg.PartExists(partUri))
            {
                pkg.DeletePart(partUri);
            }

            string contentType = GetContentType(zipItemName);
            PackagePart part = null;
            // Parts typed application/zip, including names containing .zip., are stored without
            // further compression. Every other type uses normal compression.
            if (contentType == "application/zip")
            {
                part = pkg.CreatePart(partUri, contentType, CompressionOption.NotCompressed);
            }
            else
            {
                part = pkg.CreatePart(partUri, contentType, CompressionOption.Normal);
            }

            // Retries on IOException, such as a file held by another process, with up to 1,500
            // waits of 2 ms (about 3 s). After that the last IOException is rethrown. Other
            // exceptions propagate.
            bool completed = false;
            // Counts retries; the loop ends once the copy completes or the count reaches 1,500.
            int x = 0;
            while (!completed)
            {
                try
                {
                    using (FileStream fileStream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read))
                    {
                        using (Stream dest = part.GetStream())
                        {
                            CopyStream(fileStream, dest);
                        }
                    }
                    completed = true;
                }
                catch (IOException)
                {
                    // try again:
                    if (x < 1500)
                    {
                        Thread.Sleep(2);
                        x++;
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            part = null;
        }
        /// <summary>
        /// Maps the lower-cased extension to a MIME type, and every branch overwrites the initial
        /// value. Examples: report.TXT gives text/plain; data.zip.001 has the extension .001 but
        /// contains .zip., so it gives application/zip; a .bin file gives an empty string.
        /// </summary>
        private string GetContentType(string fileName)
        {
            string type = "application/zip";

            string ext = Path.GetExtension(fileName).ToLower();
            switch (ext.ToLower())
            {
                case ".xml":
                    type = "text/xml";
                    break;
                case ".dat":
                case ".txt":
                    type = "text/plain";
                    break;
                case ".rtf":
                    type = "application/rtf";
                    break;
                case ".gif":
                    type = "image/gif";
                    break;
                case ".jpeg":
                    type = "image/jpeg";
                    break;
                case ".tiff":
                    type = "image/tiff";
                    break;
                case ".pdf":
                    type = "application/pdf";
                    break;
                case ".zip":
                    type = "application/zip";
                    break;
                case ".doc":
                case ".docx":
                case ".ppt":
                case ".xls":
                    type = "text/richtext";
                    break;
                default:
                    if(fileName.ToLower().Contains(".zip."))
                    {
                        type = "application/zip";
                    }
                    else
                    {
                        type = string.Empty;
                    }
                    break;
            }
            return type;
        }
        /// <summary>
        /// Lists matching files with Directory.GetFiles, recursively when IncludeSubdirectories is
        /// set. The using block disposes the caller's host, but CompressionInfo.Dispose only sets a
        /// flag, so its properties remain readable afterwards.
        /// </summary>
        private string[] GetFilesToCompress(CompressionInfo host)
        {
            string[] fileList = null;
            using (host)
            {
                if (host.IncludeSubdirectories)
                {
                    fileList = Directory.GetFiles(host.SourceDirectory, host.SearchPattern, SearchOption.AllDirectories);
                }
                else
                {
                    fileList = Directory.GetFiles(host.SourceDirectory, host.SearchPattern, SearchOption.TopDirectoryOnly);
                }
            }

            return fileList;
        }
        /// <summary>
        /// With IncludeSubdirectories, returns every directory below the source but not the source
        /// itself. Without it, returns only the source directory.
        /// </summary>
        private string[] GetDirectories(CompressionInfo host)
        {
            string[] directoryList = null;
            using (host)
            {
                if (host.IncludeSubdirectories)
                {
                    directoryList = Directory.GetDirectories(host.SourceDirectory, "*.*", SearchOption.AllDirectories);
                }
                else
                {
                    directoryList = new string[1];
                    directoryList[0] = host.SourceDirectory;
                }
            }

            return directoryList;
        }

        #endregion

        #region "Decompression"

        /// <summary>
        /// Reads the archive at SourceDirectory + CompressedFileName and extracts every part. The
        /// two restore calls run only after the package is disposed and all files are written, so
        /// the read-only flags they set cannot block a later write in this pass.
        /// </summary>
        internal void DecompressFiles(CompressionInfo host)
        {
            using (host = ModifyHost(host))
            {
                if (System.IO.File.Exists(host.SourceDirectory + host.CompressedFileName))
                {
                    // Opened with read access only, so the archive itself is left unchanged.
                    using (Package pkg = Package.Open(host.SourceDirectory + host.CompressedFileName, FileMode.Open, FileAccess.Read))
                    {
                        // Clear/create/prepare the target directory once the archive is open, so
                        // an unreadable archive leaves it untouched.
                        HandleDestinationDirectory(host);

                        foreach (PackagePart part in pkg.GetParts())
                        {
                            // Example: part /sub/a.txt becomes \sub\a.txt, is unescaped, and under
                            // destination D:\out\ resolves to D:\out\sub\a.txt. A part that
                            // resolves outside D:\out\ makes GetPathInsideDirectory throw.
                            string combinedFileName = GetPathInsideDirectory(host.DestinationDirectory, Uri.UnescapeDataString(part.Uri.ToString().Replace("/", @"\")));
                            string combinedDirName = Path.GetDirectoryName(combinedFileName);

                            if (!System.IO.Directory.Exists(combinedDirName))
                            {
                                System.IO.Directory.CreateDirectory(combinedDirName);
                            }

                            // A read-only file left in the destination, when the destination was
                            // not cleared, is made writable first; otherwise File.OpenWrite would
                            // be denied.
                            if (File.Exists(combinedFileName))
                            {
                                FileInfo fi = new FileInfo(combinedFileName);
                                if (fi.IsReadOnly)
                                {
                                    fi.IsReadOnly = false;
                                }
                                fi = null;
                            }

                            using (Stream source = part.GetStream(FileMode.Open, FileAccess.Read))
                            {
                                // OpenWrite does not truncate, so the length is set to 0 first and
                                // a longer existing file keeps no trailing bytes.
                                using (Stream destination = File.OpenWrite(combinedFileName))
                                {
                                    destination.SetLength(0);
                                    CopyStream(source, destination);
                                }
                            }
                        }
                    }

                    // Restore the file properties back to the file:
                    RestoreFileAttributes(host);

                    // Restore directories back to their original state
                    RestoreDirectoryAttributes(host);
                }
                else
                {
                    throw new Exception("Compressed File " + host.SourceDirectory + host.CompressedFileName + " does not exist.");
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// A missing destination is created. An existing one is cleared of read-only flags, deleted
        /// and recreated only when OverwriteDestinationDirectory is set; otherwise extracted files
        /// are written over whatever is already there. Clearing the flags first keeps read-only
        /// files from blocking the recursive delete.
        /// </summary>
        internal void HandleDestinationDirectory(CompressionInfo host)
        {
            DirectoryInfo di = new DirectoryInfo(host.DestinationDirectory);

            if (!di.Exists)
            {
                di.Create();
            }
            else if (host.OverwriteDestinationDirectory)
            {
                // Overwrite files:
                Recurse(di);

                // Delete old directory:
                di.Delete(true);

                // Recreate new directory
                di.Create();
            }
        }

        /// <summary>
        /// Sets all files' readonly attributes to false. Recursively drills down through
        /// the directories.
        /// </summary>
        /// <param name="directory">Directory being processed</param>
        internal void Recurse(DirectoryInfo directory)
        {
            foreach (var file in directory.GetFiles())
            {
                file.IsReadOnly = false;
            }

            foreach (var dir in directory.GetDirectories())
            {
                Recurse(dir);
            }
        }

        /// <summary>
        /// Reads the directory list extracted to the destination root and creates only the
        /// directories that are still missing, which brings back empty ones. The list file is
        /// deleted afterwards.
        /// </summary>
        private void RestoreDirectoryAttributes(CompressionInfo host)
        {
            string dirProperties;
            // The properties file arrives as an ordinary part at the destination root. If the
            // archive lacks it, StreamReader throws here.
            using (System.IO.TextReader tr = new System.IO.StreamReader(host.DestinationDirectory + _directoryPropertiesFileName))
            {
                dirProperties = tr.ReadToEnd();
                tr.Close();
                tr.Dispose();
            }
            // The type is List<FileProperties>, matching what AddPropertiesFileToPackage
            // serialized.
            var properties = (System.Collections.Generic.List<FileProperties>)_xml.ToObjectGenericType(dirProperties, typeof(System.Collections.Generic.List<FileProperties>));

            foreach (var prop in properties)
            {
                // The source directory itself was recorded as .\. Mapping it to an empty string
                // makes the path resolve to the destination directory itself.
                if (prop.FileName == @".\")
                {
                    prop.FileName = string.Empty;
                }
                var di = GetPathInsideDirectory(host.DestinationDirectory, prop.FileName.Replace("/", @"\"));
                if (!System.IO.Directory.Exists(di))
                {
                    System.IO.Directory.CreateDirectory(di);
                }
            }

            File.Delete(host.DestinationDirectory + _directoryPropertiesFileName);
        }

        /// <summary>
        /// Applies each recorded creation time, last-write time and read-only flag to the extracted
        /// file with the same relative name, then deletes the properties file.
        /// </summary>
        private void RestoreFileAttributes(CompressionInfo host)
        {
            string fileProperties;
            using (System.IO.TextReader tr = new System.IO.StreamReader(host.DestinationDirectory + _filePropertiesFileName))
            {
                fileProperties = tr.ReadToEnd();
                tr.Close();
                tr.Dispose();
            }
            var properties = (System.Collections.Generic.List<FileProperties>)_xml.ToObjectGenericType(fileProperties, typeof(System.Collections.Generic.List<FileProperties>));

            foreach (var prop in properties)
            {
                // Recorded names begin with .\, so they resolve under the destination the same way
                // the extracted parts did.
                FileInfo fi = new FileInfo(GetPathInsideDirectory(host.DestinationDirectory, prop.FileName.Replace("/", @"\")));
                fi.CreationTime = prop.CreationDate;
                fi.LastWriteTime = prop.LastModifiedDate;
                fi.IsReadOnly = prop.ReadOnlyAttribute;
                fi = null;
            }
            File.Delete(host.DestinationDirectory + _filePropertiesFileName);
        }

        #endregion

        #region "Validations"

        /// <summary>
        /// Requires all three names to be non-empty, normalizes the host in place with ModifyHost,
        /// then checks both directories with ValidateFilePath. The archive name is checked only for
        /// emptiness. Because the host is changed in place, the caller's later CompressFiles or
        /// DecompressFiles receives the normalized paths.
        /// </summary>
        internal bool ValidateHost(CompressionInfo host)
        {
            bool validated = false;

            if (!string.IsNullOrEmpty(host.SourceDirectory) && !string.IsNullOrEmpty(host.DestinationDirectory)
                && !string.IsNullOrEmpty(host.CompressedFileName))
            {
                host = ModifyHost(host);

                if (ValidateFilePath(host.SourceDirectory) && ValidateFilePath(host.DestinationDirectory))
                {
                    validated = true;
                }
            }

            return validated;
        }

        /// <summary>
        /// Spaces, hyphens and underscores are stripped before matching. The pattern accepts a
        /// drive root such as C:\ or a leading double backslash, followed by one or more segments
        /// that each end in a backslash. So C:\data\ passes, and ModifyHost supplies that trailing
        /// backslash.
        /// </summary>
        private bool ValidateFilePath(string path)
        {
            bool valid = false;
            string replacedPath = path.Replace(" ", "").Replace("-", "").Replace("_", "");

            // Match a drive-rooted or UNC directory path ending in a backslash
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"(^([a-zA-z]\:\\)|(\\{2}))(([\.a-zA-Z0-9\s~@#\$%\^&\(\)_-`\+=\{\}\[\]':;\<\>,]+\\)+)$");
            System.Text.RegularExpressions.Match m = r.Match(replacedPath);

            if (m.Success)
            {
                valid = true;
            }

            return valid;
        }

        #endregion

        #region "Stream Ops"

        /// <summary>
        /// Copies in chunks of at most _size bytes through the shared buffer, then closes and
        /// disposes both streams. The callers' using blocks therefore dispose streams that are
        /// already closed.
        /// </summary>
        private void CopyStream(Stream source, Stream destination)
        {
            int read;
            while ((read = source.Read(_buffer, 0, _size)) > 0)
            {
                destination.Write(_buffer, 0, read);
                source.Flush();
                destination.Flush();
            }

            source.Close();
            source.Dispose();

            destination.Close();
            destination.Dispose();
        }

        #endregion

        #region "Misc"

        /// <summary>
        /// Joins the relative path onto the base, normalizes it with Path.GetFullPath, and requires
        /// the result to stay under the base. Example: base D:\out\ with .\sub\a.txt gives
        /// D:\out\sub\a.txt, while ..\x.txt gives D:\x.txt and throws IOException. The second test
        /// accepts the base directory itself without its trailing backslash.
        /// </summary>
        private static string GetPathInsideDirectory(string baseDirectory, string relativePath)
        {
            string basePath = Path.GetFullPath(baseDirectory);
            if (!basePath.EndsWith(@"\"))
            {
                basePath = basePath + @"\";
            }

            string fullPath = Path.GetFullPath(baseDirectory + relativePath);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(fullPath + @"\", basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Archive entry " + relativePath + " resolves outside of the destination directory.");
            }

            return fullPath;
        }

        /// <summary>
        /// Normalizes in place: C:\src becomes C:\src\, and backup becomes backup.ZIP. A name like
        /// a.zip is kept, because the check is upper-cased, and an empty SearchPattern becomes *.*.
        /// A second call changes nothing more.
        /// </summary>
        private CompressionInfo ModifyHost(CompressionInfo host)
        {
            if (!host.SourceDirectory.EndsWith(@"\"))
            {
                host.SourceDirectory = host.SourceDirectory + @"\";
            }
            if (!host.DestinationDirectory.EndsWith(@"\"))
            {
                host.DestinationDirectory = host.DestinationDirectory + @"\";
            }
            if (!host.CompressedFileName.ToUpper().EndsWith(".ZIP"))
            {
                host.CompressedFileName = host.CompressedFileName + ".ZIP";
            }
            if (string.IsNullOrEmpty(host.SearchPattern))
            {
                host.SearchPattern = "*.*";
            }

            return host;
        }

        #endregion
    }
}
