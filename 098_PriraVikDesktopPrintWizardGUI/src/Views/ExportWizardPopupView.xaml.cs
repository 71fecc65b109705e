using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.PrintWizard.GUI.Views
{
    /// <summary>
    /// Interaction logic for ExportWizardPopupView.xaml.
    /// </summary>
    public partial class ExportWizardPopupView : UserControl, IExportWizardPopupView
    {
        public ExportWizardPopupView()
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
