/*
 * Shows the candidate addresses from an address check and reports the user's choice. The
 * constructor copies the candidates from args.Results into Addresses. AddresSelectedCommand stores
 * the result of CloneObect on the chosen one in that same args object, closes the window and
 * publishes CheckAddressSelected with it. CancelCommand only closes the window and publishes
 * nothing.
 */
namespace PriraVik.Desktop.Client.ViewModels
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.ViewModel;
    using Unity;
    using PriraVik.Client.Infrastructure.Services;
    
    public class AddressVerificationViewModel : BaseSubScreenViewModel, IDisposable
    {
        IEventAggregator _eventAggregator;
        ILogger _logger;
        IUnityContainer _container;
        /// <summary>
        /// The event arguments this screen was opened with; the select command writes
        /// SelectedAddress into this object and publishes it, so replacing Args changes what is
        /// sent.
        /// </summary>
        CheckAddressEventArgs _args;
        private ObservableCollection<AddressVerificationAddress> _Addresses;
        private RelayCommand _CancelCommand;
        private RelayCommand _AddresSelectedCommand;
        public CheckAddressEventArgs Args
        {
            get
            {
                return _args;
            }
            set
            {
                _args = value;
                OnPropertyChanged("Args");
            }
        }
        public ObservableCollection<AddressVerificationAddress> Addresses
        {
            get
            {
                return _Addresses;
            }
            set
            {
                _Addresses = value;
                OnPropertyChanged("Addresses");
            }
        }
        /// <summary>
        /// args must not be null because Results is read from it; a null Results or
        /// Results.Addresses leaves Addresses empty.
        /// </summary>
        public AddressVerificationViewModel(IUnityContainer container, IEventAggregator eventAggregator, ILogger logger, CheckAddressEventArgs args)
        {
            Addresses = new ObservableCollection<AddressVerificationAddress>();
            this._container = container;
            this._eventAggregator = eventAggregator;
            this._logger = logger;
            this._args = args;
            ViewName = "Address Verification";
            if (args.Results != null && args.Results.Addresses != null)
            {
                foreach (AddressVerificationAddress a in args.Results.Addresses)
                    Addresses.Add(a);
            }
        }
        /// <summary>
        /// Clears and drops the candidate list; Args is kept.
        /// </summary>
        public void Dispose()
        {
            if (Addresses != null)
                Addresses.Clear();
            Addresses = null;
        }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Any exception from closing is swallowed, so Cancel never shows an error.
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            this.WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception)
                        {
                        }

                    }, param => true);
                }
                return _CancelCommand;
            }
        }
        public ICommand AddresSelectedCommand
        {
            get
            {
                if (_AddresSelectedCommand == null)
                {
                    _AddresSelectedCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // A parameter of any other type does nothing.
                            if (param is AddressVerificationAddress)
                            {
                                this._args.SelectedAddress = ((AddressVerificationAddress)param).CloneObect();
                                // The window closes before publishing, so if Publish throws, the
                                // window is already closed when the error message below is shown.
                                this.WindowState = PopupWindowState.Closed;
                                this._eventAggregator.GetEvent<CheckAddressSelected>().Publish(this._args);
                            }
                        }
                        catch (Exception e)
                        {
                            // Any failure while storing, closing or publishing is shown to the
                            // user with the exception text instead of propagating out of the
                            // command.
                            Message m = new Message();
                            m.Title = "Address Selection Error";
                            m.MessageContents = e.Message.ToString();
                            this._eventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        } 
                    }, param => true);
                }
                return _AddresSelectedCommand;
            }
        }
    }
}
