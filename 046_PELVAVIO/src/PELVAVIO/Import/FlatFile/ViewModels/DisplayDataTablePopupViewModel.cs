/*
 * Backs a popup that shows one DataTable from a loaded DataSet. Assigning dataSet raises its
 * change and, when the set has any tables, replaces Table with the first one, which raises Table's
 * change in turn. The flat file popup sets dataSet after a test load and then publishes this view
 * model so the window opens. Closing only minimizes the popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Data;
using System.Windows.Input;
using PELVAVIO.Import.FlatFile.Services;
using PELVAVIO.Import.FlatFile.Views;

namespace PELVAVIO.Import.FlatFile.ViewModels
{
    public class DisplayDataTablePopupViewModel : PopupViewModelBase, IDisplayDataTablePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private DataTable _Table;
        private DataSet _dataSet;

        public DisplayDataTablePopupViewModel(IDisplayDataTablePopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "View Data Table", "PELVAVIO Flat File Provider", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Min)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Gives the view a non-null table to bind before any data arrives.
            Table = new DataTable();
        }

        #region Properties

        public DataTable Table
        {
            get { return _Table; }
            set
            {
                _Table = value;
                OnPropertyChanged("Table");
            }
        }

        public DataSet dataSet
        {
            get { return _dataSet; }
            set
            {
                _dataSet = value;
                OnPropertyChanged("dataSet");

                // A null set or one with no tables leaves Table as it was; a set with three tables
                // shows only the first.
                if (dataSet != null && dataSet.Tables.Count > 0)
                {
                    Table = dataSet.Tables[0];
                }
            }
        }
        #endregion

        private ICommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        // Closing sets the state to Min, the same state the popup is created with,
                        // rather than disposing anything.
                        WindowState = PopupWindowState.Min;
                    }, param => true);
                }
                return _CloseCommand;
            }
        }
    }
}
