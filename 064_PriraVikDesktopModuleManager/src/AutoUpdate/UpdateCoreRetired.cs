/*
 * Records which core libraries the online repository marks as retired. Update fetches the core
 * library list from the repository looked up at construction. It always removes the previous
 * uninstall list file. It writes a fresh XML list only when at least one entry is retired, so a
 * missing file means nothing is queued for uninstall. Any exception in the run is caught and sent
 * to the logger at high priority.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Windows;

namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public class UpdateCoreRetired : IUpdateCoreRetired
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IWebRepository OnlineRepository;

        public UpdateCoreRetired(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // The repository is looked up once here and reused by every Update call on this
            // instance.
            OnlineRepository = ActiveModuleRepository.GetCurrentRepository(_Container);
        }

        /// <summary>
        /// Drops the message silently when no logger was supplied or the logger reports logging as
        /// disabled; otherwise it logs under the "Module Manager" category with event id 0.
        /// </summary>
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

                var list = OnlineRepository.GetCoreLibraryList();
                if(File.Exists(Paths.UninstallCoreLibraryPath))
                {
                    // Deleting first means a run that finds no retired entries leaves no file
                    // behind, instead of the previous run's list.
                    File.Delete(Paths.UninstallCoreLibraryPath);
                }
                if(list.Count(k=>k.Retired) > 0)
                {
                    var rpkgs = list.Where(k => k.Retired).ToList();
                    using (StreamWriter w = new StreamWriter(Paths.UninstallCoreLibraryPath))
                    {
                        // The serializer is built from the runtime type of the filtered list, so
                        // the file holds exactly the retired entries selected above.
                        var serializer = new XmlSerializer(rpkgs.GetType());
                        serializer.Serialize(w, rpkgs);
                    }
                    FileIOSecurity.AdjustReadWriteFile(Paths.UninstallCoreLibraryPath);
                }
            }
            catch (Exception x)
            {
                LogItem("Image Download Error: " + x.Message, Priority.High, TraceEventType.Error);
            }
        }
    }
}
