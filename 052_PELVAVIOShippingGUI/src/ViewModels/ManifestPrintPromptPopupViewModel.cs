/*
 * Backs a popup, opened minimized, in which the user picks which optional manifests to print.
 * Three Show flags and three Print flags are plain bindable booleans that raise change
 * notifications on every set. Continue copies the three Print flags into a
 * ManifestOptionalPrintSelectionEventPayload, publishes it through the event aggregator and
 * minimizes the window again. The Show flags are not read in this class and do not reach the
 * payload.
 */
#region Using Directives

using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Windows.Input;
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.GUI.Events;

#endregion

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// A simple popup window to request information from the user
    /// </summary>
    public class ManifestPrintPromptPopupViewModel : PopupViewModelBase, IManifestPrintPromptPopupViewModel
    {
        #region Private Member Variables

        #region Service References

private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion

        #region Support variables

        /// <summary>
        /// Show flags are set from outside and only stored and announced here; the published
        /// payload never includes them.
        /// </summary>
        private bool _ShowSummaryManifest;
        private bool _ShowDetailManifest;
        private bool _ShowPDF417Manifest;

        /// <summary>
        /// Print flags hold the user's choice and are read only by Continue when the command runs.
        /// </summary>
        private bool _PrintSummaryManifest;
        private bool _PrintDetailManifest;
        private bool _PrintPDF417Manifest;

        /// <summary>
        /// The command to continue
        /// </summary>
        private RelayCommand _ContinueCommand;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The same localized title is passed for two base arguments, and the popup starts in the
        /// Minimized state.
        /// </summary>
        public ManifestPrintPromptPopupViewModel(
            IManifestPrintPromptPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(
                (IManifestPrintPromptPopupView)view,
                container, Resources.OptionalManifestPrintingTitle, "PELVAVIO Shipping", Resources.OptionalManifestPrintingTitle,
                PopupWindowState.Minimized)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setters raise a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool ShowSummaryManifest
        {
            set
            {
                this._ShowSummaryManifest = value;
                OnPropertyChanged("ShowSummaryManifest");
            }
            get
            {
                return this._ShowSummaryManifest;
            }
        }

        public bool ShowDetailManifest
        {
            set
            {
                this._ShowDetailManifest = value;
                OnPropertyChanged("ShowDetailManifest");
            }
            get
            {
                return this._ShowDetailManifest;
            }
        }

        public bool ShowPDF417Manifest
        {
            set
            {
                this._ShowPDF417Manifest = value;
                OnPropertyChanged("ShowPDF417Manifest");
            }
            get
            {
                return this._ShowPDF417Manifest;
            }
        }
        


        /// <summary>
        /// The Print properties likewise notify on each set; their values at the moment Continue
        /// runs are what get published.
        /// </summary>
        public bool PrintSummaryManifest
        {
            set
            {
                this._PrintSummaryManifest = value;
                OnPropertyChanged("PrintSummaryManifest");
            }
            get
            {
                return this._PrintSummaryManifest;
            }
        }

        public bool PrintDetailManifest
        {
            set
            {
                this._PrintDetailManifest = value;
                OnPropertyChanged("PrintDetailManifest");
            }
            get
            {
                return this._PrintDetailManifest;
            }
        }

        public bool PrintPDF417Manifest
        {
            set
            {
                this._PrintPDF417Manifest = value;
                OnPropertyChanged("PrintPDF417Manifest");
            }
            get
            {
                return this._PrintPDF417Manifest;
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Returns the continue command, creating it on first use.
        /// </summary>
        public ICommand ContinueCommand
        {
            get
            {
                if (this._ContinueCommand == null)
                {
                    // The command is always executable, since the can-execute predicate returns
                    // true for any parameter.
                    this._ContinueCommand = new RelayCommand(param =>
                    {
                        this.Continue();
                        // The window is minimized after the selection has been published,
                        // returning the popup to its starting state.
                        this.WindowState = PopupWindowState.Minimized;
                    }, param => true);
                }
                return this._ContinueCommand;
            }
        }

        /// <summary>
        /// Method to publish the Prompted Manifest selection to subscribed parties
        /// </summary>
        private void Continue()
        {
            // Each call builds a new payload, so later flag changes do not alter a selection
            // already published.
            ManifestOptionalPrintSelectionEventPayload payload = new ManifestOptionalPrintSelectionEventPayload();
            payload.PrintDetailManifest = PrintDetailManifest;
            payload.PrintSummaryManifest = PrintSummaryManifest;
            payload.PrintPDF417Manifest = PrintPDF417Manifest;
            this._EventAggregator.GetEvent<ManifestOptionalPrintSelectionEvent>().Publish(payload);
        }

        #endregion
    }
}
