/*
 * Wraps one shipping address item together with a Visible flag for the views. Each setter raises a
 * property-change notice so bindings refresh.
 */
using PriraVik.Client.Infrastructure.Locations;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.Database.GUI.Models
{
    public class PELVAVIOAddressItemz : BaseModel
    {

        private bool _Visible;
        private PELVAVIOAddressItem _Address;

        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
                OnPropertyChanged("Visible");
            }
        }

        public PELVAVIOAddressItem Address
        {
            get {
                return _Address;
            }
            set
            {
                _Address = value;
                OnPropertyChanged("Address");
            }
        }

        public PELVAVIOAddressItemz()
        {
            // Items start visible, so a new wrapper shows until something clears Visible. Address
            // stays null until it is assigned.
            Visible = true;
        }
    }
}
