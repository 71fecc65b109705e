namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for TransactionBrokerPopupView.xaml
    /// </summary>
    public partial class TransactionBrokerPopupView : ITransactionBrokerPopupView
    {
        public TransactionBrokerPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
