/*
 * Builds and unpacks archives with System.IO.Packaging. Compression lists the matching files under
 * the source directory and stores each as a package part under its relative path. It then records
 * file and directory metadata in two XML lists, each written to a temporary file in the source
 * directory, packed as a part and deleted. Decompression writes every part, both lists included,
 * into the destination, then reads the lists back to reapply timestamps and read-only flags and to
 * recreate empty directories, and deletes them. Paths are joined by plain string concatenation, so
 * ModifyHost must run first to add trailing backslashes and the .ZIP extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Packaging;
using System.Threading;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace PriraVik.Compression
{
    internal class PackageBusinessLogic
    {
        #region Fields
        /// <summary>
        /// A single copy buffer of _size bytes, shared by every CopyStream call on this instance.
        /// </summary>
        byte[] _buffer;
        XMLObjectConversionBusinessLogic _xml = new XMLObjectConversionBusinessLogic();
        /// <summary>
        /// Names of the two lists. Each is written to the source directory while packing, extracted
        /// to the destination root, and deleted there once its contents are applied.
        /// </summary>
        string _filePropertiesFileName = "ZIPFileProperties.xml";
        string _directoryPropertiesFileName = "ZIPDirectoryProperties.xml";
        /// <summary>
        /// 40960 bytes per read in CopyStream.
        /// </summary>
        int _size = 40960; // ~40KB
        #endregion
        #region Constructors
        internal PackageBusinessLogic()
        {
            this._buffer = new byte[_size];
        }
        #endregion
        #region Methods
        internal void CompressFiles(CompressionInfo host)
        {
            // ModifyHost changes and returns the same object; disposing it at the end only sets
            // its flag.
            using (host = this.ModifyHost(host))
            {
                if (Directory.Exists(host.SourceDirectory))
                {
                    if (!Directory.Exists(host.DestinationDirectory))
                    {
                        Directory.CreateDirectory(host.DestinationDirectory);
                    }
                    // Package.Open with FileMode.CreateNew fails if the file exists, so an earlier
                    // archive with the same name is deleted first.
                    if (File.Exists(host.DestinationDirectory + host.CompressedFileName))
                    {
                        File.Delete(host.DestinationDirectory + host.CompressedFileName);
                    }

                    string[] files = GetFilesToCompress(host);

                    // When no file matches, no archive is written and no error is raised, although
                    // the destination directory has already been created.
                    if (files != null && files.Length > 0)
                    {
                        // Filename, CreationDate, ModifiedDate
                        List<FileProperties> fileProps = new List<FileProperties>();

                        Package pkg = Package.Open(host.DestinationDirectory + host.CompressedFileName, FileMode.CreateNew);
                        try
                        {
                            // Store all files into the package
                            foreach (string file in files)
                            {
                                FileInfo fi = new FileInfo(file);

                                // Example: source C:\Data\ and file C:\Data\sub\a.txt give
                                // .\sub\a.txt, the same string AddFileToPackage builds for the
                                // part name.
                                fileProps.Add(
                                    new FileProperties()
                                    {
                                        FileName = @".\" + fi.FullName.Replace(host.SourceDirectory, ""),
                                        CreationDate = fi.CreationTime,
                                        LastModifiedDate = fi.LastWriteTime,
                                        ReadOnlyAttribute = fi.IsReadOnly
                                    });

                                this.AddFileToPackage(ref pkg, fi, host);
                                GC.Collect();
                            }

                            // Store the directories' attributes
                            string[] directories = this.GetDirectories(host);
                            List<FileProperties> dirProps = new List<FileProperties>();

                            foreach (string directory in directories)
                            {
                                DirectoryInfo di = new DirectoryInfo(directory);

                                // ReadOnlyAttribute is always false for directory entries.
                                dirProps.Add(
                                    new FileProperties()
                                    {
                                        FileName = @".\" + di.FullName.Replace(host.SourceDirectory, ""),
                                        CreationDate = di.CreationTime,
                                        LastModifiedDate = di.LastWriteTime,
                                        ReadOnlyAttribute = false
                                    });

                            }

                            // The lists are written after all files, so they are absent from the
                            // list GetFilesToCompress returned. Directories go first and files
                            // second, each as its own part at the package root.
                            this.AddPropertiesFileToPackage(ref pkg, host, dirProps, _directoryPropertiesFileName);
                            this.AddPropertiesFileToPackage(ref pkg, host, fileProps, _filePropertiesFileName);
                        }
                        finally
                        {
                            // Closing writes the package to disk; the finally block does this even
                            // when a file copy throws.
                            pkg.Close();
                            pkg = null;
                        }
                    }
                }
                else
                {
                    throw new Exception("Source Directory " + host.SourceDirectory + " does not exist.");
                }
            }
            GC.Collect();
        }
        /// <summary>
        /// Serializes the list, writes it to a file of that name in the source directory, packs
        /// that file like any other and deletes it, so the source directory must be writable.
        /// </summary>
        private void AddPropertiesFileToPackage(ref Package pkg, CompressionInfo host,
            List<FileProperties> props, string fileName)
        {
            StreamWriter sw = new StreamWriter(host.SourceDirectory + fileName);
            sw.WriteLine(this._xml.ToXMLGeneric<List<FileProperties>>(props));
            sw.Close();
            sw.Dispose();

            FileInfo fi = new FileInfo(host.SourceDirectory + fileName);

            this.AddFileToPackage(ref pkg, fi, host);

            fi = null;
            File.Delete(host.SourceDirectory + fileName);
        }
        private void AddFileToPackage(ref Package pkg, FileInfo fi, CompressionInfo host)
        {
            // Uses the same relative form as the FileName entries, e.g. .\sub\a.txt, so part names
            // and list entries agree.
            String fileRelativePath = @".\" + fi.FullName.Replace(host.SourceDirectory, "");

            // Convert the relative path into a Uri object
            Uri partURI = PackUriHelper.CreatePartUri(new Uri(fileRelativePath, UriKind.Relative));

            // Check to see if the relative path already exists
            if (pkg.PartExists(partURI))
            {
                // CreatePart throws when the URI already exists, so any existing part with this
                // name is removed first; this is how a list part replaces a source file with the
                // same relative name.
                pkg.DeletePart(partURI);
            }

            string contType = GetContentType(fileRelativePath);

            PackagePart part = null;

            // Content typed application/zip is stored without compression; every other type, the
            // empty one included, uses Normal compression.
            if (contType == "application/zip")
            {
                part = pkg.CreatePart(partURI, contType, CompressionOption.NotCompressed);
            }
            else
            {
                part = pkg.CreatePart(partURI, contType, CompressionOption.Normal);
            }

            bool success = false;
            int attempts = 0;
            // Retries while the file is locked: up to 1500 tries with a 2 ms wait, about 3 s or
            // more. After that the last IOException is rethrown.
            while (!success)
            {
                try
                {
                    // Each retry opens the file again and writes to the same part.
                    using (FileStream tempInStream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read))
                    {
                        // Copy the file contents into the package part's stream
                        using (Stream partStream = part.GetStream())
                        {
                            this.CopyStream(tempInStream, partStream);
                        }
                    }

                    success = true;
                }
                catch (IOException)
                {
                    if (attempts < 1500)
                    {
                        Thread.Sleep(2);
                        attempts++;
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
        /// Maps the lower-cased extension to a MIME type. Examples: a.TXT gives text/plain, b.zip
        /// gives application/zip, c.zip.bak also gives application/zip through the default branch,
        /// and d.png gives an empty string. Only application/zip changes how AddFileToPackage
        /// stores the part.
        /// </summary>
        private string GetContentType(string fileName)
        {
            string type = @"application/zip";

            switch (Path.GetExtension(fileName).ToLower().ToLower())
            {
                case ".xml":
                    type = @"text/xml";
                    break;
                case ".dat":
                case ".txt":
                    type = @"text/plain";
                    break;
                case ".rtf":
                    type = @"application/rtf";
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
                    type = @"application/zip";
                    break;
                case ".doc":
                case ".docx":
                case ".ppt":
                case ".xls":
                    type = @"text/richtext";
                    break;
                default:
                    if (fileName.ToLower().Contains(".zip."))
                    {
                        type = @"application/zip";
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
        /// Returns full paths of matching files; when subdirectories are included the pattern
        /// applies at every level. Disposing host here only sets its flag, so the caller keeps
        /// using it.
        /// </summary>
        private string[] GetFilesToCompress(CompressionInfo host)
        {
            string[] files = null;
            using (host)
            {
                if (host.IncludeSubdirectories)
                {
                    files = Directory.GetFiles(host.SourceDirectory, host.SearchPattern, SearchOption.AllDirectories);                
                }
                else
                {
                    files = Directory.GetFiles(host.SourceDirectory, host.SearchPattern, SearchOption.TopDirectoryOnly);
                }
            }
            return files;
        }
        private string[] GetDirectories(CompressionInfo host)
        {
            string[] directories = null;
            using (host)
            {
                if (host.IncludeSubdirectories)
                {
                    directories = Directory.GetDirectories(host.SourceDirectory, "*.*", SearchOption.AllDirectories);

                }
                else
                {
                    directories = new string[1];
                    directories[0] = host.SourceDirectory;
                }
            }
            return directories;
        }
        #endregion

        #region Unpackaging Methods
        /// <summary>
        /// The archive path is SourceDirectory plus CompressedFileName, so here the source is the
        /// folder that holds the archive.
        /// </summary>
        internal void DecompressFiles(CompressionInfo host)
        {
            using (host = this.ModifyHost(host))
            {
                if (File.Exists(host.SourceDirectory + host.CompressedFileName))
                {
                    // Unzip the file
                    using (Package pkg = Package.Open(host.SourceDirectory + host.CompressedFileName, FileMode.Open, FileAccess.Read))
                    {
                        // Runs after the package is opened, so an unreadable archive leaves the
                        // destination untouched.
                        this.HandleDestinationDirectory(host);
                        foreach (PackagePart part in pkg.GetParts())
                        {
                            // Part URIs use forward slashes and percent escapes; unescaping and
                            // swapping the slashes turns each one back into a Windows path under
                            // the destination. The check below rejects any path that resolves
                            // outside it, such as one whose name climbs out with .. segments.
                            String fileRelativePath = host.DestinationDirectory + Uri.UnescapeDataString(part.Uri.ToString().Replace("/", @"\"));
                            if (!this.IsInsideDirectory(fileRelativePath, host.DestinationDirectory))
                            {
                                throw new Exception("Compressed entry " + part.Uri.ToString() + " is outside the destination directory.");
                            }
                            // Parent directories are created on demand here, so the directory list
                            // is needed only for directories that hold no files.
                            String parentDir = Path.GetDirectoryName(fileRelativePath);

                            // Check to see if the directory exists - if not, create it
                            if (!Directory.Exists(parentDir))
                            {
                                Directory.CreateDirectory(parentDir);
                            }

                            // only for all those guys that are for some reason still ReadOnly
                            if (File.Exists(fileRelativePath))
                            {
                                // File.OpenWrite fails on a read-only file, such as one left by an
                                // earlier extraction, so the flag is cleared before overwriting.
                                FileInfo fi = new FileInfo(fileRelativePath);
                                if (fi.IsReadOnly)
                                {
                                    fi.IsReadOnly = false;
                                }
                                fi = null;
                            }

                            // Write out to disk the decompressed file
                            using (Stream outputStream = part.GetStream(FileMode.Open, FileAccess.Read))
                            {
                                // OpenWrite does not truncate, so the length is set to 0 first and
                                // a longer existing file keeps no trailing bytes.
                                using (Stream stream = File.OpenWrite(fileRelativePath))
                                {
                                    stream.SetLength(0);
                                    this.CopyStream(outputStream, stream);
                                }
                            }
                        }
                    }

                    // Runs after the package is disposed and reads the extracted list files, file
                    // attributes first. An archive that lacks either list fails here after every
                    // part has already been written.
                    this.RestoreFileAttributes(host);
                    this.RestoreDirectoryAttributes(host);
                }
                else
                {
                    throw new Exception("Compressed File " + host.SourceDirectory + host.CompressedFileName + " does not exist.");
                }
            }
            GC.Collect();
        }
        /// <summary>
        /// A missing destination is created. An existing one is kept as it is unless
        /// OverwriteDestinationDirectory is set, in which case it is emptied by deleting and
        /// recreating it.
        /// </summary>
        internal void HandleDestinationDirectory(CompressionInfo host)
        {
            DirectoryInfo di = new DirectoryInfo(host.DestinationDirectory);
            if (!di.Exists)
            {
                di.Create();
            }
            else
            {
                if (host.OverwriteDestinationDirectory)
                {
                    // Delete(true) fails on read-only files, so their flags are cleared first.
                    this.Recurse(di);

                    di.Delete(true);
                    di.Create();
                }
            }
        }
        /// <summary>
        /// Depth-first walk of the whole tree; only files lose the read-only flag.
        /// </summary>
        internal void Recurse(DirectoryInfo directory)
        {
            FileInfo[] files = directory.GetFiles();
            foreach (FileInfo file in files)
            {
                file.IsReadOnly = false;
            }
            DirectoryInfo[] directories = directory.GetDirectories();
            foreach (DirectoryInfo dirctry in directories)
            {
                this.Recurse(dirctry);
            }
        }
        /// <summary>
        /// Creates each listed directory that does not yet exist, so directories with no files come
        /// back after extraction.
        /// </summary>
        private void RestoreDirectoryAttributes(CompressionInfo host)
        {
            StreamReader objReader = new StreamReader(host.DestinationDirectory + this._directoryPropertiesFileName);
            string stringData = objReader.ReadToEnd();
            objReader.Close();
            objReader.Dispose();

            List<FileProperties> props = (List<FileProperties>)this._xml.ToObjectGenericType(stringData,
                typeof(List<FileProperties>));

            foreach (FileProperties prop in props)
            {
                // The source root's .\ entry becomes empty so that the path built below is the
                // destination itself.
                if (prop.FileName == @".\")
                {
                    prop.FileName = string.Empty;
                }
                string fileName = host.DestinationDirectory + prop.FileName.Replace("/", @"\");
                if (!this.IsInsideDirectory(fileName, host.DestinationDirectory))
                {
                    throw new Exception("Directory entry " + prop.FileName + " is outside the destination directory.");
                }

                if (!Directory.Exists(fileName))
                {
                    Directory.CreateDirectory(fileName);
                }
            }

            File.Delete(host.DestinationDirectory + this._directoryPropertiesFileName);
        }
        /// <summary>
        /// Applies each saved creation time, last write time and read-only flag. Every listed file
        /// must exist after extraction, because the FileInfo setters fail on a missing file.
        /// </summary>
        private void RestoreFileAttributes(CompressionInfo host)
        {
            StreamReader objReader = new StreamReader(host.DestinationDirectory + this._filePropertiesFileName);
            string stringData = objReader.ReadToEnd();
            objReader.Close();
            objReader.Dispose();

            List<FileProperties> props = (List<FileProperties>)this._xml.ToObjectGenericType(stringData,
                typeof(List<FileProperties>));

            foreach (FileProperties prop in props)
            {
                string fileName = host.DestinationDirectory + prop.FileName.Replace("/", @"\");
                if (!this.IsInsideDirectory(fileName, host.DestinationDirectory))
                {
                    throw new Exception("File entry " + prop.FileName + " is outside the destination directory.");
                }
                FileInfo fi = new FileInfo(fileName);

                fi.CreationTime = prop.CreationDate;
                fi.LastWriteTime = prop.LastModifiedDate;
                fi.IsReadOnly = prop.ReadOnlyAttribute;
            }

            File.Delete(host.DestinationDirectory + this._filePropertiesFileName);
        }
        #endregion
            #region Validation Methods
        /// <summary>
        /// Requires all three strings to be non-empty and both directories to pass ValidateFilePath
        /// after ModifyHost. Because ModifyHost changes the object passed in, the caller's host
        /// comes back normalized even when the path check then fails.
        /// </summary>
        internal bool ValidateHost(CompressionInfo host)
        {
            bool valid = false;

            if ((!string.IsNullOrEmpty(host.SourceDirectory))
                    && (!string.IsNullOrEmpty(host.DestinationDirectory))
                    && (!string.IsNullOrEmpty(host.CompressedFileName)))
            {
                host = this.ModifyHost(host);

                if ((this.ValidateFilePath(host.SourceDirectory))
                    && (this.ValidateFilePath(host.DestinationDirectory)))
                {
                    valid = true;
                }
            }

            return valid;
        }

        /// <summary>
        /// Removes spaces, hyphens and underscores, then requires a drive root such as C:\ or a
        /// pair of backslashes, followed by one or more segments that each end in a backslash.
        /// Example: C:\My Files\ becomes C:\MyFiles\ and passes, while data\ fails. C:\Data also
        /// fails without its trailing backslash, which is why ModifyHost appends one first.
        /// </summary>
        private bool ValidateFilePath(string path)
        {
            bool valid = false;
            string spaceless = path.Replace(" ", "").Replace("-", "").Replace("_", "");
            // this regex should pass for all legitimate Windows paths
            // '$' is at the end because a trailing '\' is expected
            System.Text.RegularExpressions.Regex regex =
                new System.Text.RegularExpressions.Regex
                (@"(^([a-zA-z]\:\\)|(\\{2}))(([\.a-zA-Z0-9\s~@#\$%\^&\(\)_-`\+=\{\}\[\]':;\<\>,]+\\)+)$");
            if (regex.Match(spaceless).Success)
            {
                valid = true;
            }

            return valid;
        }
            #endregion
        /// <summary>
        /// Copies through the shared buffer until Read returns 0, then closes and disposes both
        /// streams, so the callers' using blocks dispose streams that are already closed.
        /// </summary>
        private void CopyStream(Stream source, Stream destination)
        {
            int size;
            //Read the source file into a byte array.
            while ((size = source.Read(_buffer, 0, this._size)) > 0)
            {
                //Write the byte array to the other FileStream.
                destination.Write(_buffer, 0, size);

                source.Flush();

                destination.Flush();
            }

            source.Close();
            source.Dispose();

            destination.Close();
            destination.Dispose();
        }
        /// <summary>
        /// Both paths go through Path.GetFullPath, so . and .. segments and doubled backslashes are
        /// resolved before a comparison that ignores letter case. The trailing backslash keeps
        /// D:\Out2\a.txt from counting as inside D:\Out. The second test accepts the directory
        /// itself when it is given without a trailing backslash.
        /// </summary>
        private bool IsInsideDirectory(string path, string directory)
        {
            string fullDirectory = Path.GetFullPath(directory);
            if (!fullDirectory.EndsWith(@"\"))
            {
                fullDirectory += @"\";
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullDirectory, StringComparison.OrdinalIgnoreCase)
                || string.Equals(fullPath + @"\", fullDirectory, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Normalizes in place, and a second run changes nothing, so running it in ValidateHost and
        /// again in CompressFiles or DecompressFiles is harmless. Examples: C:\Data becomes
        /// C:\Data\, backup becomes backup.ZIP, b.zip stays as it is because the check ignores
        /// case, and an empty pattern becomes *.*.
        /// </summary>
        private CompressionInfo ModifyHost(CompressionInfo host)
        {
            if (!host.SourceDirectory.EndsWith(@"\"))
            {
                host.SourceDirectory += @"\";
            }
            if (!host.DestinationDirectory.EndsWith(@"\"))
            {
                host.DestinationDirectory += @"\";
            }

            if (!host.CompressedFileName.ToUpper().EndsWith(".ZIP"))
            {
                host.CompressedFileName += ".ZIP";
            }

            if (string.IsNullOrEmpty(host.SearchPattern))
            {
                host.SearchPattern = "*.*";
            }

            return host;
        }
    }
}
