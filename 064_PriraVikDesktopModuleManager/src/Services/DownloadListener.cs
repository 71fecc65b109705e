/*
 * Turns module-download events into an install popup. The constructor subscribes Download to
 * single-module requests and DownloadModules to multi-module requests. Both handlers fetch the
 * current repository's module list through DownloadModuleList, match the requested IDs against it,
 * and configure a ShellModuleUpdatePopupViewModel that is published through OpenPopupWindow. Any
 * failure on the way is thrown as an exception whose text becomes the body of a "Download Error"
 * message, so the user sees either the popup or an error, never both.
 */
using PriraVik.Client.Adapters.ModuleService;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Window_Components.GenericMessagePopup;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.ModuleManager.Services
{
    public class DownloadListener : IDownloadListener
    {
        private IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public DownloadListener(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Subscribing here means the handlers start receiving events as soon as the container
            // builds this listener.
            _EventAggregator.GetEvent<DownloadModuleEvent>().Subscribe(Download);
            _EventAggregator.GetEvent<DownloadModulesEvent>().Subscribe(DownloadModules);

        }

        /// <summary>
        /// Opens one install popup for several modules. Every requested ID must exist in the
        /// library and have at least one version. The first ID that fails either check aborts the
        /// whole request, so the popup never opens with a partial list.
        /// </summary>
        private void DownloadModules(DownloadModulesPayload p)
        {
            try
            {
                var onlineModules = DownloadModuleList();
                if (onlineModules == null)
                {
                    throw new Exception("Unable to download online module library.  Please try again later.");
                }
                List<OnlineModule> moduleList = new List<OnlineModule>();
                // If the same ID appears twice in ModuleGroups, the module is added twice.
                foreach (var id in p.ModuleGroups)
                {
                    if (onlineModules.Count(k => k.ModuleID == id) > 0)
                    {
                        // This can't return null, because the Count check above has already found
                        // a match.
                        var downloadItem = onlineModules.FirstOrDefault(k => k.ModuleID == id);
                        if (downloadItem.Versions.Count > 0)
                        {
                            moduleList.Add(downloadItem);
                        }
                        else
                        {
                            throw new Exception("There are no active versions of: `" + downloadItem.ModuleName + "` on the server.");
                        }
                    }
                    else
                    {
                        throw new Exception("Unable to locate the module in the module library with the associated module ID.");
                    }
                }
                ShellModuleUpdatePopupViewModel vm = _Container.Resolve<ShellModuleUpdatePopupViewModel>();
                // The popup is switched to multiple-item mode: SingleDownloadItem is cleared and
                // the list is passed in MultipleItemsToDownload.
                vm.RestartAfterInstall = true;
                vm.SingleInstall = false;
                vm.SingleDownloadItem = null;

                vm.MultipleItemsToDownload = moduleList;

                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            }
            catch (Exception ex)
            {
                // The exception text becomes the user-facing message, so the thrown messages in
                // the try block are written for end users.
                Message MSG = new Message();
                MSG.Title = "Download Error";
                MSG.MessageContents = ex.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(MSG);
            }
        }

        /// <summary>
        /// Handles a single-module request the same way: look up PackageGroupID in the fresh module
        /// list and open the popup with that one module as SingleDownloadItem.
        /// </summary>
        private void Download(DownloadModulePayload p)
        {
            try
            {
                List<OnlineModule> onlineModules = DownloadModuleList();
                if(onlineModules == null)
                {
                    throw new Exception("Unable to download online module library.  Please try again later.");
                }
                if (onlineModules.Count(k => k.ModuleID == p.PackageGroupID) > 0)
                {
                    ShellModuleUpdatePopupViewModel vm = _Container.Resolve<ShellModuleUpdatePopupViewModel>();
                    vm.RestartAfterInstall = true;
                    vm.SingleDownloadItem = onlineModules.FirstOrDefault(k => k.ModuleID == p.PackageGroupID);

                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                }
                else
                {
                    throw new Exception("Unable to locate the module in the module library with the associated module ID.");
                }
            }
            catch (Exception ex)
            {
                Message MSG = new Message();
                MSG.Title = "Download Error";
                MSG.MessageContents = ex.Message;
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(MSG);
            }
        }

        /// <summary>
        /// Fetches the module list from whichever repository is currently active, then reorders
        /// each module's versions from newest to oldest. Callers can therefore treat Versions[0] as
        /// the latest version; for example, versions 1.2, 2.0 and 1.9 become 2.0, 1.9, 1.2.
        /// </summary>
        private List<OnlineModule> DownloadModuleList()
        {
            var CurrentOnLineRepository = ActiveModuleRepository.GetCurrentRepository(_Container);
            List<OnlineModule> result = new List<OnlineModule>();
            result = CurrentOnLineRepository.GetModuleList();
            foreach (var module in result)
            {
                module.Versions = module.Versions.OrderByDescending(k => k.Version).ToList();
            }
            return result;

        }
    }
}
