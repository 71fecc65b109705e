namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for BetaUpdatePopupView.xaml
    /// </summary>
    public partial class BetaUpdatePopupView : IBetaUpdatePopupView
    {
        public BetaUpdatePopupView()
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
