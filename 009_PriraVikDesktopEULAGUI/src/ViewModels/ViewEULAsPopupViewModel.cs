/*
 * Backs a popup that lists every catalog EULA with its acceptance state on this machine. The popup
 * starts minimized. Restoring it to Normal, or receiving a ReloadEULAEvent, calls ReloadEULAs,
 * which shows a status dialog and queues LoadEULS on the UI dispatcher. LoadEULS builds display
 * items that all start as accepted. A second worker then finds the latest version in each group
 * that is newer than the recorded acceptance, and those items are flipped to unaccepted before
 * EULAs is assigned. ViewCommand opens an acceptance popup for the chosen entry.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.EULA.GUI.Events;
using PriraVik.Desktop.EULA.GUI.Views;
using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;

namespace PriraVik.Desktop.EULA.GUI.ViewModels
{
    public class ViewEULAsPopupViewModel : PopupViewModelBase, IViewEULAsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<Models.EULAItem> _EULAs;
        public ViewEULAsPopupViewModel(IViewEULAsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "End User License Agreements", "EULA User Interface", "EndUserLicenseAgreements", PopupWindowState.Minimized)
        {

            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // The event's string payload is ignored; ReloadEULAs takes a string only to match the
            // subscription signature.
            this._EventAggregator.GetEvent<ReloadEULAEvent>().Subscribe(ReloadEULAs);
            this.PropertyChanged += ViewEULAsPopupViewModel_PropertyChanged;
        }

        private void ViewEULAsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Normal triggers a reload, so minimizing or changes to other
            // properties do not refetch the list.
            if(e.PropertyName=="WindowState" && this.WindowState==PopupWindowState.Normal)
            {
                ReloadEULAs("");
            }
        }
        private void ReloadEULAs(string s1)
        {
            var _Sender = new BackgroundWorker();
            _Sender.WorkerReportsProgress = true;
            _Sender.WorkerSupportsCancellation = true;
            // The random job id links the opening status event to the cancel event published on
            // completion, so the same dialog is the one closed.
            var processID = Guid.NewGuid().ToString();
            var evt = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Agreements",
                Title = "Loading Agreements"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(evt);

            _Sender.DoWork += (s, args) =>
            {
                // DoWork only queues LoadEULS on the application dispatcher and then returns, so
                // LoadEULS itself runs on the UI thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    LoadEULS();
                }));

            };
            _Sender.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
            };
            _Sender.RunWorkerAsync();
        }
        private void LoadEULS()
        {
            var catalog = new EULACatalog();
            catalog.Load();

            // Entries sort by title, then newest version first, then newest publish date. Each
            // title's versions therefore appear together with the latest on top.
            var allEULAs = catalog.Eulas
                .OrderBy(k => k.Title)
                .ThenByDescending(k => k.Version)
                .ThenByDescending(k => k.PublishDate)
                .ToList();

            var myEULAs = new List<Models.EULAItem>();
            foreach (var item in allEULAs)
            {
                var newitem = new Models.EULAItem();
                // Every item starts as accepted; only the items the worker below finds pending are
                // switched to false.
                newitem.Accepted = true;
                newitem.DownloadFileName = item.DownloadFileName;
                newitem.EULAGroupID = item.EULAGroupID;
                newitem.FilePath = item.FilePath;
                newitem.PublishDate = item.PublishDate;
                newitem.Title = item.Title;
                newitem.UniqueEULAID = item.UniqueEULAID;
                newitem.Version = item.Version;
                myEULAs.Add(newitem);
            }


            var eulasNeedingAcceptance = new List<EulaItem>();
            var machineName = Environment.MachineName;
            var database = this._Container.Resolve<IEULAProvider>();

            var _Sender = new BackgroundWorker();
            _Sender.WorkerReportsProgress = true;
            _Sender.WorkerSupportsCancellation = false;

            _Sender.DoWork += (s, args) =>
            {
                var q = catalog.Eulas.GroupBy(k => k.EULAGroupID).ToList();
                foreach (var grp in q)
                {
                    // This is the same rule as the startup check. Within each EULAGroupID only the
                    // highest version counts, and it is pending when it is greater than the
                    // version this machine accepted, for example latest 4 against accepted 3.
                    var latest = grp.OrderByDescending(k => k.Version).First();
                    var agreed = database.AcceptedVersion(machineName, latest.EULAGroupID);
                    if (latest.Version > agreed)
                    {
                        eulasNeedingAcceptance.Add(latest);
                    }
                }
            };

            _Sender.RunWorkerCompleted += (s, args) =>
            {
                foreach (var ag in eulasNeedingAcceptance)
                {
                    // Pending entries are matched by UniqueEULAID, so only the newest version in
                    // each pending group shows as unaccepted. Older versions of that group keep
                    // Accepted set to true.
                    myEULAs.SingleOrDefault(k => k.UniqueEULAID == ag.UniqueEULAID).Accepted = false;
                }
                // Assigning through the property after all flags are set raises a single change
                // notification carrying the final states.
                EULAs = myEULAs;
            };


            _Sender.RunWorkerAsync();
        }
        public List<Models.EULAItem> EULAs
        {
            get { return this._EULAs; }
            set { this._EULAs = value; OnPropertyChanged("EULAs"); }
        }


        RelayCommand _ViewCommand;
        public ICommand ViewCommand
        {
            get
            {
                if (_ViewCommand == null)
                {
                    _ViewCommand = new RelayCommand((param) =>
                    {
                        // Any EulaItem works, including the list's EULAItem entries since they
                        // derive from it. Null or other parameter types do nothing, and CanExecute
                        // always returns true.
                        if (param != null && param is EulaItem)
                        {
                            var eula = (EulaItem)param;
                            var view = this._Container.Resolve<AcceptEULAPopupViewModel>();
                            view.EULA = eula;
                            view.Save = true;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                        }
                    }, (param) => { return true; });
                }
                return _ViewCommand;
            }
        }
    }
}
