/*
 * Code-behind for the commodities control, which loads its XAML and treats its DataContext as the
 * view model; setting ViewModel replaces the source for every inherited binding.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PELVAVIO.Shipping.GUI.Views
{
    /// <summary>
    /// Interaction logic for CommoditiesView.xaml
    /// </summary>
    public partial class CommoditiesView : UserControl, ICommoditiesView
    {
        public int DisplayIndex
        { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public CommoditiesView()
        {
            InitializeComponent();
        }
    }
}
