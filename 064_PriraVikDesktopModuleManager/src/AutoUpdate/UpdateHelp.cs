/*
 * Brings locally installed help files up to the versions offered by the online repository. Update
 * loads the local help catalog and fetches the online help list. It then walks each IHelpFile
 * registered in the Unity container, matching it by help file ID against both lists. A help file
 * is downloaded when the online version is newer than its catalog entry, or when the catalog has
 * no entry but the repository offers one. Errors are caught per help file, so one bad download
 * does not stop the rest, and each error is written to both the module install log and the logger.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;

namespace PriraVik.Desktop.ModuleManager.AutoUpdate
{
    public class UpdateHelp : IUpdateHelp
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IWebRepository OnlineRepository;

        public UpdateHelp(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // Resolved once at construction; every Update on this instance uses the same
            // repository.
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
                int helpCount = 1; // for debugging purposes... 

                var HelpCatalog = new PriraVik.Client.Infrastructure.Help.HelpFileCatalog();
                HelpCatalog.Load();

                var list = OnlineRepository.GetHelpList();

                // Unity's ResolveAll returns the named registrations of IHelpFile; each one is
                // checked as a candidate for install or update.
                var hdls = _Container.ResolveAll<IHelpFile>();
                if (hdls != null)
                {
                    foreach (var hf in hdls)
                    {
                        try
                        {
                            if (HelpCatalog.Catalog.Count(k => k.ModuleHelpFileID == hf.HelpFileID) > 0)
                            {
                                var v = HelpCatalog.Catalog.First(k => k.ModuleHelpFileID == hf.HelpFileID).Version;
                                if (list.Count(k => k.ModuleID == hf.HelpFileID) > 0)
                                {
                                    var help = list.First(k => k.ModuleID == hf.HelpFileID);
                                    // Only a strictly newer online version triggers a download:
                                    // catalog version 3 against online 4 downloads, while 4
                                    // against 4 does nothing.
                                    if (v < help.Version)
                                    {
                                        InstallHelp.DownloadHelp(help, OnlineRepository);
                                    }
                                }
                            }
                            else if (list.Count(k => k.ModuleID == hf.HelpFileID) > 0)
                            {
                                // No local catalog entry means the help file is not installed yet,
                                // so the online entry is downloaded whatever its version.
                                InstallHelp.DownloadHelp(list.First(k => k.ModuleID == hf.HelpFileID), OnlineRepository);
                            }
                            helpCount++;
                        }
                        catch (Exception e)
                        {
                            // This catch logs the failure and lets the loop continue with the next
                            // help file.
                            string msg = "ERROR: help install error: " + e.Message;
                            InstallModule2.LogModuleInstall(msg);
                            LogItem(msg, Priority.High, TraceEventType.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "ERROR: help install error: " + e.Message;
                InstallModule2.LogModuleInstall(msg);
                LogItem(msg, Priority.High, TraceEventType.Error);
            }
        }
    }
}
