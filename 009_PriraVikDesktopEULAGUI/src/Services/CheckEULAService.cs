/*
 * Works out on a background thread which EULAs this machine still has to accept, then opens one
 * acceptance popup per pending EULA through the event aggregator. The worker fills
 * eulasNeedingAcceptance and may clear show. The completion handler reads both, which works
 * because RunWorkerCompleted runs only after DoWork has returned. If a MassInstall.txt file exists
 * in the settings folder, pending EULAs are recorded as accepted without any popups.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.EULA.GUI.ViewModels;
using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace PriraVik.Desktop.EULA.GUI.Services
{
    public class CheckEULAService : ICheckEULA
    {
        private IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public CheckEULAService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {

            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }
        public void CheckEULAStatus()
        {
            var catalog = new EULACatalog();
            catalog.Load();


            var eulasNeedingAcceptance = new List<EulaItem>();
            var machineName = Environment.MachineName;
            var database = this._Container.Resolve<IEULAProvider>();
            bool show = true;

            var _Sender = new BackgroundWorker();
            _Sender.WorkerReportsProgress = true;
            _Sender.WorkerSupportsCancellation = false;

            _Sender.DoWork += (s, args) =>
            {
                // EULAs are grouped by EULAGroupID, and only the highest version in each group is
                // compared with the version this machine accepted. For a group with versions 1, 2
                // and 3 where 2 was accepted, version 3 is added because 3 > 2. If 3 was accepted,
                // nothing is added.
                var q = catalog.Eulas.GroupBy(k => k.EULAGroupID).ToList();
                foreach (var grp in q)
                {
                    var latest = grp.OrderByDescending(k => k.Version).First();
                    var agreed = database.AcceptedVersion(machineName, latest.EULAGroupID);
                    if (latest.Version > agreed)
                    {
                        eulasNeedingAcceptance.Add(latest);
                    }
                }


                // When the mass-install marker file exists, every pending EULA is stored as
                // accepted for this machine with the current time. Any exception from the inserts
                // is swallowed.
                var massinistallfile = Paths.SettingsPath + "\\MassInstall.txt";
                if (eulasNeedingAcceptance.Count > 0 && File.Exists(massinistallfile))
                {
                    try
                    {
                        foreach (var item in eulasNeedingAcceptance)
                        {
                            database.Insert(new AcceptedEULA() { AcceptedDate = DateTime.Now, EULAGroupID = item.EULAGroupID, EULAID = item.UniqueEULAID, MachineName = machineName, Title = item.Title, Version = item.Version });
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Popups are suppressed whenever the marker file exists and something was
                    // pending, whether or not the inserts succeeded.
                    show = false;
                }

            };

            // Runs after the worker finishes; each pending EULA gets its own freshly resolved
            // popup view model, published through OpenPopupWindow.
            _Sender.RunWorkerCompleted += (s, args) =>
            {
                if (show)
                {
                    foreach (var ag in eulasNeedingAcceptance)
                    {
                        var view = this._Container.Resolve<AcceptEULAPopupViewModel>();
                        view.EULA = ag;
                        this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                    }
                }
            };

            _Sender.RunWorkerAsync();
        }

    }
}
