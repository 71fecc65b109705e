/*
 * Backs the popup that warns of possible LTL freight capacity load charges and asks whether to
 * view rates anyway. The caller fills in the three message texts and CalledFrom before showing it.
 * SeeRatesCommand and CancelCommand both publish CapacityLoadViewRatesConfirmationEvent; they
 * differ only in AreRatesViewable, and both echo CalledFrom so the subscribing screen can tell
 * whether the answer is meant for it. HLinkCommand opens a fixed tariff document in the user's
 * default browser, which it looks up in the registry, and reports any failure through
 * DisplayMessageEvent and the logger.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows.Input;
using System.Diagnostics;
using Microsoft.Win32;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class FreightCapacityMessagePopupViewModel : PopupViewModelBase, IFreightCapacityMessagePopupViewModel
    {
        #region variables
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Names the requesting module. It is passed back unchanged as Module in both confirmation
        /// payloads, and it stays empty if the caller never sets it.
        /// </summary>
        private string _CalledFrom;
        private string _CapacityWarningMessage;
        private string _CapacityContactMessage;
        private string _CapacityConfirmMessage;
        private bool _IsConfirmed;

        #endregion

        // Constructor
        public FreightCapacityMessagePopupViewModel(IFreightCapacityMessagePopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Possible LTL Freight Capacity Load Charges", "Rates", "RateLTLCapacityLoad", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            CapacityWarningMessage = string.Empty;
            CapacityContactMessage = string.Empty;
            CapacityConfirmMessage = string.Empty;

            IsConfirmed = false;
            CalledFrom = string.Empty;
        }

        #region Properties

        public string CalledFrom
        {
            get { return _CalledFrom; }
            set { _CalledFrom = value; }
        }

        /// <summary>
        /// These message setters raise no change notification, unlike IsConfirmed, so a bound view
        /// that has already read the old text is not told of new text; set them before the popup is
        /// shown.
        /// </summary>
        public string CapacityWarningMessage
        {
            get { return _CapacityWarningMessage; }
            set { _CapacityWarningMessage = value; }
        }

        public string CapacityContactMessage
        {
            get { return _CapacityContactMessage; }
            set { _CapacityContactMessage = value; }
        }

        public string CapacityConfirmMessage
        {
            get { return _CapacityConfirmMessage; }
            set { _CapacityConfirmMessage = value; }
        }

        /// <summary>
        /// The only property here that notifies; none of the commands shown change it.
        /// </summary>
        public bool IsConfirmed
        {
            get { return _IsConfirmed; }
            set { _IsConfirmed = value; OnPropertyChanged("IsConfirmed"); }
        }

        #endregion

        #region Commands

        private RelayCommand _HLinkCommand;
        public ICommand HLinkCommand
        {
            get
            {
                if (_HLinkCommand == null)
                {
                    _HLinkCommand = new RelayCommand(param =>
                        {
                            try
                            {
                                // The same fallback is kept when the key or its Progid value is
                                // missing, or when the ProgId matches none of the names checked
                                // below.
                                string defaultBrowser = "iexplore.exe"; // fallback if anything fails

                                // The key holds the ProgId the current user chose for http links.
                                // OpenSubKey returns null when the key does not exist, which
                                // leaves the fallback in place.
                                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(
                                    @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice"))
                                {
                                    if (key != null)
                                    {
                                        object progId = key.GetValue("Progid");
                                        if (progId != null)
                                        {
                                            // Matching is a lowercase substring test, checked in
                                            // the order below, and the first match wins. For
                                            // example, a ProgId of "ChromeHTML" becomes
                                            // "chromehtml", contains "chrome", and selects
                                            // chrome.exe.
                                            string progIdVal = progId.ToString().ToLower();

                                            if (progIdVal.Contains("chrome"))
                                                defaultBrowser = "chrome.exe";
                                            else if (progIdVal.Contains("edge"))
                                                defaultBrowser = "msedge.exe";
                                            else if (progIdVal.Contains("firefox"))
                                                defaultBrowser = "firefox.exe";
                                            else if (progIdVal.Contains("safari"))
                                                defaultBrowser = "safari.exe";
                                            else if (progIdVal.Contains("opera"))
                                                defaultBrowser = "opera.exe";
                                        }
                                    }
                                }

                                var url = "https://tariffs.example/documents/rules-tariff.pdf";
                                // The browser is started by executable name with the URL as its
                                // argument. If that executable cannot be started, Process.Start
                                // throws and the catch below reports it.
                                Process.Start(new ProcessStartInfo(defaultBrowser, url));
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message()
                                {
                                    Title = "Error-" + System.Reflection.MethodInfo.GetCurrentMethod().Name,
                                    MessageContents = ex.Message
                                };
                                // The error is shown to the user and the full exception is logged
                                // under Rates at high priority, so the command itself never
                                // throws.
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                                _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                            }
                        },
                        param => true);
                }
                return _HLinkCommand;
            }
        }

        private RelayCommand _SeeRatesCommand;
        public ICommand SeeRatesCommand
        {
            get
            {
                if (_SeeRatesCommand == null)
                {
                    _SeeRatesCommand = new RelayCommand(param =>
                    {
                        // True tells the subscriber the user chose to see rates despite possible
                        // capacity charges. The window minimizes only after the event has been
                        // published.
                        _EventAggregator.GetEvent<CapacityLoadViewRatesConfirmationEvent>().Publish(new CapacityMessagePayload { AreRatesViewable = true, Module = CalledFrom }); ;
                        this.WindowState = PopupWindowState.Minimized;
                    },
                        param => true);
                }
                return _SeeRatesCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Same event and module as SeeRatesCommand but with AreRatesViewable
                        // false, so one subscriber handles both answers.
                        _EventAggregator.GetEvent<CapacityLoadViewRatesConfirmationEvent>().Publish(new CapacityMessagePayload { AreRatesViewable = false, Module = CalledFrom }); ;
                        this.WindowState = PopupWindowState.Minimized;
                    },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion
    }
}
