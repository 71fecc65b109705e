/*
 * WPF control code-behind that loads its XAML and keeps its view model in DataContext.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public partial class AddIntegrationPopupView : UserControl, IAddIntegrationPopupView
    {
        public AddIntegrationPopupView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }
        public IViewModel ViewModel
        {
            // A null DataContext comes back as null; a DataContext of any other type makes this
            // cast throw.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
