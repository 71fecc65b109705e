/*
 * A popup view model shows a text message and offers a link that opens a download page in a
 * browser. HLinkCommand reads a ProgId value from the current user's registry under a sub key set
 * in Constants. It matches that value against known browser ProgId fragments, picks the matching
 * executable, and starts it with the download URL. If the key or the value is missing, or nothing
 * matches, it uses the IE executable constant. Any exception along the way is shown to the user
 * through a DisplayMessageEvent and logged at error level. OKCommand only closes the popup.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using System.Windows;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;
using System.Diagnostics;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

using Microsoft.Win32;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Unlike the other popups here, this view model does not implement IDisposable and does not
    /// subscribe to its own PropertyChanged; it acts only through its commands.
    /// </summary>
    public class CheckNETVersionPopupViewModel : PopupViewModelBase, ICheckNETVersionPopupViewModel 
    {
        #region PRIVATE

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private String _NETFrameworkVersionMessage;

	    #endregion PRIVATE

        public CheckNETVersionPopupViewModel(ICheckNETVersionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
                                        IUserSecurityPermissions securityRegistry)
            : base(view, container, Constants.CheckNETVersionPopupViewModelCaption,
                  Constants.ModuleName,
                  Constants.CheckNETVersionPopupViewModelScreenName,
                  PopupWindowState.Close)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The message starts empty, and nothing in this class assigns it later, so its text
            // comes from whoever sets the public property.
            NETFrameworkVersionMessage = String.Empty;
	    }

        #region Public Properties

        #region NETFrameworkVersionMessage
        /// <summary>
        /// Gets and sets the NETFrameworkVersionMessage
        /// </summary>  
        public String NETFrameworkVersionMessage
        {
            get
            {
                return _NETFrameworkVersionMessage;
            }
            set
            {
                _NETFrameworkVersionMessage = value;
                OnPropertyChanged("NETFrameworkVersionMessage");
            }
        }
        #endregion

        #endregion Public Properties

        #region COMMAND

        #region HLinkCommand

        RelayCommand _HLinkCommand = null;

        public ICommand HLinkCommand
        {
            get
            {
                if (_HLinkCommand == null)
                {
                    _HLinkCommand = new RelayCommand
                        (param =>
                        {
                            try
                            {
                                // This default stays in effect whenever the registry lookup below
                                // finds no key, no ProgId value or no matching fragment.
                                String BrowserEXE = Constants.IEBrowserEXE;
                                // OpenSubKey returns null when the sub key does not exist, and the
                                // using block disposes the key once the lookup ends.
                                using (RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(Constants.BrowserRegistrySubKey))
                                {
                                    if (userChoiceKey != null)
                                    {
                                        object progIdValue = userChoiceKey.GetValue(Constants.RegistrySubKeyProgID);
                                        // The "ProgId" registry value identifies the user's default browser.
                                        if (progIdValue != null)
                                        {
                                            // The value is lowercased before each Contains test,
                                            // and the first fragment found wins. For example, a
                                            // ProgId that contains the Chrome fragment selects
                                            // Chrome even if it also contains a fragment checked
                                            // later.
                                            if (progIdValue.ToString().ToLower().Contains(Constants.ChromeProgID))
                                            {
                                                BrowserEXE = Constants.ChromeBrowserEXE;
                                            }
                                            else if (progIdValue.ToString().ToLower().Contains(Constants.MSEdgeProgID))
                                            {
                                                BrowserEXE = Constants.MSEdgeBrowserEXE;
                                            }
                                            else if (progIdValue.ToString().ToLower().Contains(Constants.FirefoxProgID))
                                            {
                                                BrowserEXE = Constants.FirefoxBrowserEXE;
                                            }
                                            else if (progIdValue.ToString().ToLower().Contains(Constants.SafariProgID))
                                            {
                                                BrowserEXE = Constants.SafariBrowserEXE;
                                            }
                                            else if (progIdValue.ToString().ToLower().Contains(Constants.OperaProgID))
                                            {
                                                BrowserEXE = Constants.OperaBrowserEXE;
                                            }
                                        }
                                    }
                                }

                                //Back up plan, if the registry is somehow altered or erased.
                                var IEBrowserProcess = System.Diagnostics.Process.Start(new ProcessStartInfo(BrowserEXE, Constants.DownloadNET48URL));
                            }
                            catch (Exception ex)
                            {
                                // This catch handles registry errors and Process.Start failures,
                                // such as a missing executable. The user sees only ex.Message,
                                // while the log receives the full exception text.
                                Message msg = new Message();
                                msg.Title = "Error-" + MethodBase.GetCurrentMethod().Name; ;
                                msg.MessageContents = ex.Message;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                // The exception is logged under the module name with no priority,
                                // event id 0 and the Error trace type.
                                _Logger.Log(ex.ToString(), Constants.ModuleName, Priority.None, 0, TraceEventType.Error);
                            }
                        },
                        param => true);
                }
                return _HLinkCommand;
            }
        }
        #endregion

        #region OKCommand

        RelayCommand _OKCommand = null;

        public ICommand OKCommand
        {
            get
            {
                if (_OKCommand == null)
                {
                    _OKCommand = new RelayCommand
                        (param =>
                        {
                            // OK only closes the popup; it saves nothing and publishes nothing.
                            WindowState = PopupWindowState.Close;
                        },
                        param => true);
                }
                return _OKCommand;
            }
        }
        #endregion
        #endregion
    }

}
