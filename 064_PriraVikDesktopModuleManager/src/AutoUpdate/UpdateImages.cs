/*
 * Keeps local images in step with the online repository and records what is held in an XML
 * catalog. Update reads the previous catalog and asks the repository for its image list. It
 * downloads each image that is new or has a later publish date than the local record, then
 * rewrites the catalog from the online list. Images whose download throws are left out of the new
 * catalog. Any other error ends the run and is logged at high priority.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public class UpdateImages : IUpdateImages
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IWebRepository OnlineRepository;

        public UpdateImages(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            OnlineRepository = ActiveModuleRepository.GetCurrentRepository(_Container);
        }

        private void LogItem(string msg, Priority priority = Priority.Low, TraceEventType traceType = TraceEventType.Information)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(msg, "Module Manager", priority, 0, traceType);
                }
            }
        }

        public void Update()
        {
            try
            {
                if (_Container == null)
                {
                    return;
                }

                // The catalog lives in an Images folder under the settings path, which is created
                // on first run so the catalog write below has a folder to go into.
                string ipath = Paths.SettingsPath + "\\Images\\";
                string icat = ipath + "ImageCatalog.xml";

                if (!Directory.Exists(ipath))
                {
                    Directory.CreateDirectory(ipath);
                }

                List<OnlineImageItem> list = new List<OnlineImageItem>();
                if (File.Exists(ipath + "ImageCatalog.xml"))
                {
                    // A catalog that cannot be read is ignored, which leaves the list empty, so
                    // every online image is treated as new and downloaded.
                    try
                    {
                        using (StreamReader mycat = new StreamReader(icat))
                        {
                            var serializer = new System.Xml.Serialization.XmlSerializer(list.GetType());
                            list = (List<OnlineImageItem>)serializer.Deserialize(mycat);
                        }
                    }
                    catch (Exception)
                    { }
                }

                var missingFiles = OnlineRepository.GetImageList();
                List<OnlineImageItem> failedFiles = new List<OnlineImageItem>();
                foreach (var image in missingFiles)
                {
                    try
                    {
                        // compare create dates.... if the local item is older, delete it and replace
                        bool DownloadFile = true;

                        // With no local record for this GUID, the image is downloaded. With
                        // records, each matching record is compared in turn and the last one
                        // decides: an earlier local publish date downloads, while an equal or
                        // later one skips.
                        if (list.Count(k => k.ImageGUID == image.ImageGUID) > 0)
                        {
                            foreach (var i in list.Where(k => k.ImageGUID == image.ImageGUID))
                            {
                                if (i.PublishDate < image.PublishDate)
                                    DownloadFile = true;
                                else
                                    DownloadFile = false;
                            }
                        }

                        // The download target is the settings path itself, not the Images folder;
                        // where the file lands below it is left to the repository.
                        if (DownloadFile)
                            OnlineRepository.Download(image, Paths.SettingsPath);
                    }
                    catch (Exception)
                    {
                        // A failed image is remembered so it can be kept out of the rewritten
                        // catalog, and the loop moves on to the next image.
                        failedFiles.Add(image);
                        continue;
                    }
                }

                if (File.Exists(icat))
                {
                    // The old catalog is removed before writing, so if the write below fails, the
                    // next run finds no usable catalog and downloads every image again.
                    File.Delete(icat);
                }

                // Writes the online list, leaving out images whose download failed. The next
                // run then downloads those images again.
                using (StreamWriter ioc = new StreamWriter(icat))
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(list.GetType());
                    serializer.Serialize(ioc, missingFiles.Where(k => !failedFiles.Contains(k)).ToList());
                }
                // Runs after the writer is closed, so the access adjustment applies to the
                // finished catalog file.
                FileIOSecurity.AdjustReadWriteFile(icat);
            }
            catch (Exception x)
            {
                LogItem("Image Download Error: " + x.Message, Priority.High, TraceEventType.Error);
            }
        }
    }
}
