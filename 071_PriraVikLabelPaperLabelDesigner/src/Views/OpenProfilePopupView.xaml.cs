/*
 * Code-behind that loads the open-profile popup's XAML and exposes its DataContext as ViewModel.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    /// <summary>
    /// Interaction logic for OpenProfilePopupView.xaml
    /// </summary>
    public partial class OpenProfilePopupView : UserControl, IOpenProfilePopupView {
        public OpenProfilePopupView() {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel {
            // The cast throws if DataContext holds something other than an IViewModel.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
