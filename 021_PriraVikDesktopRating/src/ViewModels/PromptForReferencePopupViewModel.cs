/*
 * A reference-prompt popup that collects one line of text and hands it on. OK reads
 * ResponseTextBox, closes the popup and publishes the text as a PrintEvent. Cancel closes the
 * popup and clears the text without publishing anything. Property setters raise change
 * notifications under a name derived from the executing setter. Errors in either command are shown
 * through a DisplayMessageEvent and logged, not rethrown.
 */
using System;
using System.Reflection;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using Unity;
using System.Windows.Input;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Desktop.Rating.Events;
using PrintEvent = PriraVik.Desktop.Rating.Events.PrintEvent;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class PromptForReferencePopupViewModel : PopupViewModelBase, IPromptForReferencePopupViewModel
    {
        #region Class Member Declarations

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// _ResponseTextBox holds the text entered by the user, and _InputFocused is a bindable
        /// flag for input focus.
        /// </summary>
        private string _ResponseTextBox;
        private bool _InputFocused;

        #endregion

        #region Constructor

        public PromptForReferencePopupViewModel(IPromptForReferencePopupView view,
                            IEventAggregator eventaggregator,
                            IUnityContainer container,
                            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Toolbox Rating Prompt",
                    "Rates",
                    "RatePromptReference",
                   PopupWindowState.Visible)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Both values start through their setters, so change notifications are raised during
            // construction as well.
            this.ResponseTextBox = string.Empty;
            this.InputFocused = false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The setter finds its own name, which is set_ResponseTextBox. Substring(4) strips the
        /// prefix and leaves ResponseTextBox, so the notified name follows the property name.
        /// </summary>
        public string ResponseTextBox
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _ResponseTextBox;
            }
            set
            {
                _ResponseTextBox = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// This uses the same set_ prefix stripping and notifies as InputFocused. The value starts
        /// as false.
        /// </summary>
        public bool InputFocused
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _InputFocused;
            }
            set
            {
                _InputFocused = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion

        #region OKCommand
        private RelayCommand _OKCommand;

        /// <summary>
        /// The command is created lazily, reused afterwards, and can always execute.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                if (_OKCommand == null)
                {
                    _OKCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The text is copied before the window is closed, so the published
                            // value is the one present when OK was invoked, whatever closing
                            // triggers.
                            string _responseTextBox = this.ResponseTextBox;
                            WindowState = PopupWindowState.Closed;
                            // Subscribers to PrintEvent receive the entered reference, which may
                            // be an empty string.
                            _EventAggregator.GetEvent<PrintEvent>().Publish(_responseTextBox);
                        }
                        catch (System.Exception ex)
                        {
                            // Errors are reported to the user and logged at high priority. The
                            // command does not rethrow.
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Error);
                        }
                    },
                   (param) => { return true; }
                   );
                }
                return _OKCommand;
            }
        }
        #endregion

        #region CancelCommand
        private RelayCommand _CancelCommand;
        /// <summary>
        /// Cancel publishes no PrintEvent. It closes the popup first and then clears the text, so a
        /// reused instance starts empty.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            WindowState = PopupWindowState.Closed;
                            ResponseTextBox = string.Empty;
                        }
                        catch (System.Exception ex)
                        {
                            // Errors are handled as in OK, with a user-visible message and a
                            // high-priority error log entry.
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                            {
                                Title = "Error-" + MethodBase.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Error);
                        }
                    },
                   (param) => { return true; }
                   );
                }
                return _CancelCommand;
            }
        }
        #endregion
    }
}
