/*
 * WPF code-behind for a user control that fulfils ICODView: it loads its XAML and keeps its view
 * model in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegratedShipping.Views;
using PriraVik.BusinessObjects.Shipping;


namespace PriraVik.Desktop.Shipping.Views
{
    /// <summary>
    /// Interaction logic for CODView.xaml
    /// </summary>
    public partial class CODView : UserControl, ICODView
    {
        public CODView()
        {
            InitializeComponent();
        }
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Setting DataContext also reaches child elements that set none of their own, because
            // WPF passes it down the element tree.
            set { this.DataContext = value; }
        }
    }
}
