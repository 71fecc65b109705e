/*
 * Backs a popup where the user picks a carrier and a sender account to close shipping for, then
 * publishes that choice as a CloseShippingEvent. Senders starts with a synthetic entry held in
 * _All that stands for every account. The user's senders follow it, loaded on a background worker.
 * ContinueCommand compares the selection with _All by reference: picking it sets AllAccounts on
 * the payload, and any other pick passes the Sender itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Shipping.Events;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class CloseViewModel : PopupViewModelBase, ICloseViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        public CloseViewModel(ICloseView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Close", "Shipping", "Close", PopupWindowState.Hide)
        {
            _EventAggregator = eventAggregator; _container = container; _logger = logger; _securityRegistry = securityRegistry;
            // The carrier selection defaults to CloseCarriers.All.
            SelectedCarrier = CloseCarriers.All;
            // _All is not a real account: it has a null DatabaseID and display text only.
            // ContinueCommand matches it by reference, so this one instance must be the one placed
            // in Senders.
            _All = new Sender();
            _All.DatabaseID = null;
            _All.Company = "All Companies";
            _All.Contact = "All Contacts";
            _All.Name = "All Accounts";
            _All.Country = "All Countries";
            _All.Address1 = "All Addresses";
            _All.Address2 = "";
            _All.AccountNumber = "All Accounts";
            LoadSenders();
        }
        private void LoadSenders()
        {
            try
            {
                // The collection is reused and cleared rather than replaced. Adding _All first
                // makes it index 0 before any loaded senders arrive.
                if (Senders == null)
                    Senders = new ObservableCollection<Sender>();
                Senders.Clear();
                Senders.Add(_All);
                IUser user = _container.Resolve<IUser>();
                int? UserId = null;
                List<int> Groups = new List<int>();
                // An unauthenticated user leaves UserId null and Groups empty; only groups that
                // have an id are passed to the provider.
                if (user.IsAuthenticated)
                {
                    foreach (var group in user.Groups)
                        if (group.GroupId.HasValue)
                            Groups.Add(group.GroupId.Value);
                    UserId = user.UserId;
                }
                // The provider call runs in DoWork, off the calling thread. BackgroundWorker
                // raises RunWorkerCompleted on the starting thread's synchronization context, so
                // in WPF Senders is changed only on the UI thread.
                var backgroundWorker = new BackgroundWorker();
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.WorkerSupportsCancellation = false;
                ISenderProvider dp = _container.Resolve<ISenderProvider>();
                List<Sender> senders = new List<Sender>();
                backgroundWorker.DoWork += (s, args) =>
                {
                    // When dp is null, senders stays an empty list and only _All is offered.
                    if (dp != null)
                        senders = dp.Get(UserId, Groups, true);
                };
                backgroundWorker.RunWorkerCompleted += (s, args) =>
                {
                    // Senders are added sorted by Name, and those marked ReturnAddressOnly are
                    // left out.
                    foreach (var sender in senders.OrderBy(k => k.Name))
                    {
                        if (!sender.ReturnAddressOnly)
                            Senders.Add(sender);
                    }
                    ICurrentSender currentSenderService = _container.Resolve<ICurrentSender>();
                    // Index 0 is _All, so the default selection is all accounts, whatever the load
                    // returned.
                    SelectedSender = Senders[0];
                };
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception)
            { }
        }
        private ObservableCollection<Sender> _Senders;
        public ObservableCollection<Sender> Senders
        {
            get
            {
                return _Senders;
            }
            set
            {
                _Senders = value;
                OnPropertyChanged("Senders");
            }
        }

        private CloseCarriers _SelectedCarrier;
        public CloseCarriers SelectedCarrier
        {
            get
            {
                return _SelectedCarrier;
            }
            set
            {
                _SelectedCarrier = value;
                OnPropertyChanged("SelectedCarrier");
            }
        }

        private Sender _SelectedSender;
        public Sender SelectedSender
        {
            get
            {
                return _SelectedSender;
            }
            set
            {
                _SelectedSender = value;
                OnPropertyChanged("SelectedSender");
            }
        }
        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param => { this.WindowState = PopupWindowState.Hide; }, param => true);
                return _CancelCommand;
            }
        }
        RelayCommand _ContinueCommand;
        public ICommand ContinueCommand
        {
            get
            {
                if (_ContinueCommand == null)
                    _ContinueCommand = new RelayCommand(param =>
                    {
                        CloseShippingPayload payload = new CloseShippingPayload();
                        payload.Carrier = _SelectedCarrier;
                        // A reference match sets AllAccounts and leaves payload.Sender at its
                        // default; any other pick passes the chosen Sender. The popup hides after
                        // publishing.
                        if (SelectedSender == _All)
                            payload.AllAccounts = true;
                        else
                            payload.Sender = SelectedSender;
                        _EventAggregator.GetEvent<CloseShippingEvent>().Publish(payload);
                        this.WindowState = PopupWindowState.Hide;
                    }, param => true);
                return _ContinueCommand;
            }
        }
        private Sender _All;
    }
}
