/*
 * Unpacks a downloaded compressed package into a working directory, then loads every DLL found
 * there and runs each type implementing ISeedDatabase, but only when the install type is Seed.
 * InstallCompressedFile drives the whole flow: it decompresses the package and deletes the
 * downloaded archive. It then runs the seeds with the injected container, event aggregator and
 * logger, records each seed in LocalSeedList and, when all of a DLL's seeds succeed, inserts a
 * DatabaseUpdateItem through IDatabaseUpdateSeedProvider unless the seed ID is already recorded.
 * Errors at every level are caught and written through LogModuleInstall, which keeps a
 * newest-first, size-capped log file; nothing is rethrown to the caller.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.ProductLauncher.Library;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Adapters.Logging;

using PriraVik.Encryption;
using PriraVik.Compression;

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// This class will find seed files in the staging areas, decompress them and execute the databse install.
    /// </summary>
    public class InstallSeed : IInstallSeed
    {
        /// <summary>
        /// Set once by the constructor and handed to every seed object, so seeds resolve services,
        /// publish events and log through the same instances as this class.
        /// </summary>
        private IUnityContainer _Container = null;
        private IEventAggregator _EventAggregator = null;
        private ILogger _Logger = null;

        #region constructor
        public InstallSeed(IUnityContainer container, IEventAggregator eventAggregator, ILogger logger)
        {
            _Container = container;
            _EventAggregator = eventAggregator;
            _Logger = logger;
        }
        #endregion constructor

        /// <summary>
        /// Decompresses a file that contains a database seed and executes the seed.
        /// </summary>
        /// <param name="fileName">The full path to a file.</param>
        public void InstallCompressedFile(string fileName, SeedItem item, string jobID="", FileInstallType installType = FileInstallType.Module)
        {
            //This method acts on the temporary file once it has been downloaded

            IDatabaseUpdateSeedProvider DatabaseSeedProvider = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            if (DatabaseSeedProvider == null)
                LogModuleInstall("IDatabaseUpdateSeedProvider is null");


            // A null item is replaced with an empty SeedItem so the later reads of
            // item.Description and item.SeedID have an object to work on.
            if (item == null)
                item = new SeedItem();
           
            //  Create a unique name for this temporary directory.
            string tempModuleName = item.Description.Replace(" ", "");
            // The timestamp suffix makes repeated installs of the same package land in different
            // directories; a Description of "Order Seed" gives a name starting "OrderSeed_"
            // followed by the digits of the current time.
            tempModuleName = tempModuleName + "_" + DateTime.Now.ToString("MMddyyyhhmmssfffff");

            // Default extraction target for every install type; only the Seed case below replaces
            // it.
            string GarbageTransferModule = Paths.ModulePath + "GarbageTempModule_" + DateTime.Now.ToString("MMddyyyhhmmssfffff");

            switch (installType)
            {
                case FileInstallType.Library:
                    break;
                case FileInstallType.Module:
                    break;
                case FileInstallType.Seed:
                    // Seed packages extract into a subfolder of the seed path named after
                    // tempModuleName; GetFileNameWithoutExtension drops anything after the last
                    // dot in that name.
                    GarbageTransferModule = Paths.DatabaseSEEDPath + @"\" + Path.GetFileNameWithoutExtension(tempModuleName) + @"\";
                    break;
                case FileInstallType.Shell:
                    break;
                default:
                    break;
            }

            // This is where the messy bit goes to move this downloaded file into another difrectory and run the scripts.

            try
            {
                CompressionInfo expansionFiles = new CompressionInfo();
                // Core file name is the file to be uncompressed
                expansionFiles.CompressedFileName = Path.GetFileName(fileName);
                // Destination of the uncompressed files
                expansionFiles.DestinationDirectory = GarbageTransferModule;
                expansionFiles.IncludeSubdirectories = true;
                expansionFiles.OverwriteDestinationDirectory = true;
                // location of our compressed file
                expansionFiles.SourceDirectory = Path.GetDirectoryName(fileName);

                CompressionManager manager = new CompressionManager();
                // A decompression error jumps to the outer catch, so no DLL is loaded and the
                // downloaded file is left in place.
                manager.DecompressFiles(expansionFiles);

                // Because we want to avoid locking a file when it is being moved around we are wating 1/5th second then deleting this temporary file.
                try
                {
                    System.Threading.Thread.Sleep(200);
                    File.Delete(fileName);
                }
                catch (Exception)
                {
                    // We want to eat this exception if the Zip file is locked so that the .dll can be moved and used
                    // If we don't eat this exception then neither the zip nor the dll's get moved.
                }

                // Collects the TableName of every seed run, across all DLLs, separated by
                // semicolons: one DLL with seed C followed by a DLL with seeds A and B yields
                // "C;A;B;". It is not reset per DLL, so each inserted DatabaseUpdateItem carries
                // every table seen so far.
                string tableList = "";
                // install the module based upon the type it is
                foreach (string s in Directory.GetFiles(GarbageTransferModule, "*.dll"))
                {
                    // A DLL that fails to load or to list its types is logged, and the loop moves
                    // on to the next DLL.
                    try
                    {
                        // Load the assembly and look for seed types in it
                        Assembly assembly = Assembly.LoadFile(s);
                        // Both flags are per DLL: the database record is written only when at
                        // least one seed ran and none of this DLL's types threw.
                        bool seedFound = false;
                        bool seedFailed = false;
                        foreach(Type type in assembly.GetTypes()) {
                            try
                            {
                                // For Library, Module and Shell installs this condition is never
                                // true, so those types are only scanned and nothing is
                                // instantiated.
                                if (typeof(ISeedDatabase).IsAssignableFrom(type) && installType == FileInstallType.Seed)
                                {
                                    seedFound = true;
                                    // Activator.CreateInstance needs a parameterless constructor;
                                    // a type without one throws here and is counted as a failed
                                    // seed.
                                    ISeedDatabase seedObject = (ISeedDatabase)Activator.CreateInstance(type);
                                    if (seedObject == null)
                                        seedObject = (ISeedDatabase)assembly.CreateInstance(type.ToString());

                                    // The seed receives its dependencies only through these
                                    // properties, so they must be set before Seed(jobID) is
                                    // called.
                                    seedObject.Container = _Container;
                                    seedObject.EventAggregator = _EventAggregator;
                                    seedObject.Logger = _Logger;
                                    seedObject.Seed(jobID);

                                    tableList = tableList + seedObject.TableName + ";";

                                    // Record the installed seed in the list of local seeds.
                                    SeedRepositoryItem itemS = new SeedRepositoryItem();
                                    itemS.ClassLibrary = false;
                                    itemS.DownloadDate = DateTime.Now;
                                    itemS.ID = seedObject.ID;
                                    itemS.Name = seedObject.SeedName;
                                    itemS.Path = s;
                                    itemS.SeedDate = seedObject.SeedCreateDate;
                                    itemS.Description = seedObject.DescriptiveText;

                                    // A status message is published for any non-null jobID,
                                    // including the default empty string.
                                    if (jobID != null)
                                    {
                                        StatusUpdateMessage msg = new StatusUpdateMessage();
                                        msg.Message = "Updating Database: " + itemS.Description;
                                        msg.JobGUID = jobID;
                                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
                                    }

                                    // Every seed that ran is recorded, even if a later type in the
                                    // same DLL fails and the database record is then skipped.
                                    LocalSeedList.Add(itemS);


                                }
                            }
                            catch (Exception t)
                            {
                                seedFailed = true;
                                // A failure in one type is logged with the package's SeedID, and
                                // the loop continues with the remaining types.
                                LogModuleInstall("Error installing: " + type + " id: " + item.SeedID + "\n" + t.Message);
                            }
                        }

                        // We have already run the seed and we have an installed assembly, so
                        // add this table info to the database.
                        if (seedFound && !seedFailed)
                        {
                            IDatabaseUpdateSeedProvider DatabaseUpdBroker = _Container.Resolve<IDatabaseUpdateSeedProvider>();
                            // The check is keyed on the package's SeedID, not on the seed object,
                            // so when a package holds two seed DLLs only the first successful one
                            // is inserted.
                            if (!DatabaseUpdBroker.SeedExists(item.SeedID))
                            {
                                DatabaseUpdateItem dbItem = new DatabaseUpdateItem()
                                {
                                    AppliedDate = DateTime.Now,
                                    SeedName = item.SeedID,
                                    TableName = tableList
                                };
                                DatabaseUpdBroker.Insert(dbItem);
                            }
                        }
                    }
                    catch (Exception f)
                    {
                        LogModuleInstall("Error installing id: " + item.SeedID + "\n" + f.Message);
                    }
                }
            }
            catch (Exception e)
            {
                LogModuleInstall("Error installing id: " + item.SeedID + "\n" + e.Message);
            }
        }

        /// <summary>
        /// Recursive delete that ignores every error, for example a locked file.
        /// </summary>
        private static void tryDeleteFolder(string s)
        {
            try
            {
                // The true parameter marks this directory as the root and deleted subdirectories
                Directory.Delete(s, true);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Ignores delete errors so the log rewrite can go on even when the old log could not be
        /// removed.
        /// </summary>
        private static void tryDeleteFile(string s)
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
        /// Rewrites the whole log with the new entry on top, followed by at most the first 2000 old
        /// lines, so the file stays newest-first. With 2500 existing lines, the new file holds 2001
        /// lines and the oldest 500 are dropped.
        /// </summary>
        public static void LogModuleInstall(string s)
        {
            string PathToLog = Paths.SeedInstallLog;
            string time = DateTime.Now.ToString("MM.dd.yyyy hh:mm:ss");

            string[] original = new string[0];
            if (File.Exists(PathToLog))
            {
                original = File.ReadAllLines(PathToLog);
                // Deleting after reading starts a fresh file; if the delete fails, the
                // StreamWriter below still overwrites it because it does not append.
                tryDeleteFile(PathToLog);
            }
            try
            {
                using (StreamWriter writer = new StreamWriter(PathToLog))
                {
                    writer.WriteLine(time + ":  " + s);

                    int n = original.Length;
                    if (n > 2000)
                        n = 2000;

                    for (int i = 0; i < n; i++)
                        writer.WriteLine(original[i]);
                }
                // Any failure while writing is swallowed, so logging never interrupts an install.
                FileIOSecurity.AdjustReadWriteFile(PathToLog);
            }
            catch (Exception)
            {
            }
        }
    }
}
