/*
 * Reads and writes the two XML catalogs of a repository folder: Catalog.XML holds OnlineModule
 * entries and PackageCatalog.XML holds OnlinePackageRepositoryItem entries, both handled by
 * XmlSerializer over List types. Each save method rewrites its XML file and then calls
 * ZipPackageCatalog. That method rebuilds ModuleCatalog.ZIP from whichever of the two XML files
 * exist, so the zip follows the latest save. The load methods return an empty list when their file
 * is missing and sort what they read by name. Every path gets a trailing backslash when it lacks
 * one, so callers may pass a folder either way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.ModuleRepository;
using System.IO.Compression;

namespace RepositoryDownloader.Models
{
   public static class CatalogHelper
   {

      public static void ZipPackageCatalog(string path)
      {
         // A missing folder is not an error here; nothing is written. Example: "C:\Repo" becomes
         // "C:\Repo\" and the output is "C:\Repo\ModuleCatalog.ZIP".
         if (!Directory.Exists(path)) return;
         if (!path.EndsWith(@"\"))
            path = path + @"\";

         string inputCatalogPath = path + "Catalog.XML"; 
         string packagesPath = path + "PackageCatalog.XML";
         string outputZipFile = path + "ModuleCatalog.ZIP";
            
         // Create mode needs a file name that is not yet taken, so any earlier zip is removed
         // first.
         if (File.Exists(outputZipFile))
            File.Delete(outputZipFile);

         using (ZipArchive archive = ZipFile.Open(outputZipFile, ZipArchiveMode.Create))
         {
            // Entries get the bare file name, so the zip is flat; a missing catalog is simply left
            // out of it.
            if (File.Exists(inputCatalogPath)) archive.CreateEntryFromFile(inputCatalogPath, Path.GetFileName(inputCatalogPath));
            if (File.Exists(packagesPath)) archive.CreateEntryFromFile(packagesPath, Path.GetFileName(packagesPath));
         }
      }

      public static void SavePackagesRepository(List<OnlinePackageRepositoryItem> repository, string path)
      {
         if (!path.EndsWith(@"\"))
            path = path + @"\";

         string inputCatalogPath = path + "PackageCatalog.XML";

         if (File.Exists(inputCatalogPath))
         {
            File.Delete(inputCatalogPath);
         }

         XmlSerializer writer = new XmlSerializer(repository.GetType());
         using (StreamWriter file = new StreamWriter(inputCatalogPath))
         {
            writer.Serialize(file, repository);
         }
         // Here path ends with a backslash, so GetDirectoryName yields the folder itself, which
         // ZipPackageCatalog normalises again.
         ZipPackageCatalog(Path.GetDirectoryName(path));

      }

      public static List<OnlineModule> LoadRepository(string path)
      {
         if (!path.EndsWith(@"\"))
            path = path + @"\";

         string catalogPath = path + "Catalog.XML";
         string packagesPath = path + "PackageCatalog.XML";

         List<OnlineModule> list = new List<OnlineModule>();

         //load application packages
         if (File.Exists(catalogPath))
         {
            List<OnlineModule> catalogFiles = new List<OnlineModule>();
            XmlSerializer reader = new XmlSerializer(catalogFiles.GetType());
            using (StreamReader file = new StreamReader(catalogPath))
            {
               catalogFiles = (List<OnlineModule>)reader.Deserialize(file);
               // Modules come back ordered by ModuleName whatever their order in the file.
               foreach (OnlineModule module in catalogFiles.OrderBy(k => k.ModuleName))
               {
                  list.Add(module);
               }
            }
         }
         return list;
      }

      public static List<OnlinePackageRepositoryItem> LoadPackages(string path)
      {
         if (!path.EndsWith(@"\"))
            path = path + @"\";

         string catalogPath = path + "Catalog.XML";
         string packagesPath = path + "PackageCatalog.XML";

         //load packages
         List<OnlinePackageRepositoryItem> list = new List<OnlinePackageRepositoryItem>();
         if (File.Exists(packagesPath))
         {
            List<OnlinePackageRepositoryItem> catalogPackages = new List<OnlinePackageRepositoryItem>();
            XmlSerializer reader = new XmlSerializer(catalogPackages.GetType());
            using (StreamReader file = new StreamReader(packagesPath))
            {
               catalogPackages = (List<OnlinePackageRepositoryItem>)reader.Deserialize(file);
               foreach (OnlinePackageRepositoryItem item in catalogPackages.OrderBy(k => k.Name))
                  list.Add(item);
            }
         }
         return list;
      }

      public static void SaveRepository(List<OnlineModule> Repository, string path)
      {
         if (!path.EndsWith(@"\"))
            path = path + @"\";

         // Unlike ZipPackageCatalog, which silently returns, a missing folder throws here before
         // any file is opened.
         if (!Directory.Exists(path)) 
            throw new Exception("Repository path does not exist: " + path);

         string fileCatalogPath = path + "Catalog.XML";

         List<OnlineModule> catalogFiles = new List<OnlineModule>();
         XmlSerializer writer = new XmlSerializer(catalogFiles.GetType());
         // StreamWriter overwrites an existing Catalog.XML, so no prior delete is needed.
         using (StreamWriter file = new StreamWriter(fileCatalogPath))
         {
            writer.Serialize(file, Repository);
         }
         ZipPackageCatalog(Path.GetDirectoryName(fileCatalogPath));
      }

      private static void Unzip(string path)
      {
         string DownloadPath = Path.GetDirectoryName(path);
         if (!DownloadPath.EndsWith(@"\")) DownloadPath = DownloadPath + @"\";

         // The extension check ignores case; any other file is left untouched.
         if (path.ToUpper().EndsWith(".ZIP"))
         {
            using (ZipArchive archive = ZipFile.OpenRead(path))
            {
               foreach (ZipArchiveEntry entry in archive.Entries)
               {
                  // Files named like entries are deleted first because ExtractToDirectory without
                  // an overwrite flag fails when a target file exists; only entry.Name is used, so
                  // each entry is treated as top-level.
                  if (File.Exists(DownloadPath + entry.Name))
                  {
                     File.Delete(DownloadPath + entry.Name);
                  }
               }
            }
            ZipFile.ExtractToDirectory(path, DownloadPath);
         }

      }


   }
}
