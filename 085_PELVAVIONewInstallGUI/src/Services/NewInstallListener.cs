/*
 * Reacts to NewInstallEvent by asking for the install wizard's main view model to be opened when
 * account setup has not finished. The constructor subscribes ListenForNewInstall. Each event loads
 * InstallerStatus and, unless the DownloadComplete flag is recorded in the new-install config
 * file, publishes OpenModuleEvent carrying IMainViewModel's type name.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Exceptions;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows;
using PELVAVIO.NewInstall.GUI.Models;
using PELVAVIO.NewInstall.GUI.ViewModels;

namespace PELVAVIO.NewInstall.GUI.Services
{
    public class NewInstallListener : INewInstallListener
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public NewInstallListener(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Held strongly, as 018's listener is: each module's listener answers, whichever the
            // container keeps. The handler receives the event's string payload but never reads it.
            this._EventAggregator.GetEvent<NewInstallEvent>().Subscribe(s => ListenForNewInstall(s), true);
        }

        public void ListenForNewInstall(string s)
        {
            // A fresh InstallerStatus is loaded on each event, so the check uses the current saved
            // status rather than a value captured at construction.
            InstallerStatus istat = new InstallerStatus();
            istat.Load();

            // When Accounts is true, the handler publishes nothing.
            if (!istat.Accounts)
            {
                // Account setup is incomplete but the download has been flagged complete, so the
                // handler returns without publishing OpenModuleEvent.
                if (Constants.FlagExists(Constants.DownloadComplete))
                {
                    return;
                }

                // this is not done so push back installer
                _EventAggregator.GetEvent<OpenModuleEvent>().Publish(new OpenCloseModulePayload { FullTypeName = typeof(IMainViewModel).ToString() });
            }
        }
    }

}
