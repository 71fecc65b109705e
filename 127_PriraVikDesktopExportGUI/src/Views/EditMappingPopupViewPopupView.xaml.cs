using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Export.GUI.Views
{
    /// <summary>
    /// Interaction logic for EditMappingPopupViewPopupView.xaml.
    /// </summary>
    public partial class EditMappingPopupViewPopupView : UserControl, IEditMappingPopupViewPopupView
    {
        public EditMappingPopupViewPopupView()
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
