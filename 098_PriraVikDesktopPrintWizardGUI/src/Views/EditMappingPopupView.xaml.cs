using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Desktop.PrintWizard.GUI.Views
{
    /// <summary>
    /// Interaction logic for EditMappingPopupView.xaml.
    /// </summary>
    public partial class EditMappingPopupView : UserControl, IEditMappingPopupViewPopupView
    {
        public EditMappingPopupView()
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
