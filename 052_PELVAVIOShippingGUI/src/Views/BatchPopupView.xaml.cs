/*
 * Code-behind for the batch popup user control: it loads its XAML content, and its ViewModel
 * property reads and writes the DataContext, so assigning a view model changes the source for the
 * view's inherited bindings.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;


namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for BatchPopupView.xaml
    /// </summary>
    public partial class BatchPopupView : UserControl, IBatchPopupView
    {
        public int DisplayIndex
        { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public BatchPopupView()
        {
            InitializeComponent();
        }
    }
}
