namespace PriraVik.Desktop.Client.Views
{
    using PriraVik.Client.Infrastructure;

    /// <summary>
    /// Interaction logic for AdjustInstallPathPopupView.xaml
    /// </summary>
    public partial class AdjustInstallPathPopupView : IAdjustInstallPathPopupView
    {
        public AdjustInstallPathPopupView()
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
