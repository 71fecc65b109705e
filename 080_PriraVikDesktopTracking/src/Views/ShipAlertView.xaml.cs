/*
 * WPF user control for ship alerts. It puts keyboard focus on txtName as soon as it is built and
 * exposes DataContext as its view model.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Tracking.Views
{
    /// <summary>
    /// Interaction logic for ShipAlertView.xaml
    /// </summary>
    public partial class ShipAlertView : UserControl, IShipAlertView
    {
        public ShipAlertView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since txtName is only assigned when the XAML loads.
            txtName.Focus();
        }

        #region IneterFace
        public int DisplayIndex
        {
            get;
            set;
        }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion
    }
}
