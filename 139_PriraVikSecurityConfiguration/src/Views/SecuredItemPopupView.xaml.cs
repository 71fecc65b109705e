/*
 * WPF user control implementing ISecuredItemPopupView; its view model is kept as the control's
 * DataContext, so XAML bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using System.Windows.Threading;

namespace PriraVik.Security.Configuration.Views
{
    /// <summary>
    /// Interaction logic for SecuredItemPopupView.xaml
    /// </summary>
    public partial class SecuredItemPopupView : UserControl, ISecuredItemPopupView
    {
        public SecuredItemPopupView()
        {
            InitializeComponent();
        }

        #region View-related properties and methods

        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            // A null DataContext returns null, but a non-IViewModel DataContext throws
            // InvalidCastException.
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }

        #endregion
    }
}
