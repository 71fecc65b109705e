using PriraVik.BusinessObjects.Shipping;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The shipment-level special services the shipping screen's dialogs fill in (COD, dry ice,
    /// hold at location, home delivery, broker select, importer of record, priority alert,
    /// handling charges, hazardous materials, pre-assigned tracking numbers). Each dialog reports
    /// back through its update event and the screen stores the result here.
    /// </summary>
    public class ShipmentSpecialServices : PriraVik.BusinessObjects.Shipping.BaseModel
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IUnityContainer _container;
        private SpecialServices _Services;
        private Hazardous _HazMat;
        private PreAssignedTrackingNumber _PreassignedTrackingNumber;

        public ShipmentSpecialServices(IEventAggregator eventAggregator, IUnityContainer container)
        {
            _eventAggregator = eventAggregator;
            _container = container;
            Clear();
        }

        /// <summary>The services as the shipment carries them.</summary>
        public SpecialServices Services { get { return _Services; } set { _Services = value; OnPropertyChanged("Services"); } }

        /// <summary>The hazardous materials declared with the hazmat dialog.</summary>
        public Hazardous HazMat { get { return _HazMat; } set { _HazMat = value; OnPropertyChanged("HazMat"); } }

        /// <summary>The tracking numbers assigned ahead of shipping.</summary>
        public PreAssignedTrackingNumber PreassignedTrackingNumber { get { return _PreassignedTrackingNumber; } set { _PreassignedTrackingNumber = value; OnPropertyChanged("PreassignedTrackingNumber"); } }

        /// <summary>Drops every service chosen so far.</summary>
        public void Clear()
        {
            Services = new SpecialServices();
            HazMat = null;
            PreassignedTrackingNumber = null;
        }

        /// <summary>Tells the bindings that one of the services changed.</summary>
        public void Changed(string serviceName)
        {
            OnPropertyChanged("Services");
            OnPropertyChanged(serviceName);
        }
    }
}
