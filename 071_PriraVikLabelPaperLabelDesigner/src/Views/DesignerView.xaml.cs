using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    /// <summary>
    /// Interaction logic for DesignerView.xaml.
    /// </summary>
    public partial class DesignerView : UserControl, IDesignerView {
        public DesignerView() {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
