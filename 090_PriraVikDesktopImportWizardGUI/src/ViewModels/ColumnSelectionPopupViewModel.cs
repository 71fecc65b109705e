/*
 * Backs a popup that lets the user pick one column name from a list for the item identified by
 * UniqueID. The opener fills UniqueID, Columns and optionally SelectedColumn. Save publishes all
 * three in an EditColumnCompletedPayload and closes the popup, so subscribers can match the result
 * to their item by ID. Cancel closes without publishing, and Clear only resets the selection.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using System.Windows.Input;

namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    public class ColumnSelectionPopupViewModel : PopupViewModelBase, IColumnSelectionPopupViewModel
    {
        #region Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Identifier supplied by whoever opens the popup and echoed back unchanged on Save;
        /// nothing else here reads it.
        /// </summary>
        private string _UniqueID;
        private string _SelectedColumn;
        private List<string> _Columns;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts in the Closed state through the base class. Construction publishes
        /// QuickLinksClosed, so quick links close as soon as this popup is built.
        /// </summary>
        public ColumnSelectionPopupViewModel(IColumnSelectionPopupView view
                                            , IEventAggregator eventaggregator
                                            , IUnityContainer container
                                            , ILogger logger
                                            , IUserSecurityPermissions securityRegistry)
            : base(view, container, "Select Column", "Import Wizard GUI", "IntegrationColumnSelection", PopupWindowState.Closed)
        {
            // Starts as an empty list with no selection, so a Save before any setup publishes an
            // empty column list and a null column.
            Columns = new List<string>();
            _SelectedColumn = null;

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            //close quick links
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");
        }

        #endregion Constructors

        #region Public Members

        public string UniqueID
        {
            get { return _UniqueID; }
            set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }

        /// <summary>
        /// This is the value published on Save; null means no column is chosen.
        /// </summary>
        public string SelectedColumn
        {
            get { return _SelectedColumn; }
            set
            {
                _SelectedColumn = value;
                OnPropertyChanged("SelectedColumn");
            }
        }

        /// <summary>
        /// Replacing the list raises a change notification, but adding items to the existing list
        /// does not.
        /// </summary>
        public List<string> Columns
        {
            get { return _Columns; }
            set
            {
                _Columns = value;
                OnPropertyChanged("Columns");
            }
        }

        #region Commands

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        EditColumnCompletedPayload payload = new EditColumnCompletedPayload();
                        payload.ID = UniqueID;
                        payload.SelectedColumn = SelectedColumn;
                        // The same list instance is handed to subscribers rather than a copy.
                        payload.Columns = Columns;
                        _EventAggregator.GetEvent<EditColumnCompletedEvent>().Publish(payload);

                        WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Closed;

                    }
                        , param => true);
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
                        // Closes without publishing, so subscribers receive nothing for this
                        // UniqueID.
                        WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Closed;
                    }
                        , param => true);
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
                        // Only clears the selection and leaves the popup open. A following Save
                        // publishes a null SelectedColumn for this ID.
                        SelectedColumn = null;
                    }
                        , param => true);
                }
                return _ClearCommand;
            }
        }

        #endregion Commands


        #endregion

        #region Public Methods

        #endregion

        #region Private Methods

        #endregion
    }
}
