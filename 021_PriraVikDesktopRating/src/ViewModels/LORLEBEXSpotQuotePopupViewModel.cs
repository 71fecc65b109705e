/*
 * Backs the spot quote popup that lists available services for a LORLEBEXRateRequest and its
 * LORLEBEXRateReply. Callers assign Shipment and Reply, and the commands then read Reply to do
 * their work: close the window, launch a browser on the tariff URL, copy the whole quote, its ID
 * or one service row to the clipboard, or open a print popup. Each command except Print catches
 * its own exceptions. It shows the message through DisplayMessageEvent and logs it as critical
 * under Rates.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using Unity.Resolution;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Models;
using System.Windows.Controls;
using System.Printing;
using System.Windows.Xps;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class LORLEBEXSpotQuotePopupViewModel : PopupViewModelBase, IFXFSpotQuotePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private LORLEBEXRateRequest _Shipment;
        private LORLEBEXRateReply _Reply;
        private string _LORLEBEXMessages;

        /// <summary>
        /// Shipment, Reply and LORLEBEXMessages start as empty objects so bindings and commands never
        /// see null before a caller assigns real values.
        /// </summary>
        public LORLEBEXSpotQuotePopupViewModel(IFXFSpotQuotePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container,  "Available Services", "Rates", "SpotQuoteResponseScreen", PopupWindowState.Normal)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            this.Shipment = new LORLEBEXRateRequest();
            this.Reply = new LORLEBEXRateReply();
            this.LORLEBEXMessages = string.Empty;
        }

        #region Properties

        /// <summary>
        /// Gets/Sets _Shipment
        /// </summary>
        public LORLEBEXRateRequest Shipment
        {
            get { return this._Shipment; }
            // These setters only store the value; unlike the handling charge popup, none of them
            // calls OnPropertyChanged.
            set { this._Shipment = value; }
        }

        /// <summary>
        /// Gets/Sets _Reply
        /// </summary>
        public LORLEBEXRateReply Reply
        {
            get { return this._Reply; }
            set { this._Reply = value; }
        }


        /// <summary>
        /// Gets/Sets _LORLEBEXMessages
        /// </summary>
        public string LORLEBEXMessages
        {
            get { return this._LORLEBEXMessages; }
            set { this._LORLEBEXMessages = value; }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Its action only sets WindowState to Closed, and the catch reports any exception raised
        /// by that assignment.
        /// </summary>
        private RelayCommand _CloseCommand;
        /// <summary>
        /// Gets the Close Window Command.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                // Every command property here follows the same pattern. The RelayCommand is
                // created on the first get, cached in its field and returned from then on, and its
                // can-execute delegate returns true.
                if (this._CloseCommand == null)
                {
                    this._CloseCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                try
                                {
                                    this.WindowState = PopupWindowState.Closed;
                                }
                                catch (Exception ex)
                                {
                                    Message msg = new Message() { Title = "Error- " + "LORLEBEXSpotQuotePopupView CloseCommand", MessageContents = ex.Message };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    this._Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
                                }
                            },
                            (param) => { return true; }
                        );
                }

                return this._CloseCommand;
            }
        }

        private RelayCommand _TariffURLCommand;
        /// <summary>
        /// Gets the Tariff Command.
        /// </summary>
        public ICommand TariffURLCommand
        {
            get
            {
                if (this._TariffURLCommand == null)
                {
                    this._TariffURLCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                try
                                {
                                    // Internet Explorer is the fallback when the registry key or
                                    // its Progid value is missing, or when the Progid names none
                                    // of the four browsers tested below.
                                    string browserName = "iexplore.exe";
                                    // Reads the current user's chosen handler for http links.
                                    // OpenSubKey returns null when the key does not exist, which
                                    // the check below handles, and the using block disposes the
                                    // key.
                                    using (RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice"))
                                    {
                                        if (userChoiceKey != null)
                                        {
                                            object progIdValue = userChoiceKey.GetValue("Progid");
                                            if (progIdValue != null)
                                            {
                                                // The Progid is lower-cased and tested by substring
                                                // in a fixed order, so the first match wins. For
                                                // example, a Progid of ChromeHTML becomes
                                                // chromehtml, contains chrome, and selects
                                                // chrome.exe.
                                                if (progIdValue.ToString().ToLower().Contains("chrome"))
                                                    browserName = "chrome.exe";
                                                else if (progIdValue.ToString().ToLower().Contains("firefox"))
                                                    browserName = "firefox.exe";
                                                else if (progIdValue.ToString().ToLower().Contains("safari"))
                                                    browserName = "safari.exe";
                                                else if (progIdValue.ToString().ToLower().Contains("opera"))
                                                    browserName = "opera.exe";
                                            }
                                        }
                                    }
                                    // The process helper is resolved from the container on each
                                    // run and given the executable name, with the tariff URL as
                                    // the argument string. A Reply whose Tariff is null throws
                                    // here and lands in the catch below.
                                    this._Container.Resolve<IProcessHelper>().Start(new ProcessStartInfo(browserName, this.Reply.Tariff.URL));
                                }
                                catch (Exception ex)
                                {
                                    Message msg = new Message() { Title = "Error- " + "LORLEBEXSpotQuotePopupView TariffURLCommand", MessageContents = ex.Message };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    this._Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
                                }
                            },
                            (param) => { return true; }
                        );
                }

                return this._TariffURLCommand;
            }
        }

        private RelayCommand _CopyCommand;
        /// <summary>
        /// Gets the Copy Command.
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                if (this._CopyCommand == null)
                {
                    this._CopyCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                try
                                {
                                    // Builds the clipboard text line by line. First come the quote
                                    // ID, then the effective and expire dates as M/d/yyyy (month
                                    // and day without leading zeros, four-digit year), then one
                                    // line per service, then a closing note with no trailing
                                    // newline.
                                    string copyinfo = string.Empty;
                                    copyinfo += "Quote ID: " + Reply.QuoteID + Environment.NewLine;
                                    copyinfo += "Effective Date: "  + string.Format("{0:M/d/yyyy}", Reply.EffectiveDate) + Environment.NewLine;
                                    copyinfo += "Expire Date: "  + string.Format("{0:M/d/yyyy}", Reply.ExpireDate) + Environment.NewLine;

                                    foreach (ServiceResponseItem rate in Reply.Services)
                                    {
                                        // Each service line joins OptionType, the rate to two
                                        // decimals, ServiceLevel and Liability with three spaces
                                        // between them; a rate of 12.5 prints as 12.50, and 7 as
                                        // 7.00.
                                        copyinfo += rate.OptionType + "   " + rate.Rate.ToString("0.00") + "   " + rate.ServiceLevel + "   " + rate.Liability + Environment.NewLine;
                                    }
                                    copyinfo += "Please Note: Rates shown here may be different than the actual charges for your shipment.  Differences may occur based on actual weight, dimensions and other factors. Consult the applicable PriraVik Service Guide for details.";
                                    // The confirmation is published only after SetText returns; if
                                    // it throws, the catch shows the error instead.
                                    System.Windows.Clipboard.SetText(copyinfo);
                                    Message msg = new Message() { Title = "Rate Detail", MessageContents = "Rate details have been pasted to clipboard." };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                                catch (Exception ex)
                                {
                                    Message msg = new Message() { Title = "Error- " + "LORLEBEXSpotQuotePopupView CopyCommand", MessageContents = ex.Message };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    this._Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
                                }
                            },
                            (param) => { return true; }
                        );
                }

                return this._CopyCommand;
            }
        }

        private RelayCommand _CopyQuoteIDCommand;
        /// <summary>
        /// Gets the CopyQuoteID Command.
        /// </summary>
        public ICommand CopyQuoteIDCommand
        {
            get
            {
                if (this._CopyQuoteIDCommand == null)
                {
                    this._CopyQuoteIDCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                try
                                {
                                    // Copies just the quote ID followed by a newline, with no
                                    // dates or services.
                                    System.Windows.Clipboard.SetText(Reply.QuoteID + Environment.NewLine);
                                    Message msg = new Message() { Title = "Quote ID", MessageContents = " Quote ID is pasted to clipboard." };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }
                                catch (Exception ex)
                                {
                                    Message msg = new Message() { Title = "Error- " + "LORLEBEXSpotQuotePopupView CopyQuoteIDCommand", MessageContents = ex.Message };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    this._Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
                                }
                            },
                            (param) => { return true; }
                        );
                }

                return this._CopyQuoteIDCommand;
            }
        }

        private RelayCommand _CopyServiceCommand;
        /// <summary>
        /// Gets the Copy Service Command.
        /// </summary>
        public ICommand CopyServiceCommand
        {
            get
            {
                if (this._CopyServiceCommand == null)
                {
                    this._CopyServiceCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                try
                                {
                                    // Only a ServiceResponseItem parameter is copied; null or any
                                    // other type is skipped with no message, and the is test alone
                                    // already rejects null.
                                    if (param != null && param is ServiceResponseItem)
                                    {
                                        ServiceResponseItem item = (ServiceResponseItem)param;
                                        // The row text is the quote ID, six spaces, then the
                                        // option type, ending in a newline.
                                        System.Windows.Clipboard.SetText(Reply.QuoteID + "      " + item.OptionType + Environment.NewLine);
                                        Message msg = new Message() { Title = "Rate Row Details", MessageContents = "Rate row details have been pasted to clipboard." };
                                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Message msg = new Message() { Title = "Error- " + "LORLEBEXSpotQuotePopupView CopyServiceCommand", MessageContents = ex.Message };
                                    this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    this._Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
                                }
                            },
                            (param) => { return true; }
                        );
                }

                return this._CopyServiceCommand;
            }
        }

        private RelayCommand _PrintCommand;
        /// <summary>
        /// Gets the Print Command.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                if (this._PrintCommand == null)
                {
                    this._PrintCommand = new RelayCommand
                        (
                            (param) =>
                            {
                                // A new print view model is resolved with no overrides, so the
                                // container supplies its constructor arguments. Its Reply setter
                                // turns a reply that has Services into a one-item Replies list,
                                // and Replies is what the printout reads.
                                PrintFSQPopupViewModel printview = this._Container.Resolve<PrintFSQPopupViewModel>(new ResolverOverride[0]);
                                printview.Shipment = Shipment;
                                printview.Reply = Reply;
                                // Showing the popup is left to whatever subscribes to
                                // OpenPopupWindow. This command has no try/catch, so exceptions
                                // from resolving or publishing are not caught here.
                                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(printview);
                            },
                            (param) => { return true; }
                        );
                }

                return this._PrintCommand;
            }
        }
        #endregion
    }
}
