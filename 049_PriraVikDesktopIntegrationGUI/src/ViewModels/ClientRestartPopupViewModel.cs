/*
 * Builds a popup that asks clients to restart and records the request. The constructor writes a
 * default message naming the local machine, the local time and the current time-zone name. Restart
 * calls Save, which trims the message, caps it at 400 characters and writes it to a globally
 * scoped LinkResetRequestSettings record along with the UTC time and the machine name. Restart
 * then hides the popup and publishes a DisplayMessageEvent that reports either success or the
 * exception text. Cancel only hides the popup. Both commands are created lazily on first read and
 * reused after that.
 */
using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Views;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class ClientRestartPopupViewModel : PopupViewModelBase,IClientRestartPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private string _Message;

        private RelayCommand _RestartCommand;
        private RelayCommand _CancelCommand;

        #region Constructor
        public ClientRestartPopupViewModel(IClientRestartPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            :base(view,container,"Restart Clients","Link User Interface","RequestClientRestart",PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // The text is built once, in the constructor, so the time it shows is when the view
            // model was created, not when Restart is pressed. Because Message is bindable, user
            // edits replace this text before Save reads it.
            this._Message = "A restart is requested by machine `" + Environment.MachineName + "` due to integration changes at " + DateTime.Now.ToString() + " ";
            // The zone name is picked for the construction moment: the daylight name if daylight
            // saving is in effect then, otherwise the standard name. It is appended after the
            // trailing space above.
            if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(DateTime.Now) == true)
            { this._Message += TimeZone.CurrentTimeZone.DaylightName; }
            else
            { this._Message += TimeZone.CurrentTimeZone.StandardName; }
        }
        #endregion

        #region Dispose Method
        public void Dispose()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Save reads this value, so whatever the user typed here is what gets trimmed, truncated
        /// and stored.
        /// </summary>
        public string Message
        {
            get { return _Message; }
            set { _Message = value; OnPropertyChanged("Message"); }
        }
        #endregion

        #region Commands
        public ICommand RestartCommand
        {
            get
            {
                if (_RestartCommand == null)
                {
                    _RestartCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Save runs before the popup is hidden. If Save throws, the catch
                            // below shows the error, WindowState is never set, and the popup stays
                            // open.
                            Save();

                            WindowState = PopupWindowState.Hidden;

                            var msg = new Message() { Title = "Restart Requested", MessageContents = "A restart request has been dispatched to the clients.  Clients will be prompted to restart within 5 minutes." };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                        }
                        catch (Exception err)
                        {
                            var msg = new Message() { Title = "Restart Error", MessageContents = "Error: " + err.Message };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                        }
                    }, param => true);
                }

                return _RestartCommand;
            }
        }

        /// <summary>
        /// If the container yields null, nothing is written, Save returns normally, and the caller
        /// still publishes the success message.
        /// </summary>
        private void Save()
        {
            var implementationLevel = PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Global;
            var group = "";

            var db = _Container.Resolve<LinkResetRequestSettings>();
            if (db != null)
            {
                var msg = this.Message.Trim();
                // Trimming happens before the length check, so the limit applies to the trimmed
                // text. For example, 450 trimmed characters keep only the first 400.
                if (msg.Length > 400)
                { msg = msg.Substring(0, 400); }

                // The stored request time is UTC, while the default message text shows local time.
                db.RestartRequestDate = DateTime.UtcNow;
                db.RestartMessage = msg;
                db.MachineName = Environment.MachineName;
                // The record is saved at the Global implementation level with an empty group
                // string.
                db.Save(implementationLevel, group);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Cancel persists nothing and publishes nothing.
                        this.WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }

                return _CancelCommand;
            }
        }
        #endregion
    }
}
