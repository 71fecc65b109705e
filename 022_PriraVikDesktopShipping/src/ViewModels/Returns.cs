using PriraVik.BusinessObjects.Shipping;
using ReturnType = PriraVik.BusinessObjects.Shipping.ReturnType;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// The returns form of the shipping screen (built here: the screen names it beside the
    /// shipment's own Returns, which the batch providers use): whether a return is made, the party the return
    /// comes from and the one it goes back to, and its service and package type.
    /// </summary>
    public class Returns : PriraVik.BusinessObjects.Shipping.BaseModel
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;
        private bool _IsEnabled;
        private ReturnSenderAddress _Sender;
        private RecipientAddress _Recipient;
        private ServiceType _ServiceType;
        private PackageTypes _PackageType;
        private ReturnType _ReturnType;
        private string _EmailLabelTo;
        private bool _International;

        public Returns(IUnityContainer container, IEventAggregator eventAggregator)
        {
            _container = container;
            _eventAggregator = eventAggregator;
            Clear();
        }

        public bool IsEnabled { get { return _IsEnabled; } set { _IsEnabled = value; OnPropertyChanged("IsEnabled"); } }
        public ReturnSenderAddress Sender { get { return _Sender; } set { _Sender = value; OnPropertyChanged("Sender"); } }
        public RecipientAddress Recipient { get { return _Recipient; } set { _Recipient = value; OnPropertyChanged("Recipient"); } }
        public ServiceType ServiceType { get { return _ServiceType; } set { _ServiceType = value; OnPropertyChanged("ServiceType"); } }
        public PackageTypes PackageType { get { return _PackageType; } set { _PackageType = value; OnPropertyChanged("PackageType"); } }
        /// <summary>How the return label reaches the customer: printed, emailed or a return tag.</summary>
        public ReturnType ReturnType { get { return _ReturnType; } set { _ReturnType = value; OnPropertyChanged("ReturnType"); } }
        /// <summary>The address an emailed return label goes to.</summary>
        public string EmailLabelTo { get { return _EmailLabelTo; } set { _EmailLabelTo = value; OnPropertyChanged("EmailLabelTo"); } }
        public bool International { get { return _International; } set { _International = value; OnPropertyChanged("International"); } }

        /// <summary>
        /// Empties the form: a new sender and recipient, no service.
        /// </summary>
        public void Clear()
        {
            IsEnabled = false;
            Sender = new ReturnSenderAddress();
            Recipient = new RecipientAddress();
            ServiceType = ServiceType.NONE;
            PackageType = PackageTypes.NONE;
            ReturnType = ReturnType.None;
            EmailLabelTo = "";
            International = false;
        }
    }
}
