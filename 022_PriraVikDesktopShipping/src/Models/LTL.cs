using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The freight form's own state: whether the shipment is a freight one, and the billing and
    /// shipping addresses the freight address dialogs hand back.
    /// </summary>
    public class LTL : BaseModel
    {
        private bool _IsEnabled;
        private RecipientAddress _BillingAddress;
        private PriraVik.BusinessObjects.Sender _ShippingAddress;

        public bool IsEnabled { get { return _IsEnabled; } set { _IsEnabled = value; OnPropertyChanged("IsEnabled"); } }
        public RecipientAddress BillingAddress { get { return _BillingAddress; } set { _BillingAddress = value; OnPropertyChanged("BillingAddress"); } }
        public PriraVik.BusinessObjects.Sender ShippingAddress { get { return _ShippingAddress; } set { _ShippingAddress = value; OnPropertyChanged("ShippingAddress"); } }
    }
}
