/*
 * Asks for a database name in a popup that opens minimized. A valid name is published with a GUID
 * through DatabaseNameEvent, and the popup then closes itself.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using Unity;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class CaptureDatabaseNamePopupViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, PriraVik.Desktop.Client.ViewModels.ICaptureDatabaseNamePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public CaptureDatabaseNamePopupViewModel(ICaptureDatabaseNamePopupView view,
                                                 IEventAggregator eventaggregator,
                                                 IUnityContainer container,
                                                 PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
                                                 IUserSecurityPermissions securityRegistry)
            : base(view, container, "Database Name", "Shell", "CaptureDatabaseName", PriraVik.Client.Infrastructure.PopupWindowState.Minimize)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // GUID starts empty and is sent as it stands unless it is set before the command runs.
            // Name starts with a fixed default, so the command works without any typing.
            GUID = "";
            Name = "PriraVikToolbox";
        }

        private string _GUID;
        public string GUID
        {
            get { return this._GUID; }
            set
            {
                this._GUID = value;
                OnPropertyChanged("GUID");
            }
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        #region Commands
        private RelayCommand _CreateCommand;
        public ICommand CreateCommand
        {
            get
            {
                if (_CreateCommand == null)
                {
                    // The command is always enabled; the name is checked inside the action.
                    _CreateCommand = new RelayCommand((param) =>
                    {
                        // A null, empty or whitespace-only name does nothing, and the popup stays
                        // open. A valid name is sent untrimmed, exactly as typed.
                        if (Name != null && !Name.Trim().Equals(""))
                        {
                            DatabaseNameEventPayload payload = new DatabaseNameEventPayload();
                            // The backing fields are read directly; they hold the same values as
                            // the GUID and Name properties.
                            payload.GUID = this._GUID;
                            payload.DatabaseName = _Name;
                            _EventAggregator.GetEvent<DatabaseNameEvent>().Publish(payload);
                            // The popup closes once the name has been published.
                            this.WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Closed;
                        }
                    }, (param) => true);
                }

                return _CreateCommand;
            }
        }
        #endregion
    }
}
