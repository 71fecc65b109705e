/*
 * Wires a XAML-defined UserControl to a view model by keeping the model in DataContext, where the
 * markup's bindings find it.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for EditAllowedPackageTypesPopupView.xaml
    /// </summary>
    public partial class EditAllowedPackageTypesPopupView : UserControl, IEditAllowedPackageTypesPopupView
    {
        public EditAllowedPackageTypesPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            // Assigning swaps the binding source; no separate field keeps the model.
            set { DataContext = value; }
        }
        #endregion
        
    }
}
