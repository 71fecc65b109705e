/*
 * Builds the Prism module catalog at startup from a module list on disk, with an optional
 * development list that can replace or add modules, and clears leftover temporary module folders
 * and archives. GetCatalog loads both lists, loads each enabled assembly from Folder and FileName,
 * resolves the type named by AssemblyName, and sorts the resulting ModuleInfo into regular and
 * integration modules. Per-module failures are logged through the given logger and collected into
 * one block that Log appends to the error load file, so one bad module does not stop the others.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Modules;
using Microsoft.Practices.Prism.Modularity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Module = PriraVik.Client.Infrastructure.Modules.Module;

namespace PriraVik.Desktop.Client.Models
{
    public static class PriraVikModuleCatalog
    {

        /// <summary>
        /// Marker text searched for anywhere in a path under Paths.ModulePath; PurgeTempModules
        /// deletes every directory whose path contains it.
        /// </summary>
        public const string TempModulePath = "GarbageTempModule_";

        public static void PurgeTempModules(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger)
        {
            // The outer catch swallows everything, so a failure while listing or deleting temp
            // folders or files ends the purge silently; only the deletes taken from the delete
            // list are caught one by one.
            try
            {
                // The delete list holds one directory path per line; each is removed recursively
                // and logged, and a failed entry is logged and skipped so later entries still run.
                if (File.Exists(Paths.ModuleDeletePath))
                {
                    foreach (string s in File.ReadAllLines(Paths.ModuleDeletePath))
                    {
                        try
                        {
                            Directory.Delete(s, true);
                            if ((logger != null) && (logger.LoggingEnabled()))
                            {
                                logger.Log("Module Directory Purged: " + s, "Startup", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 1, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                            }
                        }
                        catch (Exception exmain)
                        {
                            if ((logger != null) && (logger.LoggingEnabled()))
                            {
                                logger.Log("ERROR! Module Directory Not Purged: " + s + "\r\n" + exmain.Message.ToString(), "Startup", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 800, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                            }
                        }
                    }
                    // The list file is removed after the loop so the same directories are not
                    // retried on the next start, even if some of them could not be deleted.
                    try
                    {
                        File.Delete(Paths.ModuleDeletePath);
                        if ((logger != null) && (logger.LoggingEnabled()))
                        {
                            logger.Log("Module Directory Purged: " + Paths.ModuleDeletePath, "Startup", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 1, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                        }
                    }
                    catch (Exception exmain)
                    {
                        if ((logger != null) && (logger.LoggingEnabled()))
                        {
                            logger.Log("ERROR! Module Directory Not Purged: " + Paths.ModuleDeletePath + "\r\n" + exmain.Message.ToString(), "Startup", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 800, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                        }
                    }
                }

                // look for any directories that contain the randomized temp module name and delete them on restart
                string[] dirs = Directory.GetDirectories(Paths.ModulePath);
                //KILL ALL TEMP MODULE FOLDERS
                foreach (string str in dirs)
                {
                    // Contains checks the whole path, not only the folder name.
                    if (str.Contains(TempModulePath))
                    {
                        Directory.Delete(str, true);
                        if ((logger != null) && (logger.LoggingEnabled()))
                        {
                            logger.Log("Temp Module Directory Purged: " + str, "Startup", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 2, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                        }
                    }
                }

                // Only files directly in the module folder whose names start with "temp" and end
                // with ".zip" are removed, for example temp1234.zip; subfolders are not searched.
                string[] files = Directory.GetFiles(Paths.ModulePath);
                foreach (string str in files)
                {
                    string filename = Path.GetFileName(str);
                    if (filename.StartsWith("temp") && filename.EndsWith(".zip"))
                    {
                        File.Delete(str);
                        if ((logger != null) && (logger.LoggingEnabled()))
                        {
                            logger.Log("Temp Modulefile Purged: " + str, "Startup", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 4, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                        }
                    }
                }


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the development modules to load in place of or beside the normal ones. An empty
        /// list results when the dev catalog file exists but is disabled; if the file is absent or
        /// loading it throws, the freshly constructed catalog is used instead of the loaded one.
        /// </summary>
        private static List<ModuleInfo> GetDevelopmentModules(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger)
        {
            string errorOutput = "";
            List<ModuleInfo> modules = new List<ModuleInfo>();
            DevelopmentModuleCatalog devcatalog = new DevelopmentModuleCatalog();
            try
            {
                if (File.Exists(Paths.DevelopmentModuleCatalogPath))
                {
                    DevelopmentModuleCatalog loaded = new DevelopmentModuleCatalog();
                    loaded.Load();
                    if (loaded.Enabled)
                    {
                        devcatalog = loaded;
                        logger.Log("Dev catalog enabled", "Shell", Priority.Low, 561, TraceEventType.Information);
                    }
                    else
                    {
                        logger.Log("Dev catalog disabled", "Shell", Priority.Low, 561, TraceEventType.Information);
                        return new List<ModuleInfo>();
                    }
                }
            }
            catch (Exception e2)
            {
                if ((logger != null) && (logger.LoggingEnabled()))
                {
                    logger.Log("Dev Catalog Load Error: " + e2.Message, "Shell", Priority.High, 561, TraceEventType.Error);
                }
            }

            // Each enabled entry's assembly is loaded from Folder\FileName and its type turned
            // into a ModuleInfo; a missing file is logged and skipped, and any exception for one
            // entry is logged without stopping the rest.
            foreach (Module mod in devcatalog.Modules)
            {
                try
                {
                    if (mod.Enabled)
                    {
                        string fullPath = mod.Folder + "\\" + mod.FileName;
                        if (File.Exists(fullPath))
                        {
                            Assembly m = Assembly.LoadFrom(fullPath);
                            // GetType is given the AssemblyName field, so that field must hold the
                            // module's full type name within the loaded assembly.
                            Type moduleType = m.GetType(mod.AssemblyName);
                            ModuleInfo info = PrismModuleHelpers.CreateModuleInfo(moduleType);
                            modules.Add(info);
                            if ((logger != null) && (logger.LoggingEnabled()))
                            {
                                logger.Log("Dev module added: " + info.ModuleName + "\n\r Assembly: " + mod.AssemblyName + "\n\r File:" + fullPath, "Startup", Priority.Low, 1, TraceEventType.Information);
                            }
                        }
                        else
                        {
                            if ((logger != null) && (logger.LoggingEnabled()))
                            {
                                logger.Log("FILE MISSING!!\n\r Assembly: " + mod.AssemblyName + "\n\r File:" + mod.Folder + "\\" + mod.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
                            }
                        }
                    }
                }
                catch (Exception e2)
                {
                    string err = "Error loading module: " + mod.FileName + "\n" + e2.Message.ToString();
                    if ((logger != null) && (logger.LoggingEnabled()))
                    {
                        logger.Log(err + "\n\r Assembly: " + mod.AssemblyName + "\n\r File:" + mod.Folder + "\\" + mod.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
                    }
                    errorOutput += err + "----------------------------------\n";
                }
            }
            return modules;
        }


        /// <summary>
        /// Returns an empty catalog when the module list has no entries, in which case development
        /// modules are not added either. Otherwise regular modules are added before integration
        /// modules, and development modules override listed modules of the same ModuleType.
        /// </summary>
        public static Microsoft.Practices.Prism.Modularity.ModuleCatalog GetCatalog(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger)
        {
            List<ModuleInfo> integrations = new List<ModuleInfo>();
            List<ModuleInfo> modules = new List<ModuleInfo>();
            List<ModuleInfo> devModules = new List<ModuleInfo>();
            Microsoft.Practices.Prism.Modularity.ModuleCatalog catalog = new Microsoft.Practices.Prism.Modularity.ModuleCatalog();
            PriraVik.Client.Infrastructure.Modules.ModuleCatalog patch = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
            patch.Load();
            // Development modules are loaded before the loop so each listed module can be checked
            // against them by ModuleType.
            devModules = GetDevelopmentModules(logger);

            if (patch.Modules != null && patch.Modules.Count >= 1)
            {
                string errorOutput = "";
                foreach (Module mod in patch.Modules)
                {
                    try
                    {
                        // Disabled entries are skipped without logging.
                        if (mod.Enabled)
                        {
                            string fullPath = mod.Folder + "\\" + mod.FileName;
                            if (File.Exists(fullPath))
                            {
                                Assembly m = Assembly.LoadFrom(fullPath);
                                Type moduleType = m.GetType(mod.AssemblyName);
                                ModuleInfo info = PrismModuleHelpers.CreateModuleInfo(moduleType);

                                if (catalog.Modules.Count(k => k.ModuleName == info.ModuleName && k.Ref == info.Ref) > 0)
                                {
                                    logger.Log("DUPLICATE MODULE FOUND!!\n\r Assembly: " + mod.AssemblyName + "\n\r File:" + mod.Folder + "\\" + mod.FileName, "Startup", Priority.High, 434, TraceEventType.Error);
                                }
                                else
                                {
                                    // With no development module of the same type, the listed
                                    // module goes to integrations if its type implements
                                    // IBaseIntegrationModule, otherwise to modules.
                                    if (devModules.Count(k => k.ModuleType == info.ModuleType) < 1)
                                    {
                                        if (moduleType.GetInterfaces().Contains(typeof(PriraVik.Client.Infrastructure.IBaseIntegrationModule)))
                                        {
                                            integrations.Add(info);
                                        }
                                        else
                                        {
                                            modules.Add(info);
                                        }
                                    }
                                    else
                                    {
                                        logger.Log("Module added: " + info.ModuleName + "\n\r ** loading from dev *** \n\r Assembly: " + mod.AssemblyName + "\n\r File:" + fullPath, "Startup", Priority.Low, 1, TraceEventType.Information);
                                        // The development ModuleInfo replaces the listed one but
                                        // is classified by the listed type's interfaces; it is
                                        // then removed from devModules so the final pass does not
                                        // add it a second time.
                                        ModuleInfo devMod = devModules.First(k => k.ModuleType == info.ModuleType);
                                        try
                                        {
                                            if (moduleType.GetInterfaces().Contains(typeof(PriraVik.Client.Infrastructure.IBaseIntegrationModule)))
                                            {
                                                integrations.Add(devMod);
                                            }
                                            else
                                            {
                                                modules.Add(devMod);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            modules.Add(devMod);
                                        }
                                        devModules.Remove(devMod);
                                    }
                                }

                                // This success message is written for every assembly that loaded
                                // here, including one that was replaced by its development
                                // version.
                                if ((logger != null) && (logger.LoggingEnabled()))
                                {
                                    logger.Log("Module added: " + info.ModuleName + "\n\r Assembly: " + mod.AssemblyName + "\n\r File:" + fullPath, "Startup", Priority.Low, 1, TraceEventType.Information);
                                }
                            }
                            else
                            {
                                if ((logger != null) && (logger.LoggingEnabled()))
                                {
                                    logger.Log("FILE MISSING!!\n\r Assembly: " + mod.AssemblyName + "\n\r File:" + mod.Folder + "\\" + mod.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
                                }
                            }
                        }
                    }
                    catch (Exception e2)
                    {
                        // A failure for one module is logged and added to errorOutput, and the
                        // loop moves on to the next entry.
                        string err = "Error loading module: " + mod.FileName + "\n" + e2.Message.ToString();
                        if ((logger != null) && (logger.LoggingEnabled()))
                        {
                            logger.Log(err + "\n\r Assembly: " + mod.AssemblyName + "\n\r File:" + mod.Folder + "\\" + mod.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
                        }
                        errorOutput += err + "----------------------------------\n";
                    }
                }

                // Development modules without a counterpart in the module list are appended to the
                // regular modules list, without an interface check, unless the same ModuleType is
                // already in either list.
                foreach (ModuleInfo devMod in devModules)
                {
                    if (modules.Count(k => k.ModuleType == devMod.ModuleType) < 1 && integrations.Count(k => k.ModuleType == devMod.ModuleType) < 1)
                        modules.Add(devMod);
                }

                // All per-module errors from the loop go to the error load file as one block.
                if (errorOutput.Length > 0)
                {
                    Log(errorOutput);
                }

                // A name already in the catalog gets a numbered suffix until it is unique: if
                // "Reports" exists it becomes "Reports_duplicate_1", and if that also exists,
                // "Reports_duplicate_2". The suffix is always built from the original name, not
                // from the previous attempt.
                foreach (ModuleInfo mod in modules)
                {
                    string id = mod.ModuleName;
                    int c = 1;
                    while (catalog.Modules.Count(k => k.ModuleName == mod.ModuleName) > 0)
                    {
                        mod.ModuleName = id + "_duplicate_" + c.ToString();
                        c++;
                    }
                    catalog.AddModule(mod);
                }
                // Integrations are added after all regular modules and get the same renaming, so a
                // clash with a regular module's name renames the integration.
                foreach (ModuleInfo integration in integrations)
                {
                    string id = integration.ModuleName;
                    int c = 1;
                    while (catalog.Modules.Count(k => k.ModuleName == integration.ModuleName) > 0)
                    {
                        integration.ModuleName = id + "_duplicate_" + c.ToString();
                        c++;
                    }
                    catalog.AddModule(integration);
                }
                return catalog;
            }
            return catalog;
        }

        /// <summary>
        /// Appends the text to the error load file between separator lines, the first stamped with
        /// the local time, then passes the path to FileIOSecurity.AdjustReadWriteFile; any failure
        /// is swallowed so logging never interrupts startup.
        /// </summary>
        private static void Log(string s)
        {
            try
            {
                using (StreamWriter file = new StreamWriter(Paths.ErrorLoadPath, true))
                {
                    file.WriteLine("---------------------------- " + DateTime.Now.ToString() + "----------------------------------");
                    file.WriteLine(s);
                    file.WriteLine("-----------------------------------------------------------------------------------");
                }
                FileIOSecurity.AdjustReadWriteFile(Paths.ErrorLoadPath);
            }
            catch (Exception)
            {
            }
        }
    }
}
