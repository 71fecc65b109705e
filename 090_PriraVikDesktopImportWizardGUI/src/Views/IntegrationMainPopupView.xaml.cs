using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.ImportWizard.GUI.Views
{
    /// <summary>
    /// Interaction logic for IntegrationMainPopupView.xaml.
    /// </summary>
    public partial class IntegrationMainPopupView : UserControl, IIntegrationMainPopupView
    {
        public IntegrationMainPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
