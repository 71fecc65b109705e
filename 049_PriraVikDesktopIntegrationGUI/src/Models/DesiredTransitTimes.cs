/*
 * Holds one on/off flag per shipping service choice, each backed by a private field and raising a
 * property-changed notification through the base class whenever it is set. The constructor turns
 * on three of the eight flags and leaves the other five at false.
 */
using PriraVik.Desktop.Integration.GUI.Models;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class DesiredTransitTimes : BaseModel
    {
        private bool _Ground;
        private bool _Express;
        private bool _ExpressInternational;
        private bool _HomeDelivery;
        private bool _ExpressFreight;
        private bool _ExpressFreightInternational;
        private bool _Smartpost;
        private bool _PriraVikFreight;

        /// <summary>
        /// Sets the defaults through the properties rather than the fields, so notifications are
        /// raised during construction; PriraVikFreight, Smartpost, ExpressInternational,
        /// ExpressFreight and ExpressFreightInternational stay at the bool default of false.
        /// </summary>
        public DesiredTransitTimes()
        {
            Ground = true;
            Express = true;            
            HomeDelivery = true;
        }

        public bool PriraVikFreight
        {
            get { return _PriraVikFreight; }
            set
            {
                // There is no comparison with the old value, so assigning the value already held
                // still raises a notification.
                _PriraVikFreight = value;
                // The string has to match the property name exactly, so renaming the property
                // means renaming this string too.
                OnPropertyChanged("PriraVikFreight");
            }
        }

        public bool Smartpost
        {
            get { return _Smartpost; }
            set
            {
                _Smartpost = value;
                OnPropertyChanged("Smartpost");
            }
        }

        public bool ExpressFreightInternational
        {
            get { return _ExpressFreightInternational; }
            set
            {
                _ExpressFreightInternational = value;
                OnPropertyChanged("ExpressFreightInternational");
            }
        }

        public bool ExpressFreight
        {
            get { return _ExpressFreight; }
            set
            {
                _ExpressFreight = value;
                OnPropertyChanged("ExpressFreight");
            }
        }

        public bool HomeDelivery
        {
            get { return _HomeDelivery; }
            set
            {
                _HomeDelivery = value;
                OnPropertyChanged("HomeDelivery");
            }
        }

        public bool ExpressInternational
        {
            get { return _ExpressInternational; }
            set
            {
                _ExpressInternational = value;
                OnPropertyChanged("ExpressInternational");
            }
        }        
        
        public bool Express
        {
            get { return _Express; }
            set
            {
                _Express = value;
                OnPropertyChanged("Express");
            }
        }

        /// <summary>
        /// Ground starts as true from the constructor, like Express and HomeDelivery.
        /// </summary>
        public bool Ground
        {
            get { return _Ground; }
            set
            {
                _Ground = value;
                OnPropertyChanged("Ground");
            }
        }
    }
}
