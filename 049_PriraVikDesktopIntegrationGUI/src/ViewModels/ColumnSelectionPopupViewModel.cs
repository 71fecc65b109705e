/*
 * Runs a popup in which the user picks one column from a list for an item identified by UniqueID.
 * UniqueID, Columns and SelectedColumn are public, notifying properties. Save copies whatever they
 * hold at that moment into an EditColumnCompletedPayload, publishes it through
 * EditColumnCompletedEvent, and then hides the popup. Cancel hides the popup without publishing
 * anything. Clear only sets the selection to null and leaves the popup open. Building an instance
 * also publishes QuickLinksClosed with the text "Integration Wizard". Commands are created lazily
 * and cached in their fields.
 */
using System.Windows.Input;
using System.Collections.Generic;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Views;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// This handles the input column ID selection popup
    /// </summary>
    public class ColumnSelectionPopupViewModel : PopupViewModelBase,IColumnSelectionPopupViewModel
    {
        #region Private Members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private string _UniqueID;
        private string _SelectedColumn;
        List<string> _Columns;

        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;
        #endregion

        #region Constructor
        public ColumnSelectionPopupViewModel(IColumnSelectionPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            :base(view,container,"Link - Select Column","Link User Interface","IntegrationColumnSelection",PopupWindowState.Hidden)
        {
            // The popup starts with an empty list and no selection, so bindings see a non-null
            // Columns list before anyone assigns one.
            this.Columns = new List<string>();
            this._SelectedColumn = null;

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // This fires every time an instance is constructed, whether or not the popup is ever
            // shown.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");
        }
        #endregion

        #region Dispose Method
        public void Dispose()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// This view model never reads UniqueID except to copy it into the payload's ID when Save
        /// runs.
        /// </summary>
        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; OnPropertyChanged("UniqueID"); }
        }

        public string SelectedColumn
        {
            get { return _SelectedColumn; }
            set { _SelectedColumn = value; OnPropertyChanged("SelectedColumn"); }
        }

        public List<string> Columns
        {
            get { return _Columns; }
            set { _Columns = value; OnPropertyChanged("Columns"); }
        }
        #endregion

        #region Commands
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        var msg = new PriraVik.Desktop.Integration.GUI.Events.EditColumnCompletedPayload();
                        msg.ID = this.UniqueID;
                        // SelectedColumn can be null here if nothing was chosen or Clear ran
                        // earlier. In that case the payload carries null.
                        msg.SelectedColumn = this.SelectedColumn;
                        msg.Columns = this.Columns;
                        // The event is published first and the popup is hidden afterwards, so
                        // subscribers get the payload before WindowState changes.
                        _EventAggregator.GetEvent<PriraVik.Desktop.Integration.GUI.Events.EditColumnCompletedEvent>().Publish(msg);

                        this.WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }

                return _SaveCommand;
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
                        // Cancel publishes nothing, so any change made to SelectedColumn in the
                        // popup is not reported.
                        this.WindowState = PopupWindowState.Hidden;
                    }, param => true);
                }

                return _CancelCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Clear neither hides the popup nor publishes anything. The cleared value
                        // reaches subscribers only if Save follows.
                        this.SelectedColumn = null;
                    }, param => true);
                }

                return _ClearCommand;
            }
        }
        #endregion
    }
}
