using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    /// <summary>
    /// Interaction logic for ExportProfilePopupView.xaml.
    /// </summary>
    public partial class ExportProfilePopupView : UserControl, IExportProfilePopupView {
        public ExportProfilePopupView() {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
