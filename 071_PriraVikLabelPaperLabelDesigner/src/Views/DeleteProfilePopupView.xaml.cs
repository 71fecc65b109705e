using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    /// <summary>
    /// Interaction logic for DeleteProfilePopupView.xaml.
    /// </summary>
    public partial class DeleteProfilePopupView : UserControl, IDeleteProfilePopupView {
        public DeleteProfilePopupView() {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
