/*
 * Loads its XAML once in the constructor and exposes DataContext as the IViewModel the markup
 * binds to, plus a stored DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for EditSpecialServicesPopupView.xaml
    /// </summary>
    public partial class EditSpecialServicesPopupView : UserControl, IEditSpecialServicesPopupView
    {
        public EditSpecialServicesPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            // Setting changes the binding source for child elements that inherit DataContext.
            set { DataContext = value; }
        }
        #endregion
        
    }
}
