/*
 * Prepares module loading at startup and builds the Prism module catalog from the application's
 * own module list. PurgeTempModules first deletes directories named one per line in a delete-list
 * file, then that list, then temp directories and temp zip files in the module folder. GetCatalog
 * loads each enabled module's assembly, makes a ModuleInfo for the named type, skips duplicates,
 * and adds modules implementing IBaseIntegrationModule to the catalog before all others.
 * Per-module load errors are collected and shown together in one message box.
 */
using Microsoft.Practices.Prism.Modularity;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public static class PriraVikModuleCatalog
    {
        /// <summary>
        /// Any directory directly under the module folder whose path contains this text is deleted
        /// by PurgeTempModules.
        /// </summary>
        public const string TempModulePath = "GarbageTempModule_";

        /// <summary>
        /// A null logger is allowed throughout, and entries are written only when LoggingEnabled is
        /// true. The outer catch swallows everything, so an error in a later stage, such as a
        /// missing module folder, silently ends the purge.
        /// </summary>
        public static void PurgeTempModules(ILogger logger)
        {
            try
            {
                if (System.IO.File.Exists(PriraVik.Client.Infrastructure.Paths.ModuleDeletePath))
                {
                    // Each line is taken as a directory path and deleted recursively; a failure on
                    // one line is logged as critical and the loop goes on to the next line.
                    foreach (string line in System.IO.File.ReadAllLines(PriraVik.Client.Infrastructure.Paths.ModuleDeletePath))
                    {
                        try
                        {
                            System.IO.Directory.Delete(line, true);
                            if (logger != null)
                            {
                                if (logger.LoggingEnabled())
                                {
                                    logger.Log("Module Directory Purged: " + line, "Startup", Priority.Low, 1, TraceEventType.Information);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (logger != null)
                            {
                                if (logger.LoggingEnabled())
                                {
                                    logger.Log("ERROR! Module Directory Not Purged: " + line + "\r\n" + ex.Message.ToString(), "Startup", Priority.High, 800, TraceEventType.Critical);
                                }
                            }
                        }
                    }


                    try
                    {
                        // The delete-list is removed even when some of its lines failed, so those
                        // directories are not listed for a later run.
                        System.IO.File.Delete(PriraVik.Client.Infrastructure.Paths.ModuleDeletePath);
                        if (logger != null)
                        {
                            if (logger.LoggingEnabled())
                            {
                                logger.Log("Module Directory Purged: " + PriraVik.Client.Infrastructure.Paths.ModuleDeletePath, "Startup", Priority.Low, 1, TraceEventType.Information);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (logger != null)
                        {
                            if (logger.LoggingEnabled())
                            {
                                logger.Log("ERROR! Module Directory Not Purged: " + PriraVik.Client.Infrastructure.Paths.ModuleDeletePath + "\r\n" + ex.Message.ToString(), "Startup", Priority.High, 800, TraceEventType.Critical);
                            }
                        }
                    }
                }




                // Only direct subdirectories and files of the module folder are checked. A failure
                // here is not caught per item, so it skips the rest of the purge.
                foreach (var dir in System.IO.Directory.GetDirectories(PriraVik.Client.Infrastructure.Paths.ModulePath))
                {
                    if (dir.Contains(TempModulePath))
                    {
                        System.IO.Directory.Delete(dir, true);
                        if (logger != null)
                        {
                            if (logger.LoggingEnabled())
                            {
                                logger.Log("Temp Module Directory Purged: " + dir, "Startup", Priority.Low, 2, TraceEventType.Information);
                            }
                        }
                    }
                }

                foreach (var file in System.IO.Directory.GetFiles(PriraVik.Client.Infrastructure.Paths.ModulePath))
                {
                    string name = System.IO.Path.GetFileName(file);
                    // The match is case-sensitive: "temp1.zip" is deleted, "Temp1.ZIP" is not.
                    if (name.StartsWith("temp") && name.EndsWith(".zip"))
                    {
                        System.IO.File.Delete(file);
                        if (logger != null)
                        {
                            if (logger.LoggingEnabled())
                            {
                                logger.Log("Temp Modulefile Purged: " + file, "Startup", Priority.Low, 4, TraceEventType.Information);
                            }
                        }
                    }
                }

                
                


            }
            catch (Exception)
            {
        
            }
        }

        /// <summary>
        /// Returns an empty catalog when the module list is null or empty. Otherwise only enabled
        /// entries whose file exists on disk can be added.
        /// </summary>
        public static ModuleCatalog GetCatalog(ILogger logger)
        {
            // Integration modules are kept apart so they can be added to the catalog ahead of the
            // rest.
            List<ModuleInfo> integrationModules = new List<ModuleInfo>();
            List<ModuleInfo> otherModules = new List<ModuleInfo>();

            ModuleCatalog catalog = new ModuleCatalog();

            PriraVik.Client.Infrastructure.Modules.ModuleCatalog moduleCatalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
            moduleCatalog.Load();
            if (moduleCatalog.Modules == null || moduleCatalog.Modules.Count < 1)
            {
                return catalog;
            }

            string errors = "";
            foreach (PriraVik.Client.Infrastructure.Modules.Module item in moduleCatalog.Modules)
            {
                try
                {
                    // Disabled entries are skipped without any log entry.
                    if (item.Enabled)
                    {
                        // The path is joined with a backslash, so Folder should not end with one.
                        string file = item.Folder + "\\" + item.FileName;
                        if (System.IO.File.Exists(file))
                        {
                            // item.AssemblyName is used as the full type name to look up inside
                            // the assembly loaded from that file.
                            System.Type type = System.Reflection.Assembly.LoadFrom(file).GetType(item.AssemblyName);
                            ModuleInfo moduleInfo = PrismModuleHelpers.CreateModuleInfo(type);

                            // A module counts as a duplicate when both ModuleName and Ref match
                            // one already accepted from either list; the first one found is kept.
                            if (integrationModules.Concat(otherModules).Count(k => k.ModuleName == moduleInfo.ModuleName && k.Ref == moduleInfo.Ref) > 0)
                            {
                                logger.Log("DUPLICATE MODULE FOUND!!\n\r Assembly: " + item.AssemblyName + "\n\r File:" + item.Folder + "\\" + item.FileName, "Startup", Priority.High, 434, TraceEventType.Critical);
                            }
                            else
                            {

                                // Only the type's implemented interfaces decide the group; a
                                // module without IBaseIntegrationModule goes to the second group.
                                if (type.GetInterfaces().Contains(typeof(PriraVik.Client.Infrastructure.IBaseIntegrationModule)))
                                {
                                    integrationModules.Add(moduleInfo);
                                }
                                else
                                {
                                    otherModules.Add(moduleInfo);
                                }
                            }

                            if (logger != null)
                            {
                                if (logger.LoggingEnabled())
                                {
                                    logger.Log("Module added: " + moduleInfo.ModuleName + "\n\r Assembly: " + item.AssemblyName + "\n\r File:" + file, "Startup", Priority.Low, 1, TraceEventType.Information);
                                }
                            }
                        }
                        else
                        {
                            if (logger != null)
                            {
                                if (logger.LoggingEnabled())
                                {
                                    logger.Log("FILE MISSING!!\n\r Assembly: " + item.AssemblyName + "\n\r File:" + item.Folder + "\\" + item.FileName, "Startup", Priority.High, 555, TraceEventType.Critical);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from one module is recorded, and the loop continues with the
                    // next module.
                    string error = "Error loading module: " + item.FileName + "\n" + ex.Message.ToString();
                    if (logger != null)
                    {
                        if (logger.LoggingEnabled())
                        {
                            logger.Log(error + "\n\r Assembly: " + item.AssemblyName + "\n\r File:" + item.Folder + "\\" + item.FileName, "Startup", Priority.High, 555, TraceEventType.Critical);
                        }
                    }
                    // A dashed line separates errors when several are shown in one box.
                    errors += error + "----------------------------------\n";
                }
            }

            if (errors.Length > 0)
            {
                // Shown once after all modules are tried; the modules that did load are still
                // returned.
                MessageBox.Show(errors);
            }

            // Order within each group follows the module list. For example, the list [X other, Y
            // integration] gives the catalog Y and then X.
            foreach (ModuleInfo intMod in integrationModules) { catalog.AddModule(intMod); }
            foreach (ModuleInfo otherMod in otherModules) { catalog.AddModule(otherMod); }
            return catalog;
        }
    }
}
