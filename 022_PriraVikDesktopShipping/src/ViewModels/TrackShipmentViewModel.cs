/*
 * Shows a popup that takes a tracking number and asks for a shipment trace by publishing a
 * TrackPackageRequested event through the event aggregator. Search sends the request with detail
 * scans turned on and then collapses the popup, while Close collapses it without sending anything.
 */
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Events;
using System.Windows.Input;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class TrackShipmentViewModel : PopupViewModelBase, ITrackShipmentViewModel
    {
        private string _TrackingNumber;
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger = null;
        private IUserSecurityPermissions _securityRegistry;
        /// <summary>
        /// Starts as an empty string from the constructor. It is neither trimmed nor checked before
        /// Search publishes it.
        /// </summary>
        public string TrackingNumber
        {
            get { return _TrackingNumber; }
            set
            {
                _TrackingNumber = value;
                OnPropertyChanged("TrackingNumber");
            }
        }

        public TrackShipmentViewModel(ITrackShipmentView view, IEventAggregator eventAggregator  , IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view, container, "Track Shipment", "Shipping", "TrackShipment", PopupWindowState.Collapsed)
        {
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;

            this.TrackingNumber = "";
            
        }
        #region Commands

        #region Search

        /// <summary>
        /// Created on first read and then reused. Because its can-execute test always returns true,
        /// a search can be published with an empty tracking number.
        /// </summary>
        RelayCommand _SearchCommand;
        public ICommand SearchCommand
        {
            get
            {
                if (_SearchCommand == null)
                {
                    _SearchCommand = new RelayCommand(
                      param =>
                      {
                          // A new args object is built on each run, and DetailScans is always
                          // true.
                          TrackShipmentEventArgs args = new TrackShipmentEventArgs();
                          args.DetailScans = true;
                          args.TrackingNumber = this.TrackingNumber;
                          _eventaggregator.GetEvent<TrackPackageRequested>().Publish(args);
                          // The popup collapses after publishing, but TrackingNumber is not
                          // cleared, so the last number is still there the next time.
                          this.WindowState = PopupWindowState.Collapsed;
                      },
                      param => true);
                }
                return _SearchCommand;
            }
        }

        #endregion Search

        #region Close

        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // Hides the popup without publishing a request.
                    _CloseCommand = new RelayCommand(
                      param =>
                      {
                          this.WindowState = PopupWindowState.Collapsed;
                      },
                      param => true);
                }
                return _CloseCommand;
            }
        }

        #endregion Close
        #endregion Commands
    }
}
