/*
 * Binds one address book entry to a view together with a Visible flag that starts as true. Setting
 * either property raises a change notification.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Databases.Models
{
    public class AddressBookItemz : BaseObject
    {
        bool _Visible;

        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value;OnPropertyChanged("Visible"); }
        }
        AddressBookItem _Address;

        public AddressBookItem Address
        {
            get { return _Address; }
            set { _Address = value;OnPropertyChanged("Address"); }
        }
        public AddressBookItemz()
        {
            this.Visible = true;
        }
    }
}
