/*
 * Refreshes the locally cached catalog images from every repository configured in the user's
 * settings. UpdateImages builds the repository list and compares each repository's online image
 * list with the saved list in DownloadedImages.XML in the image folder. Images that are missing,
 * unlisted or newer online are downloaded again. CatalogImages is a static helper that owns that
 * XML list, and each successful download rewrites the list through AddImage. Failures are logged
 * per repository and per file so the rest can continue, and ImageCatalogUpdatedEvent is published
 * at the end even when every repository failed.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class UpdateImageCatalogs : IUpdateImageCatalog
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public UpdateImageCatalogs(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Each repository has its own try, so a failure in one is logged and the loop moves on;
        /// the completion event is published after the loop in every case.
        /// </summary>
        public void UpdateImages()
        {
            foreach (IWebRepository r in GetRepositories())
            {
                try
                {
                    DownloadAndUpdateImages(r);
                }
                catch (Exception e)
                {
                    string emessage = "Repository level image download error:" + Environment.NewLine;
                    emessage += e.Message + Environment.NewLine;
                    emessage += "Repository: " + r.RepositoryName + Environment.NewLine;
                    _Logger.Log(emessage, "Module Manager", Priority.Medium, 567, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                }
            }
            _EventAggregator.GetEvent<ImageCatalogUpdatedEvent>().Publish("Update completed");
        }

        /// <summary>
        /// Loads the user-level repository settings and pairs each setting with every
        /// IWebRepository resolved from the container whose runtime full type name equals the
        /// setting's ProviderName. A matched instance receives the settings and is added;
        /// exceptions for a pair are ignored and that pair is skipped.
        /// </summary>
        private List<IWebRepository> GetRepositories()
        {
            List<IWebRepository> ActiveRepositories = new List<IWebRepository>();
            ModuleCatalogSettings settings = new ModuleCatalogSettings(null, _Container);
            settings.Load(SettingsImplementationLevel.User, "");
            foreach (ModuleRepositorySettingItem repo in settings.Repositories)
            {
                foreach (Object o in _Container.ResolveAll(typeof(IWebRepository)))
                {
                    try
                    {
                        if (repo.ProviderName == o.GetType().FullName)
                        {
                            IWebRepository reponew = (IWebRepository)o;
                            reponew.SetRepositorySettings(repo);
                            ActiveRepositories.Add(reponew);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return ActiveRepositories;
        }

        private void DownloadAndUpdateImages(IWebRepository repository)
        {
            try
            {
                // The saved list is read once per repository, before any of that repository's
                // downloads update it.
                List<OnlineImageItem> onlineimages = repository.GetImageList();
                List<OnlineImageItem> downloadedimages = CatalogImages.GetSavedImages();
                foreach (OnlineImageItem image in onlineimages)
                {
                    // Decision per image: no file on disk leads to a download; a file with no
                    // saved entry of the same GUID also leads to a download; a saved entry whose
                    // publish date is older than the online one leads to a download; otherwise the
                    // image is skipped.
                    if (File.Exists(Paths.ImagePath + image.FileName) == true)
                    {
                        if (downloadedimages.Where(k => k.ImageGUID == image.ImageGUID).Count() > 0 == true)
                        {
                            if (downloadedimages.Where(k => k.ImageGUID == image.ImageGUID).First().PublishDate < image.PublishDate == true)
                            {                               
                                DownloadFile(image, repository);
                            }
                        }
                        else
                        {
                            DownloadFile(image, repository);
                        }
                    }
                    else
                    {
                        DownloadFile(image, repository);
                    }
                }
            }
            catch (Exception e)
            {
                string emessage = "Image download error:" + Environment.NewLine;
                emessage += e.Message + Environment.NewLine;
                emessage += "Repository: " + repository.RepositoryName + Environment.NewLine;
                _Logger.Log(emessage, "Module Manager", Priority.Medium, 567, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Any exception, including a rejected path, is logged with the file name and only this
        /// image is skipped.
        /// </summary>
        private void DownloadFile(OnlineImageItem image, IWebRepository repository)
        {
            string filename = Paths.ImagePath + image.FileName;
            try
            {
                // The name comes from the repository's image list, so the resolved path is checked
                // before anything is deleted or written.
                if (!IsInImageFolder(filename))
                {
                    throw new InvalidOperationException("Image file name is outside the image folder.");
                }
                // The old file is deleted first, and a delete that fails is ignored.
                CatalogImages.TryDeleteFile(filename);
                // The settings path, not the image path, is passed as the target argument of the
                // repository's Download call.
                repository.Download(image, Paths.SettingsPath);
                FileIOSecurity.AdjustReadWriteFile(filename);
                // The image is recorded in the saved list only after the download and permission
                // steps return without throwing.
                CatalogImages.AddImage(image, _Logger);
            }
            catch (Exception e)
            {
                string emessage = "Image download error:" + Environment.NewLine;
                emessage += e.Message + Environment.NewLine;
                emessage += "Repository: " + repository.RepositoryName + Environment.NewLine;
                emessage += "File: " + filename + Environment.NewLine;
                _Logger.Log(emessage, "Module Manager", Priority.Medium, 567, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }

        /// <summary>
        /// The base is the full image path, or the current directory with one trailing separator
        /// when ImagePath is empty. With an ImagePath of C:\img\, a name of ..\x.png resolves to
        /// C:\x.png and fails the prefix test. A name that resolves to the folder itself fails the
        /// length test.
        /// </summary>
        private static bool IsInImageFolder(string filename)
        {
            string basePath = string.IsNullOrEmpty(Paths.ImagePath)
                ? Directory.GetCurrentDirectory().TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar
                : Path.GetFullPath(Paths.ImagePath);
            string fullPath = Path.GetFullPath(filename);
            return fullPath.Length > basePath.Length && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class UpdateAllRepositoryImages
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        private UpdateAllRepositoryImages(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }

        private void UpdateAllImages()
        {
            try
            {
                foreach (IWebRepository r in PriraVik.Client.Infrastructure.ModuleRepository.ActiveModuleRepository.GetRepositories(_Container))
                {
                    UpdateSingleRepository(r);
                }
            }
            catch (Exception)
            {
            }
        }

        private void UpdateSingleRepository(IWebRepository r)
        {
        }
    }

    /// <summary>
    /// Keeps the list of downloaded images as an XML-serialized List&lt;OnlineImageItem&gt; beside
    /// the images themselves.
    /// </summary>
    public static class CatalogImages
    {
        /// <summary>
        /// Returns an empty list when the file is missing or cannot be read or deserialized, so
        /// callers treat a damaged list as "nothing downloaded".
        /// </summary>
        public static List<OnlineImageItem> GetSavedImages()
        {
            List<OnlineImageItem> items = new List<OnlineImageItem>();
            try
            {
                if (File.Exists(_savedImageList) == true)
                {
                    using (StreamReader sr = new StreamReader(_savedImageList))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(items.GetType());
                        items = (List<OnlineImageItem>)serializer.Deserialize(sr);
                    }
                }
            }
            catch (Exception)
            {
            }
            return items;
        }

        /// <summary>
        /// Recomputed on every access, so it follows any change to Paths.ImagePath.
        /// </summary>
        private static string _savedImageList
        {
            get
            {
                return Paths.ImagePath + "DownloadedImages.XML";
            }
        }

        /// <summary>
        /// Overwrites the whole file. If the first attempt throws, it waits 5 ms and tries once
        /// more, and a second failure propagates to the caller.
        /// </summary>
        public static void SaveImageList(List<OnlineImageItem> Images)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(_savedImageList))
                {
                    System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(Images.GetType());
                    writer.Serialize(sw, Images);
                    FileIOSecurity.AdjustReadWriteFile(_savedImageList);
                }
            }
            catch (Exception)
            {
                System.Threading.Thread.Sleep(5);
                using (StreamWriter sw = new StreamWriter(_savedImageList))
                {
                    System.Xml.Serialization.XmlSerializer writer = new System.Xml.Serialization.XmlSerializer(Images.GetType());
                    writer.Serialize(sw, Images);
                    FileIOSecurity.AdjustReadWriteFile(_savedImageList);
                }
            }
        }

        /// <summary>
        /// Does nothing when the file is absent and ignores delete failures.
        /// </summary>
        public static void TryDeleteFile(string file)
        {
            if (File.Exists(file) == true)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Removes every saved entry with the same GUID before adding the new item, so after saving
        /// the list holds exactly one entry for that image. Errors are logged only when a logger is
        /// supplied.
        /// </summary>
        public static void AddImage(OnlineImageItem m, ILogger _Logger)
        {
            try
            {
                List<OnlineImageItem> Images = GetSavedImages();
                if (Images.Where(k => k.ImageGUID == m.ImageGUID).Count() < 1)
                {
                    Images.Add(m);
                    SaveImageList(Images);
                }
                else
                {
                    Images.RemoveAll(k => k.ImageGUID == m.ImageGUID);
                    Images.Add(m);
                    SaveImageList(Images);
                }
            }
            catch (Exception e)
            {
                if (_Logger != null)
                {
                    string emessage = "Save Image repository error:" + Environment.NewLine;
                    emessage += e.Message + Environment.NewLine;
                    _Logger.Log(emessage, "Module Manager", Priority.Medium, 567, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                }
            }
        }
    }
}
