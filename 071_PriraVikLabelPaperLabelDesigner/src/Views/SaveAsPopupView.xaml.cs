/*
 * Code-behind that loads the save-as popup's XAML and exposes its DataContext as ViewModel.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    /// <summary>
    /// Interaction logic for SaveAsPopupView.xaml
    /// </summary>
    public partial class SaveAsPopupView : UserControl, ISaveAsPopupView {
        public SaveAsPopupView() {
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
