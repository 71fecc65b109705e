/*
 * Backs the clearance brokerage popup, which lets the user pick one BrokerType and reports that
 * choice to the rest of the rating module. The constructor fills BrokerClearanceTypes with the
 * BrokerType values and preselects Origin, so a choice exists even if the user changes nothing.
 * CloseCommand publishes the current selection through BrokerEvent and then minimizes the window.
 * Errors are shown through DisplayMessageEvent and logged instead of propagating to the caller.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.ObjectModel;
using System;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Enums;
using System.Windows.Input;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class BrokerPopupViewModel : PopupViewModelBase, IBrokerPopupViewModel
    {

        #region variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;      

        #endregion

        #region Constructor

        public BrokerPopupViewModel(IBrokerPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Clearance Brokerage", "Rates", "RateBroker", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            BrokerClearanceTypes = new ObservableCollection<BrokerType>();          

            // Default values for BrokerType
            SelectedBrokerClearanceBrokerageType = BrokerType.Origin;

            LoadBrokerTypes();
        }

        #endregion

        #region Properties

        private ObservableCollection<BrokerType> _BrokerClearanceTypes;
        public ObservableCollection<BrokerType> BrokerClearanceTypes
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _BrokerClearanceTypes; }
            set
            {
                _BrokerClearanceTypes = value;
                OnPropertyChanged("BrokerClearanceTypes");
            }
        }

        private BrokerType _SelectedBrokerClearanceBrokerageType;
        public BrokerType SelectedBrokerClearanceBrokerageType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _SelectedBrokerClearanceBrokerageType; }
            set
            {
                _SelectedBrokerClearanceBrokerageType = value;
                OnPropertyChanged("SelectedBrokerClearanceBrokerageType");
            }
        }

        #endregion

        #region Commands

        private RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The selection is read once and published as an enum value;
                            // subscribers receive the value, not the list.
                            var selectedType = SelectedBrokerClearanceBrokerageType;
                            _EventAggregator.GetEvent<BrokerEvent>().Publish(selectedType);
                            // Minimizing comes after Publish, so if publishing throws, the popup
                            // stays open and the catch reports the error.
                            WindowState = PopupWindowState.Minimized;
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message()
                            {
                                Title = "Error-" + System.Reflection.MethodInfo.GetCurrentMethod().Name,
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            // The user sees only the exception message, while the log gets the
                            // full exception text under the Rates category at high priority.
                            _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Error);
                        }
                    },
                        param => true);
                }
                return _CloseCommand;
            }
        }

        #endregion

        #region Private methods

        private void LoadBrokerTypes()
        {
            // A new collection is assigned through the property so bound views get one change
            // notification for the whole list.
            BrokerClearanceTypes = new ObservableCollection<BrokerType>();
            // Enum.GetValues returns the values sorted by their underlying numbers, so the list
            // order follows the enum's numeric values rather than declaration order.
            foreach (BrokerType bType in Enum.GetValues(typeof(BrokerType)))
            {
                BrokerClearanceTypes.Add(bType);
            }
        }

        #endregion

    }
}
