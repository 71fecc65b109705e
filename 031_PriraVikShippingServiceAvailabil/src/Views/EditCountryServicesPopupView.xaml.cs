/*
 * A UserControl whose only state is its DataContext, surfaced as IViewModel, and an integer
 * DisplayIndex set from outside.
 */
using PriraVik.Client.Infrastructure;
using System.Windows.Controls;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.Views
{
    /// <summary>
    /// Interaction logic for EditCountryServicesPopupView.xaml
    /// </summary>
    public partial class EditCountryServicesPopupView : UserControl, IEditCountryServicesPopupView
    {
        public EditCountryServicesPopupView()
        {
            InitializeComponent();
        }

        #region IView Members

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // Reads DataContext on every call, so values set directly on the control show here
            // too.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
        #endregion
        
    }
}
