/*
 * Builds the startup Prism module catalog from two on-disk catalogs: the main module catalog and
 * an optional development catalog whose modules take the place of main modules of the same type.
 * Each enabled entry is loaded from Folder\FileName with Assembly.LoadFrom and turned into a
 * ModuleInfo by PrismModuleHelpers. Failures are logged per module and collected into an error
 * text, which Log appends to the load error file. PurgeTempModules separately deletes leftover
 * module folders and temporary zip files, using a delete-list file and name patterns under the
 * module path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Linq;
using System.IO;

namespace ToolboxService
{
  public static class PriraVikModuleCatalog
  {
    /// <summary>
    /// Marks a folder under the module path as temporary; during a purge, any folder whose full
    /// path contains this text is deleted.
    /// </summary>
    public const string TempModulePath = "GarbageTempModule_";

    public static void PurgeTempModules(ILogger logger)
    {
      try
      {
        // The delete-list file holds one directory path per line, and each path is deleted
        // recursively. The list file itself is removed afterwards, so the same paths are not
        // processed again on the next start.
        if (File.Exists(Paths.ModuleDeletePath))
        {
          foreach (var line in File.ReadAllLines(Paths.ModuleDeletePath))
          {
            // A failure on one line is logged, and the loop moves on to the next path.
            try
            {
              Directory.Delete(line, true);
              if (logger != null && logger.LoggingEnabled())
                logger.Log("Module Directory Purged: " + line, "Startup", Priority.Medium, 1, TraceEventType.Information);
            }
            catch (Exception e)
            {
              if (logger != null && logger.LoggingEnabled())
                logger.Log("ERROR! Module Directory Not Purged: " + line + "\r\n" + e.Message.ToString(), "Startup", Priority.High, 800, TraceEventType.Error);
            }
          }

          try
          {
            File.Delete(Paths.ModuleDeletePath);
            if (logger != null && logger.LoggingEnabled())
              logger.Log("Module Directory Purged: " + Paths.ModuleDeletePath, "Startup", Priority.Medium, 1, TraceEventType.Information);
          }
          catch (Exception e)
          {
            if (logger != null && logger.LoggingEnabled())
              logger.Log("ERROR! Module Directory Not Purged: " + Paths.ModuleDeletePath + "\r\n" + e.Message.ToString(), "Startup", Priority.High, 800, TraceEventType.Error);
          }
        }

        // Exceptions here reach the outer catch, which ends the purge without logging, so a
        // failing folder delete also skips the remaining folders and the zip scan.
        foreach (var folder in Directory.GetDirectories(Paths.ModulePath))
        {
          // Contains tests the full path, so the marker matches anywhere in it, not only at the
          // start of the folder name.
          if (folder.Contains(PriraVikModuleCatalog.TempModulePath))
          {
            Directory.Delete(folder, true);
            if (logger != null && logger.LoggingEnabled())
              logger.Log("Temp Module Directory Purged: " + folder, "Startup", Priority.Medium, 2, TraceEventType.Information);
          }
        }

        foreach (string file in Directory.GetFiles(Paths.ModulePath))
        {
          string sf = Path.GetFileName(file);
          // The match is case-sensitive: "temp_1.zip" is removed, while "Temp_1.zip" and
          // "temp_1.ZIP" are kept.
          if (sf.StartsWith("temp") && sf.EndsWith(".zip"))
          {
            File.Delete(file);
            if (logger != null && logger.LoggingEnabled())
              logger.Log("Temp Modulefile Purged: " + file, "Startup", Priority.Medium, 4, TraceEventType.Information);
          }
        }
      }
      catch (Exception)
      { }
    }

    /// <summary>
    /// Returns the development modules as ModuleInfo entries, or an empty list when the development
    /// catalog file exists but is disabled. When the file is absent or fails to load, the
    /// default-constructed catalog is iterated instead.
    /// </summary>
    private static List<ModuleInfo> GetDevelopmentModules(ILogger logger)
    {
      //DevModules
      string mds = "";
      List<ModuleInfo> m = new List<ModuleInfo>();

      DevelopmentModuleCatalog devcat = new DevelopmentModuleCatalog();
      try
      {
        if (System.IO.File.Exists(Paths.DevelopmentModuleCatalogPath))
        {
          DevelopmentModuleCatalog devcatTest = new DevelopmentModuleCatalog();
          devcatTest.Load();
          if (devcatTest.Enabled)
          {
            devcat = devcatTest;
            logger.Log("Dev catalog enabled", "Shell", Priority.Medium, 561, TraceEventType.Information);
          }
          else
          {
            logger.Log("Dev catalog disabled", "Shell", Priority.Medium, 561, TraceEventType.Information);
            return new List<ModuleInfo>();
          }
        }
      }
      catch (Exception e)
      {
        if (logger != null && logger.LoggingEnabled())
          logger.Log("Dev Catalog Load Error: " + e.Message, "Shell", Priority.High, 561, TraceEventType.Error);
      }

      foreach (var Module in devcat.Modules)
      {
        try
        {
          if (Module.Enabled)
          {
            string path = Module.Folder + @"\" + Module.FileName;
            if (System.IO.File.Exists(path))
            {
              // Assembly.GetType returns null when no type has the name given in AssemblyName, and
              // CreateModuleInfo then throws on it; the catch below logs that as a load error for
              // this module.
              Assembly ass = Assembly.LoadFrom(path);
              ModuleInfo nm = PrismModuleHelpers.CreateModuleInfo(ass.GetType(Module.AssemblyName));
              m.Add(nm);
              if (logger != null && logger.LoggingEnabled())
                logger.Log("Dev module added: " + nm.ModuleName + "\n\r Assembly: " + Module.AssemblyName + "\n\r File:" + path, "Startup", Priority.Medium, 1, TraceEventType.Information);
            }
            else
            {
              if (logger != null && logger.LoggingEnabled())
                logger.Log("FILE MISSING!!\n\r Assembly: " + Module.AssemblyName + "\n\r File:" + Module.Folder + @"\" + Module.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
            }
          }
        }
        catch (Exception e)
        {
          string se = "Error loading module: " + Module.FileName + "\n" + e.Message.ToString();
          if (logger != null && logger.LoggingEnabled())
            logger.Log(se + "\n\r Assembly: " + Module.AssemblyName + "\n\r File:" + Module.Folder + @"\" + Module.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
          mds = mds + se + "----------------------------------\n";
        }
      }
      return m;
    }

    /// <summary>
    /// Returns an empty catalog when the main catalog has no modules, and in that case development
    /// modules are not added either. Plain modules are added to the catalog before menu modules, so
    /// on a name clash the menu module is the one renamed.
    /// </summary>
    public static Microsoft.Practices.Prism.Modularity.ModuleCatalog GetCatalog(ILogger logger)
    {

      // MenuItems collects module types that implement IBaseIntegrationModule; Modules collects
      // every other module type.
      List<ModuleInfo> MenuItems = new List<ModuleInfo>();
      List<ModuleInfo> Modules = new List<ModuleInfo>();
      List<ModuleInfo> DevMod = new List<ModuleInfo>();
      Microsoft.Practices.Prism.Modularity.ModuleCatalog cat = new Microsoft.Practices.Prism.Modularity.ModuleCatalog();

      PriraVik.Client.Infrastructure.Modules.ModuleCatalog ModCat = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
      ModCat.Load();


      //DevModules
      DevMod = GetDevelopmentModules(logger);
      if (ModCat.Modules == null || ModCat.Modules.Count < 1)
        return cat;

      string s = "";
      foreach (var Module in ModCat.Modules)
      {
        try
        {
          if (Module.Enabled)
          {
            string path = Module.Folder + @"\" + Module.FileName;
            if (System.IO.File.Exists(path))
            {
              Assembly ass = Assembly.LoadFrom(path);
              Type tt = ass.GetType(Module.AssemblyName);
              ModuleInfo nm = PrismModuleHelpers.CreateModuleInfo(tt);

              if (cat.Modules.Count(k => k.ModuleName == nm.ModuleName && k.Ref == nm.Ref) > 0)
              {

                logger.Log("DUPLICATE MODULE FOUND!!\n\r Assembly: " + Module.AssemblyName + "\n\r File:" + Module.Folder + @"\" + Module.FileName, "Startup", Priority.High, 434, TraceEventType.Error);
              }
              else
              {
                // ModuleType is the assembly-qualified type name set by CreateModuleInfo. A
                // development module therefore replaces a main one only when both the type name
                // and the assembly identity, including its version, match.
                if (DevMod.Count(k => k.ModuleType == nm.ModuleType) < 1)
                {
                  if (tt.GetInterfaces().Contains(typeof(IBaseIntegrationModule)))
                    MenuItems.Add(nm);
                  else
                    Modules.Add(nm);
                }
                else
                {
                  logger.Log("Module added: " + nm.ModuleName + "\n\r ** loading from dev *** \n\r Assembly: " + Module.AssemblyName + "\n\r File:" + path, "Startup", Priority.Medium, 1, TraceEventType.Information);
                  // The development entry takes the main entry's place, in whichever list the main
                  // type's interfaces select. It is then removed from DevMod so the later pass
                  // does not add it a second time.
                  var devMod = DevMod.First(k => k.ModuleType == nm.ModuleType);
                  try
                  {
                    if (tt.GetInterfaces().Contains(typeof(IBaseIntegrationModule)))
                      MenuItems.Add(devMod);
                    else
                      Modules.Add(devMod);
                  }
                  catch (Exception)
                  {
                    // If reading the interfaces throws, the development entry falls back to the
                    // plain module list.
                    Modules.Add(devMod);
                  }
                  DevMod.Remove(devMod);
                }
              }

              // This also runs in the replaced case, so an overridden module gets both the
              // development message and this one.
              if (logger != null && logger.LoggingEnabled())
                logger.Log("Module added: " + nm.ModuleName + "\n\r Assembly: " + Module.AssemblyName + "\n\r File:" + path, "Startup", Priority.Medium, 1, TraceEventType.Information);
            }
            else
            {
              if (logger != null && logger.LoggingEnabled())
                logger.Log("FILE MISSING!!\n\r Assembly: " + Module.AssemblyName + "\n\r File:" + Module.Folder + @"\" + Module.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
            }
          }
        }
        catch (Exception e)
        {
          string se = "Error loading module: " + Module.FileName + "\n" + e.Message.ToString();
          if (logger != null && logger.LoggingEnabled())
            logger.Log(se + "\n\r Assembly: " + Module.AssemblyName + "\n\r File:" + Module.Folder + @"\" + Module.FileName, "Startup", Priority.High, 555, TraceEventType.Error);
          // Error texts are joined with separator lines and written once, after the loop, by Log.
          s = s + se + "----------------------------------\n";
        }
      }

      // Development modules with no main counterpart are added as plain modules, unless a module
      // of the same type is already in either list.
      foreach (var devMod in DevMod)
      {
        if (Modules.Count(k => k.ModuleType == devMod.ModuleType) < 1 && MenuItems.Count(k => k.ModuleType == devMod.ModuleType) < 1)
          Modules.Add(devMod);
      }

      if (s.Length > 0) Log(s);

      foreach (ModuleInfo mod in Modules)
      {
        string orgname = mod.ModuleName;
        int i = 1;
        // Renames in place, always starting from the original name: with "Foo" and
        // "Foo_duplicate_1" already present, the next "Foo" becomes "Foo_duplicate_2".
        while (cat.Modules.Count(k => k.ModuleName == mod.ModuleName) > 0)
        {
          mod.ModuleName = orgname + "_duplicate_" + i.ToString();
          i++;
        }
        cat.AddModule(mod);
      }

      foreach (ModuleInfo mod in MenuItems)
      {
        string orgname = mod.ModuleName;
        int i = 1;
        while (cat.Modules.Count(k => k.ModuleName == mod.ModuleName) > 0)
        {
          mod.ModuleName = orgname + "_duplicate_" + i.ToString();
          i++;
        }
        cat.AddModule(mod);
      }
      return cat;
    }

    /// <summary>
    /// Appends the text between timestamped separator lines to the load error file, then passes
    /// that file to FileIOSecurity.AdjustReadWriteFile. Any failure, including failing to open the
    /// file, is swallowed.
    /// </summary>
    static void Log(string s)
    {
      try
      {
        using (System.IO.StreamWriter stream = new System.IO.StreamWriter(Paths.ErrorLoadPath, true))
        {
          stream.WriteLine("---------------------------- " + DateTime.Now.ToString() + "----------------------------------");
          stream.WriteLine(s);
          stream.WriteLine("-----------------------------------------------------------------------------------");
        }
        FileIOSecurity.AdjustReadWriteFile(Paths.ErrorLoadPath);

      }
      catch (Exception)
      {  //this will fail when running in debug from the machine you logged in with (not as an application admin!
      }
    }
  }
}
