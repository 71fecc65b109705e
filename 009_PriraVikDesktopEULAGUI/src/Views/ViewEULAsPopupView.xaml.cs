/*
 * Code-behind for the EULA list popup view: ViewModel is stored in and read back from DataContext,
 * so bindings use whatever view model is assigned here.
 */
using System.Windows;
using System.Windows.Controls;

using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.EULA.GUI.Views
{
    /// <summary>
    /// Interaction logic for ViewEULAsPopupView.xaml
    /// </summary>
    public partial class ViewEULAsPopupView : UserControl, IViewEULAsPopupView
    {
        public int DisplayIndex { get; set; }

        public ViewEULAsPopupView()
        {
            InitializeComponent();
        }

        public IViewModel ViewModel
        {
            get { return  (IViewModel) DataContext; }
            set { DataContext = value; }
        }
    }
}
