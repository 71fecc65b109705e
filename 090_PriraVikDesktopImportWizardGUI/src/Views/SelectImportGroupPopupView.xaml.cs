using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.ImportWizard.GUI.Views
{
    /// <summary>
    /// Interaction logic for SelectImportGroupPopupView.xaml.
    /// </summary>
    public partial class SelectImportGroupPopupView : UserControl, ISelectImportGroupPopupView
    {
        public SelectImportGroupPopupView()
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
