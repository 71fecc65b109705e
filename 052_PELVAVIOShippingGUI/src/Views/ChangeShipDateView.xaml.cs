/*
 * Code-behind for the ship-date change control: it builds the XAML content, and its ViewModel
 * property is the DataContext cast to IViewModel, so the view model is the source for its
 * bindings.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;


namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for ChangeShipDateView.xaml
    /// </summary>
    public partial class ChangeShipDateView : UserControl, IChangeShipDateView
    {
        public int DisplayIndex
        { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public ChangeShipDateView()
        {
            InitializeComponent();
        }
    }
}
