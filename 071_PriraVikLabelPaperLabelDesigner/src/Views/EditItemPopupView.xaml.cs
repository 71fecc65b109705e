using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    /// <summary>
    /// Interaction logic for EditItemPopupView.xaml.
    /// </summary>
    public partial class EditItemPopupView : UserControl, IEditItemPopupView {
        public EditItemPopupView() {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
