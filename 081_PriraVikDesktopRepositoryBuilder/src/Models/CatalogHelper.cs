/*
 * Reads and writes two XML catalogs in a repository folder, and bundles whichever of them exist
 * into ModuleCatalog.ZIP. Catalog.XML holds OnlineModule entries and PackageCatalog.XML holds
 * OnlinePackageRepositoryItem entries. Each save method serializes its list with XmlSerializer and
 * then rebuilds the zip, so after either save the archive holds the current copy of both catalogs.
 * The load methods return an empty list when their file is missing and otherwise return the
 * entries sorted by name. Every path is built by appending a backslash when absent and then
 * concatenating fixed file names.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Linq;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public static class CatalogHelper
    {
        /// <summary>
        /// Returns without doing anything when the folder does not exist. Otherwise any old zip is
        /// deleted and a new one is created holding only the catalog files that exist, so the
        /// archive is empty when neither exists.
        /// </summary>
        public static void ZipPackageCatalog(string path)
        {
            if (!Directory.Exists(path)) return;

            // With the trailing backslash in place, the fixed names can be appended directly; for
            // example "C:\Repo" yields "C:\Repo\Catalog.XML".
            if (!path.EndsWith(@"\"))
                path += @"\";

            string catalogFile = path + "Catalog.XML";
            string packageFile = path + "PackageCatalog.XML";
            string zipFile = path + "ModuleCatalog.ZIP";

            if (File.Exists(zipFile))
                File.Delete(zipFile);

            // Disposing the archive at the end of the using block finishes the zip and closes the
            // stream opened by File.Open.
            using (var catalogZip = new ZipArchive(File.Open(zipFile, FileMode.Create), ZipArchiveMode.Create))
            {
                if (File.Exists(catalogFile))

                    catalogZip.CreateEntryFromFile(catalogFile, Path.GetFileName(catalogFile));

                if (File.Exists(packageFile))
                    catalogZip.CreateEntryFromFile(packageFile, Path.GetFileName(packageFile));
            }
        }

        /// <summary>
        /// Replaces PackageCatalog.XML with the given list. The normalized path "C:\Repo\" passed
        /// through Path.GetDirectoryName gives "C:\Repo", so the zip is rebuilt in the same folder.
        /// </summary>
        public static void SavePackagesRepository(List<OnlinePackageRepositoryItem> repository, string path)
        {
            if (!path.EndsWith(@"\"))
                path += @"\";

            string catalogFile = path + "PackageCatalog.XML";

            if (File.Exists(catalogFile))
                File.Delete(catalogFile);

            // The serializer's type is taken from the runtime type of the argument.
            XmlSerializer xmlSerializer = new XmlSerializer(repository.GetType());
            using (TextWriter writer = new StreamWriter(catalogFile))
            {
                xmlSerializer.Serialize(writer, repository);
            }

            ZipPackageCatalog(Path.GetDirectoryName(path));
        }

        /// <summary>
        /// Missing Catalog.XML yields an empty list rather than null, so callers can bind to the
        /// result directly.
        /// </summary>
        public static List<OnlineModule> LoadRepository(string path)
        {
            if (!path.EndsWith(@"\"))
                path += @"\";
            string catalogFile = path + "Catalog.XML";
            string packageFile = path + "PackageCatalog.XML";

            var mrepository = new List<OnlineModule>();

            if (File.Exists(catalogFile))
            {
                var repository = new List<OnlineModule>();

                XmlSerializer xmlSerializer = new XmlSerializer(repository.GetType());
                using (var reader = new StreamReader(catalogFile))
                {
                    // OrderBy is a stable sort, so modules with equal ModuleName keep their order
                    // from the file.
                    foreach (var repItem in ((List<OnlineModule>)xmlSerializer.Deserialize(reader)).OrderBy(k => k.ModuleName))
                    {
                        mrepository.Add(repItem);
                    }
                }
            }

            return mrepository;
        }

        /// <summary>
        /// Same pattern as LoadRepository, reading PackageCatalog.XML and sorting by Name.
        /// </summary>
        public static List<OnlinePackageRepositoryItem> LoadPackages(string path)
        {
            if (!path.EndsWith(@"\"))
                path += @"\";
            string catalogFile = path + "Catalog.XML";
            string packageFile = path + "PackageCatalog.XML";

            var mrepository = new List<OnlinePackageRepositoryItem>();

            if (File.Exists(packageFile))
            {
                var repository = new List<OnlinePackageRepositoryItem>();

                XmlSerializer xmlSerializer = new XmlSerializer(repository.GetType());
                using (var reader = new StreamReader(packageFile))
                {
                    foreach (var repItem in ((List<OnlinePackageRepositoryItem>)xmlSerializer.Deserialize(reader)).OrderBy(k => k.Name))
                    {
                        mrepository.Add(repItem);
                    }
                }
            }

            return mrepository;
        }

        /// <summary>
        /// Unlike SavePackagesRepository, this throws when the folder is missing. StreamWriter
        /// truncates an existing Catalog.XML, so no delete step is needed.
        /// </summary>
        public static void SaveRepository(List<OnlineModule> Repository, string path)
        {
            if (!path.EndsWith(@"\"))
                path += @"\";

            if (!Directory.Exists(path))
                throw new System.Exception("Repository path does not exist: " + path);

            string catalogFile = path + "Catalog.XML";

            var repository = new List<OnlineModule>();

            XmlSerializer xmlSerializer = new XmlSerializer(repository.GetType());
            using (TextWriter writer = new StreamWriter(catalogFile))
            {
                xmlSerializer.Serialize(writer, Repository);
            }

            // GetDirectoryName of the full catalog file path gives back the repository folder.
            ZipPackageCatalog(Path.GetDirectoryName(catalogFile));
        }

        /// <summary>
        /// Extracts only when the name ends in ".ZIP", compared case-insensitively through ToUpper.
        /// Files in the zip's folder that match an entry's Name are deleted first, because
        /// ExtractToDirectory without an overwrite flag throws when a target file already exists.
        /// </summary>
        static void Unzip(string path)
        {
            string pathFolderName = Path.GetDirectoryName(path);
            if (!pathFolderName.EndsWith(@"\"))
                pathFolderName += @"\";

            if (path.ToUpper().EndsWith(".ZIP"))
            {
                using (ZipArchive archive = ZipFile.OpenRead(path)) {
                    foreach (var ent in archive.Entries)
                    {
                        if (File.Exists(pathFolderName + ent.Name))
                            File.Delete(pathFolderName + ent.Name);
                    }
                }

                ZipFile.ExtractToDirectory(path, pathFolderName);
            }
        }
    }
}
