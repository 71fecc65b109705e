using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Export.GUI.Views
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
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
