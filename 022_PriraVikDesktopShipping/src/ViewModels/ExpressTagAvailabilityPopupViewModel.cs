/*
 * Shows an express tag availability reply in a popup. Callers assign Reply, whose setter raises a
 * change notification so the view refreshes, and CloseCommand minimizes the window. The
 * constructor only stores its dependencies and passes the popup's title and names to the base
 * class.
 */
namespace PriraVik.Desktop.Shipping.ViewModels
{
    #region using directives

    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.BusinessObjects.Shipping.Common;
    using PriraVik.BusinessObjects.Shipping.Events;
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Desktop.Shipping.Events;
    using PriraVik.Desktop.Shipping.Models;
    using PriraVik.Desktop.Shipping.Util;
    using PriraVik.Desktop.Shipping.Views;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System.Windows.Input;

    #endregion	// using directives

    public class ExpressTagAvailabilityPopupViewModel : PopupViewModelBase
        , IExpressTagAvailabilityPopupViewModel
    {
        #region variables

        private IEventAggregator _EventAggregator = null;
        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        #endregion // variables	

        #region constructors

        /// <summary>
        /// Starts null and is never assigned in this class, so the displayed value comes from
        /// whoever sets the property.
        /// </summary>
        private TagAvailablityReply _Reply;
        public TagAvailablityReply Reply
        {
            get { return _Reply; }
            set
            {
                _Reply = value;
                OnPropertyChanged("Reply");
            }
        }
      
        public ExpressTagAvailabilityPopupViewModel
        (
            IExpressTagAvailabilityPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry
        )
            : base(view, container, "Express Tag Availability", "Shipping", "ExpressTagPickupAvailability", PopupWindowState.WindowedMinimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }



        #endregion // constructors

        #region commands

        #region CloseCommand ...

        private RelayCommand _CloseCommand;             // Field
        /// <summary>
        /// Minimizes instead of closing, leaving Reply in place until it is replaced.
        /// </summary>
        public ICommand CloseCommand                    // Property
        {
            get
            {
                if (_CloseCommand == null)      // If not already created...
                {
                    _CloseCommand = new RelayCommand
                    (
                        param =>
                        {
                            this.WindowState = PopupWindowState.WindowedMinimized;
                        }
                        ,
                        param => true        // This command is always enabled (can always be executed)
                    );
                }
                return _CloseCommand;
            }
        }

        #endregion // CloseCommand

        #endregion // commands
    }

}
