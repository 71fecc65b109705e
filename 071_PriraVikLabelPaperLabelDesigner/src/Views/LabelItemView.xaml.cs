/*
 * Code-behind that loads the label item view's XAML and exposes its DataContext as ViewModel.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;
namespace PriraVik.Label.PaperLabelDesigner.Views {
    /// <summary>
    /// Interaction logic for LabelItemView.xaml
    /// </summary>
    public partial class LabelItemView : UserControl, ILabelItemView {
        public LabelItemView() {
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
