/*
 * Installs a module's help package. It checks that the module ID and help file name stay inside
 * the help folder, downloads the package into the module folder, and unpacks it into a per-module
 * subfolder of the help folder. It then removes leftover files and records the help file in the
 * help catalog. Every failure in DownloadHelp ends in an exception, while cleanup deletions go
 * through helpers that ignore errors. LogModuleInstall keeps a newest-first log and is public.
 */
using System;
using PriraVik.Compression;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using System.IO;
using System.Linq;
using System.Threading;
using Infrastructure = PriraVik.Client.Infrastructure;
using HelpFile = PriraVik.Client.Infrastructure.Help.HelpFile;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public static class InstallHelp
    {
        /// <summary>
        /// The path checks run before anything is downloaded, so a bad ModuleID or HelpFileName
        /// never reaches the disk. A catalog entry is added only after the help file is found in
        /// the unpacked folder.
        /// </summary>
        public static void DownloadHelp(OnlineHelpItem helpItem, IWebRepository repository)
        {
            if (repository == null)
            {
                LogModuleInstall("Error: repository is null");
                throw new Exception("Online repository is null");
            }
            var helpDestinationFolder = Infrastructure.Paths.HelpPath + "\\" + helpItem.ModuleID + "\\";
            // ModuleID is joined into a path, so a value such as "..\x" would resolve beside the
            // help folder instead of under it; isInsideFolder rejects that.
            if (!isInsideFolder(helpDestinationFolder, Infrastructure.Paths.HelpPath + "\\"))
            {
                LogModuleInstall("Error: invalid module id " + helpItem.ModuleID);
                throw new Exception("Invalid module id: " + helpItem.ModuleID);
            }
            // Same containment check for HelpFileName, measured against the module's own folder.
            if (!isInsideFolder(helpDestinationFolder + helpItem.HelpFileName, helpDestinationFolder))
            {
                LogModuleInstall("Error: invalid help file name " + helpItem.HelpFileName);
                throw new Exception("Invalid help file name: " + helpItem.HelpFileName);
            }

            var downloadFile = repository.Download(helpItem, Infrastructure.Paths.ModulePath);

            if (File.Exists(downloadFile.file))
            {
               
                // The archive is unpacked from the folder it was downloaded to, with subfolders
                // included and overwriting of the module's help folder requested.
                var c = new CompressionInfo
                {
                    CompressedFileName = Path.GetFileName(downloadFile.file),
                    DestinationDirectory = helpDestinationFolder,
                    IncludeSubdirectories = true,
                    OverwriteDestinationDirectory = true,
                    SourceDirectory = Path.GetDirectoryName(downloadFile.file)
                };
                var m = new CompressionManager();
                m.DecompressFiles(c);

                // Only the top level of the help folder is scanned, and names are compared
                // lower-cased, so "Package.Config" also matches.
                foreach (var f in Directory.GetFiles(Infrastructure.Paths.HelpPath))
                {
                    if (Path.GetFileName(f).ToLower() == "package.config")
                    {
                        tryDeleteFile(f);
                    }
                    else if (Path.GetFileName(f).ToLower() == "settingfile.xml")
                    {
                        tryDeleteFile(f);
                    }
                }

                Thread.Sleep(200);
                File.Delete(downloadFile.file);

                // Upper-casing makes the match case-insensitive: "temp_help.zip" becomes
                // "TEMP_HELP.ZIP", which ends with ZIP and contains TEMP_, so it is deleted.
                foreach (var f in Directory.GetFiles((Infrastructure.Paths.ModulePath)))
                {
                   var s = Path.GetFileName(f).ToUpper();
                   if (s.EndsWith("ZIP") && s.Contains("TEMP_"))
                   {
                       tryDeleteFile(f);
                   }
                }

                if (File.Exists(helpDestinationFolder + helpItem.HelpFileName))
                {
                    // Loading first means the new entry joins the catalog's existing entries.
                    var helpFileCatalog = new HelpFileCatalog();
                    helpFileCatalog.Load();
                   
                    var newItem = new HelpFile()
                    {
                        FolderName = helpDestinationFolder,
                        ModuleHelpFileID = helpItem.ModuleID,
                        FileName = helpItem.HelpFileName,
                        ModuleName = helpItem.ModuleName,
                        PublishDate = helpItem.PublishDate,
                        Version = helpItem.Version
                    };

                   
                    helpFileCatalog.Add(newItem);
                }
                else
                {
                    throw new Exception("Help file: " + helpItem.HelpFileName + " was missing from the download package.");
                }
            }
            else
            {
                throw new Exception("Downloaded help file does not exist");
            }
        }



        /// <summary>
        /// Both paths are made absolute first, so ".." segments are resolved before comparing. The
        /// root gets a trailing separator so that "C:\Help2\x" does not count as inside "C:\Help".
        /// The length test rejects a path that resolves to the folder itself, and case is ignored.
        /// </summary>
        static bool isInsideFolder(string path, string folder)
        {
            var root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            var full = Path.GetFullPath(path);
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        static void tryDeleteFolder(string s)
        {
            try
            {
                Directory.Delete(s, true);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Swallows any error, so a missing or locked file never stops the install.
        /// </summary>
        static void tryDeleteFile(string s)
        {
            try
            {
                File.Delete(s);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Rewrites the whole log on each call, putting the new line first and then at most 2000
        /// earlier lines, so the file holds at most 2001 lines with the newest at the top. The old
        /// log is read outside the try, so a read failure reaches the caller, while write failures
        /// are ignored.
        /// </summary>
        public static void LogModuleInstall(string s)
        {
            var m = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");
            var lines = new string[0];
            if (File.Exists(Infrastructure.Paths.ModuleInstallLog))
            {
                lines = File.ReadAllLines(Infrastructure.Paths.ModuleInstallLog);
                tryDeleteFile(Infrastructure.Paths.ModuleInstallLog);
            }

            try
            {
                using (StreamWriter writer = new StreamWriter(Infrastructure.Paths.ModuleInstallLog))
                {
                    writer.WriteLine(m + ":  " + s);
                    var stop = lines.Length;
                    if (stop > 2000)
                    {
                        stop = 2000;
                    }
                    for (var i = 0; i < stop; i++)
                    {
                       writer.WriteLine(lines[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
